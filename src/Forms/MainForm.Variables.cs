/*
 * Declares the main form's shared state (statistics service, start path, run flag and server port)
 * and imports Win32 calls that set the process shutdown order and register a shutdown-block reason
 * for a window.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Newtonsoft.Json;
using Pin.Handler;

namespace Pin.Forms
{
    /// <summary>
    /// 主窗体
    /// </summary>
    public partial class MainForm
    {
        private StatisticsService _statisticsService;//统计服务

        private string _appFullStartFilepath;//当前 Application 运行路径

        private bool _isRunNow = false;

        public int _serverPort;

        private bool isAliveStatus = false;//后端是否存活

        private ulong _totalUp;//上传合计

        private ulong _totalDown;//下载合计

        public MainForm()
        {
            InitializeComponent();
            _appFullStartFilepath = Application.ExecutablePath;
            FormClosing += Form_FormClosing;
            Application.ApplicationExit += Application_ApplicationExit;
            var config = JsonConvert.DeserializeObject<Model.Config>(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config.json")));
            _statisticsService = new StatisticsService(config, UpdateStatistics, webHandler);
            _statisticsService.LoadFromFile();
            AliveState(true, "启动");
        }

        /// <summary>
        /// The level sets the process's shutdown priority, and the flags accept values such as
        /// SHUTDOWN_NORETRY.
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern bool SetProcessShutdownParameters(uint level, uint flags);

        [DllImport("user32.dll")]
        public static extern bool ShutdownBlockReasonCreate(IntPtr hWnd, [MarshalAs(UnmanagedType.LPWStr)] string pwszReason);
    }
}
