/*
 * Sends messages to log4net loggers named after their source, after one-time basic configuration
 * of the assembly's repository.
 */
using System;
using log4net;
using log4net.Config;

namespace Pin.Utils
{
    /// <summary>
    /// 日志，经 log4net 输出
    /// </summary>
    public static class Logging
    {
        /// <summary>
        /// Runs once before the first Info or Error call, so no caller has to set up log4net
        /// itself.
        /// </summary>
        static Logging()
        {
            BasicConfigurator.Configure(LogManager.GetRepository(typeof(Logging).Assembly));
        }

        public static void Info(string source, string message)
        {
            // The logger is looked up by the source text, so an event's LoggerName equals the
            // source passed in.
            LogManager.GetLogger(source).Info(message);
        }

        public static void Error(string source, string message, Exception exception)
        {
            LogManager.GetLogger(source).Error(message, exception);
        }
    }
}
