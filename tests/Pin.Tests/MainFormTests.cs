/*
 * Builds real MainForm instances to check visibility and closing, port editing through the
 * designer buttons, and desktop shortcut creation. It also paints a ButtonEx into a bitmap to read
 * back its state colours and rounded corners. The MainForm constructor reads config.json from the
 * base directory, so that file must be there.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Pin.Base;
using Pin.Forms;
using Xunit;

namespace Pin.Tests
{
    public class MainFormTests
    {
        private static T Field<T>(object form, string name)
        {
            // Reads a private designer field by name. A misspelled name makes GetField return
            // null, and GetValue then throws.
            return (T)typeof(MainForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        [Fact]
        public void StartShowsBorderlessWindowAndAnOrdinaryCloseOnlyHidesIt()
        {
            using (var form = new MainForm())
            {
                // No Show call is made, so the constructor itself leaves the form visible.
                Assert.True(form.Visible);
                Assert.Equal(FormBorderStyle.None, form.FormBorderStyle);
                Assert.True(Field<NotifyIcon>(form, "notifyIcon1").Visible);
                // Off Windows the drag skips the user32 calls instead of throwing.
                typeof(NoBorderForm).GetMethod("DragWindow", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(form, new object[] { null, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });

                // An ordinary close only hides the form: it stays undisposed and ShowForm brings
                // it back.
                form.Close();
                Assert.False(form.Visible);
                Assert.False(form.IsDisposed);
                form.ShowForm();
                Assert.True(form.Visible);
            }
        }

        [Fact]
        public void PortSaveResetAndOkKeepThePortWhenTheTextIsNoNumber()
        {
            using (var form = new MainForm())
            {
                var tbPort = Field<TextBox>(form, "tbPort");
                tbPort.Text = "1080";
                Field<Button>(form, "btnSave").PerformClick();
                Assert.Equal(1080, form._serverPort);

                // Empty text and non-numeric text are both saved without error and leave the port
                // at 1080.
                tbPort.Text = "";
                Field<Button>(form, "btnSave").PerformClick();
                tbPort.Text = "abc";
                Field<Button>(form, "btnSave").PerformClick();
                Assert.Equal(1080, form._serverPort);

                // Reset writes the stored port back into the text box.
                Field<Button>(form, "btnReset").PerformClick();
                Assert.Equal("1080", tbPort.Text);

                tbPort.Text = "2000";
                // OK saves the new port and also hides the form.
                Field<Button>(form, "btnOk").PerformClick();
                Assert.Equal(2000, form._serverPort);
                Assert.False(form.Visible);
            }
        }

        [Fact]
        public void DesktopShortcutIsWrittenWithItsTargetOrRefused()
        {
            string desktop = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(desktop);
            using (var form = new MainForm())
            {
                // The shortcut code takes its desktop folder from this variable, so pointing it at
                // a temporary folder keeps the test from touching a real desktop.
                Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", desktop);
                Assert.True(form.CreateDesktopShortcut("Pin", "/opt/pin/Pin.exe", "/opt/pin", "/opt/pin/pin.ico"));
                // Save writes one name=value line per property, so the target path can be read
                // back as plain text.
                Assert.Contains("TargetPath=/opt/pin/Pin.exe", File.ReadAllLines(Path.Combine(desktop, "Pin.lnk")));

                Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", Path.Combine(desktop, "missing"));
                // A desktop folder that does not exist gives false instead of an exception.
                Assert.False(form.CreateDesktopShortcut("Pin", "/opt/pin/Pin.exe", "/opt/pin", "/opt/pin/pin.ico"));
            }
        }

        /// <summary>
        /// Exposes ButtonEx's protected paint and mouse-enter handlers so the test can drive them
        /// directly.
        /// </summary>
        private class PaintedButton : ButtonEx
        {
            public Color PixelAt(int x, int y)
            {
                using (var bitmap = new Bitmap(Width, Height))
                {
                    using (var g = Graphics.FromImage(bitmap))
                    {
                        OnPaint(new PaintEventArgs(g, ClientRectangle));
                    }
                    // The pixel is read after the Graphics is disposed, so all painting has been
                    // flushed to the bitmap.
                    return bitmap.GetPixel(x, y);
                }
            }

            public void MouseEnters()
            {
                OnMouseEnter(EventArgs.Empty);
            }
        }

        [Fact]
        public void ButtonExPaintsTheColourOfItsStateAndRoundCorners()
        {
            var button = new PaintedButton { Size = new Size(60, 30), BackColor = Color.Blue, HoverBackColor = Color.Red };
            // (10,5) lies well inside the 60×30 button and away from the corners, so it shows the
            // plain back colour.
            Assert.Equal(Color.Blue.ToArgb(), button.PixelAt(10, 5).ToArgb());

            button.MouseEnters();
            // After the mouse enters, painting uses HoverBackColor instead of BackColor.
            Assert.Equal(Color.Red.ToArgb(), button.PixelAt(10, 5).ToArgb());

            button.Radius = 20;
            // With radius 20 the point (1,1) falls outside the rounded outline and reads white.
            // The centre (30,15) stays red because the hover state is still on.
            Assert.Equal(Color.White.ToArgb(), button.PixelAt(1, 1).ToArgb());
            Assert.Equal(Color.Red.ToArgb(), button.PixelAt(30, 15).ToArgb());
        }
    }
}
