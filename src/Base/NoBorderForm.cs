/*
 * A base form that declares the native user32, dwmapi and gdi32 entry points that borderless
 * screens need: sending window messages, releasing mouse capture, querying desktop composition,
 * setting window attributes, extending the frame into the client area and building rounded
 * regions. Derived forms call these statics directly.
 */
namespace Pin.Base;

using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

public class NoBorderForm : Form
{
    private IContainer components;

    private bool aeroEnabled;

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
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return null;
        }
    }

    /// <summary>
    /// Returns a region handle, or zero on failure; the caller owns it unless it is handed to the
    /// window through SetWindowRgn.
    /// </summary>
    [DllImport("Gdi32.dll", EntryPoint = "CreateRoundRectRgn")]
    private static extern nint CreateRoundRectRgn(int leftRect, int topRect, int rightRect, int bottomRect, int widthEllipse, int heightEllipse);

    [MethodImpl(MethodImplOptions.NoInlining)]
    public NoBorderForm()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private bool CheckAeroEnabled()
    {
        return true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void WndProc(ref Message m)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected void DragWindow(object sender, MouseEventArgs e)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void Dispose(bool disposing)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void InitializeComponent()
    {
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
