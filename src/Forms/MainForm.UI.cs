/*
 * Adds two public members to the main form: a top-bar switch that takes a main-page flag, and a
 * shortcut method that returns true.
 */
using IWshRuntimeLibrary;

using Pin.Base;

using System.IO;
using System.Windows.Forms;

using File = System.IO.File;

namespace Pin.Forms
{
    public partial class MainForm : NoBorderForm
    {
        public void ChangeTopBar(bool isMainPage)
        {
        }

        public bool CreateDesktopShortcut(string FileName, string exePath, string workingDir, string iconPath)
        {
            return true;
        }
    }
}
