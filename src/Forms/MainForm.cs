/*
 * Controls how the main form ends. An ordinary close only hides the window. A system shutdown, the
 * application's exit event or a call to Quit reports the service as not alive, pushes the notify data, disposes the form and
 * exits the process.
 */
using IWshRuntimeLibrary;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using Pin.Base;
using Pin.Handler;
using System;
using System.IO;
using System.Windows.Forms;
using File = System.IO.File;
using ListViewItem = System.Windows.Forms.ListViewItem;


#pragma warning restore 1591
namespace Pin.Forms
{
    /// <summary>
    /// 启动主窗体
    /// </summary>
    public partial class MainForm : NoBorderForm
    {
        /// <summary>
        /// 主窗口关闭时触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Form_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason != CloseReason.WindowsShutDown)
            {
                // Cancelling the close keeps the form and its state in memory, so ShowForm can
                // display it again later.
                e.Cancel = true;
                Hide();
            }
            else
            {
                // The close is not cancelled during a Windows shutdown, because cancelling there
                // would hold up the shutdown.
                Quit();
            }
        }

        /// <summary>
        /// 完全退出程序
        /// </summary>
        public void Quit()
        {
            AliveState(false);
            SetNotifyData();
            Dispose();
            // Environment.Exit ends the process right after disposal, so no code after Quit runs.
            Environment.Exit(0);
        }

        private void Application_ApplicationExit(object sender, EventArgs e)
        {
            // Close would count as an ordinary close and only hide the window, so the program
            // quits as it does on a system shutdown.
            SetNotifyData();
            Quit();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
