/*
 * Shows the main form and records whether the backend is alive. AliveState logs the info, stores
 * the flag through SetAlive and passes it to SetAsync, then always tries to show the window. Each
 * stage has its own try block, so a failure while updating state still lets the form show.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Pin.Forms
{
    /// <summary>
    /// 启动主窗体
    /// </summary>
    public partial class MainForm : Pin.Base.NoBorderForm
    {
        public void ShowForm()
        {
            ShowWindow();
            Show();
            Activate();
        }

        /// <summary>
        /// 后端运行状态通知
        /// </summary>
        /// <param name="isAlive">是否活的</param>
        /// <param name="info">通知内容</param>
        private void AliveState(bool isAlive, string info = null)
        {
            try
            {
                Utils.Logging.Info("AliveState", info);

                SetAlive(isAlive, info);
                SetAsync(isAlive, info);
            }
            catch (Exception e)
            {
                Utils.Logging.Error("AliveState", e.Message, e);
                // The caller's info text becomes the caption of the message box, and the Show
                // attempt below still runs.
                MessageBox.Show("抱歉！未知异常，错误码E44。", info, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            try
            {
                // Quit also reaches this line, so the form is shown just before it is disposed.
                Show();
            }
            catch (Exception ee)
            {
                Utils.Logging.Error("AliveState", ee.Message, ee);
            }
        }

        /// <summary>
        /// 窗口显示
        /// </summary>
        private void ShowWindow()
        {
            if (WindowState == FormWindowState.Minimized)
            {
                // Only a minimized window is moved. X is clamped to the working-area width, and Y
                // is set 32 pixels above the bottom; for example, an area height of 1040 and a
                // form height of 400 give Y = 608.
                Size size = Screen.GetWorkingArea(this).Size;
                if (Location.X < 0)
                    Location = new Point(0, size.Height - Size.Height - 32);
                else if (Location.X > size.Width - Size.Width)
                    Location = new Point(size.Width - Size.Width, size.Height - Size.Height - 32);
            }
        }

        /// <summary>
        /// 对服务是否存活变量赋值
        /// </summary>
        /// <param name="state"></param>
        /// <param name="info"></param>
        private void SetAlive(bool state, string info = null)
        {
            if (isAliveStatus != state)
            {
                isAliveStatus = state;
            }
        }

        /// <summary>
        /// 同步后端运行状态
        /// </summary>
        private Task SetAsync(bool isAlive, string info)
        {
            _statisticsService.Enable = isAlive;
            return webHandler.LogAsync(info);
        }

        /// <summary>
        /// 刷新托盘通知内容
        /// </summary>
        private void SetNotifyData()
        {
            notifyIcon1.Text = $"Pin {(isAliveStatus ? "运行中" : "已停止")} ↑{_totalUp} ↓{_totalDown}";
        }

        /// <summary>
        /// 统计回调：在界面线程上显示各服务器统计，并保存合计
        /// </summary>
        private void UpdateStatistics(ulong totalUp, ulong totalDown, List<Model.ServerStatItem> statistic)
        {
            if (!IsHandleCreated || IsDisposed)
            {
                return;
            }
            List<Model.ServerStatItem> items;
            lock (statistic)
            {
                items = statistic.ToList();
            }
            BeginInvoke(new Action(() =>
            {
                _totalUp = totalUp;
                _totalDown = totalDown;
                bindingSource1.DataSource = items;
                SetNotifyData();
            }));
        }
    }
}
