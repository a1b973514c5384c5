/*
 * Routes every log4net event of the Logging assembly into a shared MemoryAppender and checks that
 * Info and Error reach it with their level, text and exception.
 */
using System;
using System.Linq;
using log4net.Appender;
using log4net.Config;
using log4net.Core;
using Pin.Utils;
using Xunit;

namespace Pin.Tests
{
    public class LoggingTests
    {
        /// <summary>
        /// Holds every line logged through log4net while the tests run.
        /// </summary>
        internal static readonly MemoryAppender Log = new MemoryAppender();

        static LoggingTests()
        {
            // This is the same repository that Logging configures, so events logged through
            // Logging land in Log.
            BasicConfigurator.Configure(log4net.LogManager.GetRepository(typeof(Logging).Assembly), Log);
        }

        [Fact]
        public void InfoAndErrorGoThroughLog4net()
        {
            var failure = new InvalidOperationException("boom");
            Logging.Info("LoggingTests", "一条信息");
            Logging.Error("LoggingTests", "一条错误", failure);

            // Only events from this test's logger name count, because Log also collects other
            // classes' events.
            var events = Log.GetEvents().Where(e => e.LoggerName == "LoggingTests").ToList();
            Assert.Contains(events, e => e.Level == Level.Info && e.RenderedMessage == "一条信息");
            // ExceptionObject must be the very exception instance that was passed in, not an equal
            // copy.
            Assert.Contains(events, e => e.Level == Level.Error && e.RenderedMessage == "一条错误" && e.ExceptionObject == failure);
        }
    }
}
