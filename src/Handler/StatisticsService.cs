/*
 * Keeps a live list of per-server statistics fed by one websocket connection and pushes it to a
 * callback. LoadFromFile reads the ServerStatistics that SaveToFile wrote (a fresh one when there is
 * no file) and starts two independent loops.
 * LoopWebSocket connects to the first reachable configured server, parses each binary message as a
 * ServerStatus and updates or adds an entry keyed by server name and type. LoopReport prunes
 * entries older than five seconds once a second and hands the totals and the list to the callback.
 * Both loops share sStat and lock the list itself when adding or removing, and both run until stop
 * is set, which Close does.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.WebSockets;
using System.Threading;
using System.Threading.Tasks;
using System.Net.Http;
using Newtonsoft.Json;
using Grpc.Core;
using log4net;
using Pin.ViewModel;
using Google.Protobuf;

namespace Pin.Handler
{
    public class StatisticsService
    {
        private Model.Config config;
        /// <summary>
        /// Assigned only in LoadFromFile, so Statistic and ResetTotalStatistics need that call to
        /// have run first; it holds the shared list and the previous speed sums each message is
        /// compared with.
        /// </summary>
        private Model.ServerStatistics sStat;

        private ClientWebSocket clientWebSocket;
        private bool stop = false;
        /// <summary>
        /// Gets TotalUp, TotalDown and the same list object the receive loop mutates, not a copy.
        /// </summary>
        private Action<ulong, ulong, List<Model.ServerStatItem>> update;
        private WebHandler webHandler;

        private bool isLoaded = false;
        public StatisticsService(Model.Config config, Action<ulong, ulong, List<Model.ServerStatItem>> update, WebHandler webHandler)
        {
            this.config = config;
            this.update = update;
            this.webHandler = webHandler;
        }

        /// <summary>
        /// When false, both loops poll every 10 seconds without connecting or reporting, but a
        /// socket already being read keeps being read until it leaves the Open state.
        /// </summary>
        public bool Enable { get; set; } = true;

        private async Task LoopReport()
        {
            while (!stop)
            {
                if (!Enable)
                {
                    await Task.Delay(10000);
                    continue;
                }
                lock (this.sStat.Statistic)
                {
                    // The test is strictly greater than five, so an entry last seen 6 seconds ago
                    // is removed while one seen exactly 5 seconds ago stays.
                    this.sStat.Statistic.RemoveAll(item => (DateTime.Now - item.Time).TotalSeconds > 5);
                }
                // Invoked outside the lock, so the list can change while the callback reads it.
                update?.Invoke(this.sStat.TotalUp, this.sStat.TotalDown, this.Statistic);
                await Task.Delay(1000);
            }
        }

        private async Task LoopWebSocket()
        {
            while (!stop)
            {
                if (!Enable)
                {
                    await Task.Delay(10000);
                    continue;
                }
                // Reconnects when there is no socket yet or the previous one closed or faulted,
                // discarding the old one first.
                if (clientWebSocket == null || clientWebSocket.State != WebSocketState.Open)
                {
                    clientWebSocket?.Abort();
                    clientWebSocket?.Dispose();
                    int i;
                    // Servers are tried in config order; the first successful connect breaks out
                    // and leaves i at that server's index.
                    for (i = 0; i < this.config.Servers.Count; i++)
                    {
                        var server = this.config.Servers[i];
                        clientWebSocket?.Dispose();
                        this.clientWebSocket = new ClientWebSocket();
                        clientWebSocket?.Options.SetRequestHeader("cf-access-token", server.Secret);
                        var url = $"{server.Server.Replace("https://", "wss://").Replace("http://", "ws://").TrimEnd('/')}/stat";
                        if (!Uri.TryCreate(url, UriKind.Absolute, out var uri))
                        {
                            continue;
                        }
                        var tokenSource = new CancellationTokenSource();
                        // The connect attempt is cancelled after the configured TimeOutDelay and
                        // then counts as a failure for that server.
                        tokenSource.CancelAfter(webHandler.NetWorkConfig.TimeOutDelay);
                        try
                        {
                            await clientWebSocket.ConnectAsync(uri, tokenSource.Token);
                        }
                        catch (Exception ex)
                        {
                            await Task.Delay(1000);
                            _ = webHandler.LogAsync($"Websocket 连接关闭 {ex.Message}");
                            continue;
                        }
                        break;
                    }
                    // i reaches the count only when every server failed or had an invalid URL; the
                    // whole list is retried after 60 seconds.
                    if (i == this.config.Servers.Count)
                    {
                        await Task.Delay(60000);
                        continue;
                    }
                    _ = webHandler.LogAsync($"Websocket 连接成功 {this.config.Servers[i].Name}");
                }
                // Only messages that arrive whole in one receive of up to 1 MiB are parsed; text
                // frames and frames with EndOfMessage false are ignored.
                var buffer = new byte[1024 * 1024];
                try
                {
                    while (clientWebSocket.State == WebSocketState.Open)
                    {
                        var result = await clientWebSocket.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
                        if (result.MessageType == WebSocketMessageType.Binary && result.EndOfMessage)
                        {

                            ServerStatus statistic;
                            try
                            {
                                // Parses just the result.Count bytes received, not the whole
                                // buffer.
                                statistic = ServerStatus.Parser.ParseFrom(buffer, 0, result.Count);
                            }
                            catch (Exception ex)
                            {
                                _ = webHandler.LogAsync($"Websocket 数据解析失败 {ex}");
                                continue;
                            }
                            // Entries are kept per server and type, so server "a" with type 2 is
                            // stored as "a@2".
                            string key = $"{statistic.ServerName}@{statistic.Type}";
                            Model.ServerStatItem item;
                            lock (this.Statistic)
                            {
                                item = this.Statistic.FirstOrDefault(e => e.Name == key);
                            }
                            if (item == null)
                            {
                                item = new Model.ServerStatItem()
                                {
                                    Name = key,
                                    Server = statistic.ServerName,
                                    WebSocketType = statistic.Type
                                };
                                lock (this.Statistic)
                                {
                                    this.Statistic.Add(item);
                                }
                            }
                            item.Time = DateTime.Now;

                            // sStat.SumUp holds the out speed of the previous message from any
                            // server, so a previous 300 and a current 500 give AddUp 200, and a
                            // previous 500 and a current 300 give -200.
                            item.AddUp = (long)statistic.NetOutSpeed - (long)this.sStat.SumUp;
                            item.AddDown = (long)statistic.NetInSpeed - (long)this.sStat.SumDown;

                            item.Up = statistic.NetOutSpeed;
                            item.Down = statistic.NetInSpeed;

                            item.CpuUsage = statistic.CpuUsage;
                            // Used over total as a percentage: MemUsed 2 of MemTotal 8 gives 25.
                            item.MemUsage = ((double)statistic.MemUsed) / statistic.MemTotal * 100.0f;
                            item.StorageUsage = ((double)statistic.HddUsed) / statistic.HddTotal * 100.0f;
                            item.TCPCount = statistic.TcpconnCount;
                            item.UDPCount = statistic.UdpconnCount;
                            item.Load1 = statistic.Load1;
                            item.LastPing = statistic.LastPingTime;
                            item.NetLoss = statistic.PingTimeLost;
                            item.Costs = statistic.PingTimeAll;

                            item.TotalDown = statistic.NetInTransfer;
                            item.TotalUp = statistic.NetOutTransfer;
                            // Compared with the sStat totals, written below from the previous
                            // message of any server.
                            item.AddDownTotal = (long)statistic.NetInTransfer - (long)this.sStat.TotalDown;
                            item.AddUpTotal = (long)statistic.NetOutTransfer - (long)this.sStat.TotalUp;
                            item.Uptime = statistic.Boottime;

                            // Stored so the next message, whatever server sent it, is compared
                            // with this one.
                            this.sStat.SumUp = statistic.NetOutSpeed;
                            this.sStat.SumDown = statistic.NetInSpeed;
                            this.sStat.TotalUp = statistic.NetOutTransfer;
                            this.sStat.TotalDown = statistic.NetInTransfer;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any receive error ends the inner loop; the outer loop then sees the socket
                    // is not Open and reconnects from the first server.
                    await webHandler.LogAsync($"Websocket 连接中断 {ex}");
                    continue;
                }
            }
        }

        public void SaveToFile()
        {
            SaveUp();
        }

        public List<Model.ServerStatItem> Statistic => this.sStat.Statistic;

        private Model.ServerStatItem GetStatInfoWithName(string name)
        {
            foreach (var item in this.Statistic)
            {
                if (item.Name == name) { return item; }
            }
            var info = new Model.ServerStatItem() { Name = name, };
            this.Statistic.Add(info);
            return info;
        }

        /// <summary>
        /// Splits on '@' and parses the first two parts as numbers; a part that is missing or does
        /// not parse leaves its output at 0.
        /// </summary>
        private void SplitName(string name, out ulong m, out ulong o)
        {
            m = o = 0;
            var arr = name.Split('@');
            if (arr.Length >= 1)
            {
                try { m = ulong.Parse(arr[0]); } catch { }
            }
            if (arr.Length >= 2)
            {
                try { o = ulong.Parse(arr[1]); } catch { }
            }
        }

        /// <summary>
        /// 统计文件，与缓存文件同目录
        /// </summary>
        private static string StatisticsFile => Path.Combine(Path.GetDirectoryName(Global.cacheFile), "statistics.json");

        private void SaveUp()
        {
            if (!isLoaded) { return; }
            lock (this.Statistic)
            {
                File.WriteAllText(StatisticsFile, JsonConvert.SerializeObject(this.sStat));
            }
        }

        public void Close()
        {
            stop = true;
            clientWebSocket?.Abort();
        }

        public void LoadFromFile()
        {
            // Runs on a pool thread, replacing sStat before the loops start so they never see the
            // previous instance.
            ThreadPool.QueueUserWorkItem(e =>
            {
                this.SaveUp();
                this.sStat = File.Exists(StatisticsFile)
                    ? JsonConvert.DeserializeObject<Model.ServerStatistics>(File.ReadAllText(StatisticsFile))
                    : new Model.ServerStatistics();
                _ = this.LoopWebSocket();
                _ = this.LoopReport();
                this.isLoaded = true;
            });
        }

        public void ResetTotalStatistics()
        {
            lock (this.Statistic)
            {
                foreach (var item in this.Statistic)
                {
                    // The entry named "Total" keeps its transfer totals.
                    if (item.Name == "Total") { continue; }
                    item.TotalDown = 0;
                    item.TotalUp = 0;
                }
            }
        }
    }
}
