/*
 * Runs the StatServer process on a free loopback port for each test and configures two servers:
 * one with a wrong secret, then one with the right secret. The Start helper drives
 * StatisticsService until a report holds both sample servers. The tests then check the parsed
 * figures, the derived differences, save and reload through the cache file, resetting of totals,
 * and that Close stops reports.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Pin.Handler;
using Pin.Model;
using Xunit;

namespace Pin.Tests
{
    /// <summary>
    /// xUnit calls Dispose after each test, which kills that test's server process.
    /// </summary>
    public class StatisticsServiceTests : IDisposable
    {
        private readonly Process server;

        private readonly Config config;

        public StatisticsServiceTests()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // Each test gets its own folder, so SaveToFile and the later load use an isolated
            // cache file.
            Global.cacheFile = Path.Combine(folder, "cache.dat");
            // The shared log is emptied so the connection messages checked later come from this
            // test.
            LoggingTests.Log.Clear();

            // Binding to port 0 lets the system pick a free port; the listener is stopped again so
            // the server can take that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            // The stand-in sends the two servers of its sample file: hk-1 (type 1) and jp-2 (type 2).
            string stub = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../stubs/StatServer"));
            server = Process.Start(new ProcessStartInfo("dotnet", $"\"{stub}/bin/Debug/net10.0/StatServer.dll\" {port} pin-secret \"{stub}/statuses.jsonl\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            });
            // The server prints its first line only after the listener has started, so waiting for
            // it makes sure the port accepts connections.
            server.StandardOutput.ReadLine();

            config = new Config();
            config.Servers.Add(new ConfigServer { Name = "wrong", Server = $"http://127.0.0.1:{port}", Secret = "wrong" });
            // The server refuses the first entry's secret with 401, so data can only come through
            // this second entry.
            config.Servers.Add(new ConfigServer { Name = "right", Server = $"http://127.0.0.1:{port}/", Secret = "pin-secret" });
        }

        public void Dispose()
        {
            server.Kill();
        }

        /// <summary>
        /// Starts the service and waits for a report holding both servers of the stand-in.
        /// </summary>
        private static (StatisticsService, ulong, ulong, List<ServerStatItem>) Start(Config config, Action report = null)
        {
            // Hands reports from the service's callback thread over to the test thread.
            var reported = new BlockingCollection<(ulong, ulong, List<ServerStatItem>)>();
            var service = new StatisticsService(config, (up, down, list) =>
            {
                report?.Invoke();
                // The list is locked while it is copied, so each report is a stable snapshot
                // rather than the live list.
                lock (list) { reported.Add((up, down, list.ToList())); }
            }, new WebHandler());
            service.LoadFromFile();
            // Each take waits up to 15 s within a 20 s overall limit. Reports holding fewer than
            // two entries are skipped, and a failed take ends the loop with the timeout.
            var deadline = DateTime.Now.AddSeconds(20);
            while (DateTime.Now < deadline && reported.TryTake(out var item, 15000))
            {
                if (item.Item3.Count == 2)
                {
                    return (service, item.Item1, item.Item2, item.Item3);
                }
            }
            throw new TimeoutException("no report with both servers");
        }

        [Fact]
        public void EntriesArriveKeyedByServerAndTypeFromTheNextServerWhenTheSecretIsRefused()
        {
            var (service, totalUp, totalDown, entries) = Start(config);
            // From the second round on, hk-1 follows jp-2's higher out speed and transfer.
            Thread.Sleep(2000);
            lock (service.Statistic)
            {
                var later = service.Statistic.Single(e => e.Name == "hk-1@1");
                // hk-1's AddUp becomes 51200 − 409600 = −358400.
                Assert.Equal(51200L - 409600L, later.AddUp);
                // 268435456 − 2147483648 = −1879048192.
                Assert.Equal(268435456L - 2147483648L, later.AddUpTotal);
            }
            service.Close();

            var hk = entries.Single(e => e.Name == "hk-1@1");
            Assert.Equal(51200UL, hk.Up);
            Assert.Equal(204800UL, hk.Down);
            Assert.Equal(12.5, hk.CpuUsage);
            Assert.Equal(25, hk.MemUsage);
            Assert.Equal(1073741824UL, hk.TotalDown);
            Assert.Contains(entries, e => e.Name == "jp-2@2" && e.WebSocketType == 2);
            // The totals are the transfer figures of the last message, jp-2's.
            Assert.Equal(2147483648UL, totalUp);
            Assert.Equal(536870912UL, totalDown);

            var messages = LoggingTests.Log.GetEvents().Select(e => e.RenderedMessage).ToList();
            // The refused server never logs a successful connection; the accepted one does.
            Assert.DoesNotContain("Websocket 连接成功 wrong", messages);
            Assert.Contains("Websocket 连接成功 right", messages);
        }

        [Fact]
        public void SavedEntriesComeBackAndResetKeepsOnlyTheTotalEntrysTotals()
        {
            // Counts callbacks of the first service only; Interlocked is used because the callback
            // runs off the test thread.
            int reports = 0;
            var (service, _, _, _) = Start(config, () => Interlocked.Increment(ref reports));
            // The entries are saved into this test's cache file before the first service is
            // closed.
            service.SaveToFile();
            service.Close();

            // Loaded at once: entries older than 5 s are dropped.
            var (restored, totalUp, _, entries) = Start(new Config());
            Assert.Equal(new[] { "hk-1@1", "jp-2@2" }, entries.Select(e => e.Name).OrderBy(n => n));
            Assert.Equal(2147483648UL, totalUp);

            restored.Statistic.Add(new ServerStatItem { Name = "Total", TotalUp = 9, TotalDown = 9, Time = DateTime.Now });
            // Resetting zeroes the totals of every entry except the one named Total, which keeps
            // its 9.
            restored.ResetTotalStatistics();
            Assert.All(restored.Statistic.Where(e => e.Name != "Total"), e => Assert.Equal(0UL, e.TotalUp + e.TotalDown));
            Assert.Equal(9UL, restored.Statistic.Single(e => e.Name == "Total").TotalUp);
            restored.Close();

            // Waits 1.1 s for any report already under way, then expects 2.5 s with no new
            // callbacks from the closed first service.
            Thread.Sleep(1100);
            int afterClose = reports;
            Thread.Sleep(2500);
            Assert.Equal(afterClose, reports);
        }
    }
}
