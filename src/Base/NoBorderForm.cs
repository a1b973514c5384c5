/*
 * A base form that declares the native user32, dwmapi and gdi32 entry points that borderless
 * screens need: sending window messages, releasing mouse capture, querying desktop composition,
 * setting window attributes, extending the frame into the client area and building rounded
 * regions. Derived forms call these statics directly.
 */
namespace Pin.Base;

using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;

public class NoBorderForm : Form
{
    private IContainer components;

    private bool aeroEnabled;

    private const int CS_DROPSHADOW = 0x00020000;

    private const int WM_NCPAINT = 0x0085;

    private const int WM_NCLBUTTONDOWN = 0x00A1;

    private const int HTCAPTION = 2;

    /// <summary>
    /// user32 and dwmapi exist only on Windows; elsewhere the calls that need them are skipped.
    /// </summary>
    private static bool IsWindows => Environment.OSVersion.Platform == PlatformID.Win32NT;

    [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Unicode)]
    public static extern nint SendMessage(nint hwnd, int wMsg, nint wParam, nint lParam);

    /// <summary>
    /// Returns an HRESULT where zero means success; all margins at -1 extend the frame across the
    /// whole client area.
    /// </summary>
    [DllImport("dwmapi.dll", EntryPoint = "DwmExtendFrameIntoClientArea")]
    public static extern int DwmExtendFrameIntoClientArea(nint hWnd, ref MARGINS pMarInset);

    [DllImport("dwmapi.dll", EntryPoint = "DwmSetWindowAttribute")]
    public static extern int DwmSetWindowAttribute(nint hwnd, int attr, ref int attrValue, int attrSize);

    /// <summary>
    /// Receives nonzero in pfEnabled when composition is on; the return value is a separate
    /// HRESULT.
    /// </summary>
    [DllImport("dwmapi.dll", EntryPoint = "DwmIsCompositionEnabled")]
    public static extern int DwmIsCompositionEnabled(ref int pfEnabled);

    [DllImport("user32.dll", EntryPoint = "ReleaseCapture", CharSet = CharSet.Unicode)]
    public static extern bool ReleaseCapture();

    protected override CreateParams CreateParams
    {
        get
        {
            aeroEnabled = CheckAeroEnabled();
            CreateParams cp = base.CreateParams;
            if (!aeroEnabled)
            {
                cp.ClassStyle |= CS_DROPSHADOW;
            }
            return cp;
        }
    }

    /// <summary>
    /// Returns a region handle, or zero on failure; the caller owns it unless it is handed to the
    /// window through SetWindowRgn.
    /// </summary>
    [DllImport("Gdi32.dll", EntryPoint = "CreateRoundRectRgn")]
    private static extern nint CreateRoundRectRgn(int leftRect, int topRect, int rightRect, int bottomRect, int widthEllipse, int heightEllipse);

    public NoBorderForm()
    {
        InitializeComponent();
    }

    private bool CheckAeroEnabled()
    {
        if (IsWindows && Environment.OSVersion.Version.Major >= 6)
        {
            int enabled = 0;
            DwmIsCompositionEnabled(ref enabled);
            return enabled == 1;
        }
        return false;
    }

    protected override void WndProc(ref Message m)
    {
        // aeroEnabled is only ever true on Windows, where the dwmapi calls exist.
        if (m.Msg == WM_NCPAINT && aeroEnabled)
        {
            int value = 2; // DWMNCRP_ENABLED
            DwmSetWindowAttribute(Handle, 2, ref value, 4); // DWMWA_NCRENDERING_POLICY
            MARGINS margins = new MARGINS { leftWidth = 1, rightWidth = 1, topHeight = 1, bottomHeight = 1 };
            DwmExtendFrameIntoClientArea(Handle, ref margins);
        }
        base.WndProc(ref m);
    }

    protected void DragWindow(object sender, MouseEventArgs e)
    {
        if (e.Button == MouseButtons.Left && IsWindows)
        {
            ReleaseCapture();
            SendMessage(Handle, WM_NCLBUTTONDOWN, HTCAPTION, 0);
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        components = new Container();
        FormBorderStyle = FormBorderStyle.None;
    }

    /// <summary>
    /// Field order must stay left, right, top, bottom to match the native layout passed by
    /// reference.
    /// </summary>
    public struct MARGINS
    {
        public int leftWidth;

        public int rightWidth;

        public int topHeight;

        public int bottomHeight;
    }
}
