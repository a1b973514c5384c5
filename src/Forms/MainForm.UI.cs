/*
 * Adds the main form's top-bar members: a top-bar switch that takes a main-page flag, the port
 * setting's Save, Reset and OK buttons, and a desktop shortcut through the Windows Script Host.
 */
using IWshRuntimeLibrary;

using Pin.Base;

using System;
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

        public bool CreateDesktopShortcut(string fileName, string exePath, string workingDir, string iconPath)
        {
            try
            {
                string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), fileName + ".lnk");
                IWshShortcut shortcut = (IWshShortcut)new WshShell().CreateShortcut(path);
                shortcut.TargetPath = exePath;
                shortcut.WorkingDirectory = workingDir;
                shortcut.IconLocation = iconPath;
                shortcut.Save();
                return true;
            }
            catch (Exception e)
            {
                Utils.Logging.Error("CreateDesktopShortcut", e.Message, e);
                return false;
            }
        }

        /// <summary>
        /// 保存端口：空或非数字时保持原值
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            if (int.TryParse(tbPort.Text, out int port))
            {
                _serverPort = port;
            }
        }

        private void btnReset_Click(object sender, EventArgs e)
        {
            tbPort.Text = _serverPort.ToString();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            btnSave_Click(sender, e);
            Hide();
        }
    }
}
