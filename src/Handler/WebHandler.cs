/*
 * Holds the network settings object and a log call that reports messages through Logging.
 */
using System.Threading.Tasks;

namespace Pin.Handler
{
    /// <summary>
    /// 网络处理：网络设置与日志上报
    /// </summary>
    public class WebHandler
    {
        public NetWorkConfig NetWorkConfig { get; } = new NetWorkConfig();

        /// <summary>
        /// Logs synchronously and hands back an already completed task.
        /// </summary>
        public Task LogAsync(string message)
        {
            Utils.Logging.Info("WebHandler", message);
            return Task.CompletedTask;
        }
    }

    public class NetWorkConfig
    {
        /// <summary>
        /// 连接超时（毫秒）
        /// </summary>
        public int TimeOutDelay { get; set; } = 5000;
    }
}
