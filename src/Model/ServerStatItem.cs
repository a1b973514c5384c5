/*
 * Holds one server's live figures and running totals as reported by the statistics service; it is
 * marked Serializable.
 */
using System;

namespace Pin.Model
{
    /// <summary>
    /// 单个服务器（server@type）的统计
    /// </summary>
    [Serializable]
    public class ServerStatItem
    {
        /// <summary>
        /// The tests read names in the form server@type, such as hk-1@1.
        /// </summary>
        public string Name { get; set; }
        public ulong Up { get; set; }
        public ulong Down { get; set; }
        public double CpuUsage { get; set; }
        public double MemUsage { get; set; }
        public double StorageUsage { get; set; }
        public double Load1 { get; set; }
        public ulong TCPCount { get; set; }
        public ulong UDPCount { get; set; }
        public ulong LastPing { get; set; }
        public ulong NetLoss { get; set; }
        public ulong Costs { get; set; }
        public ulong TotalUp { get; set; }
        public ulong TotalDown { get; set; }
        /// <summary>
        /// The Add fields are signed, since tests expect negative values, for example 51200 −
        /// 409600 for AddUp.
        /// </summary>
        public long AddUp { get; set; }
        public long AddDown { get; set; }
        public long AddUpTotal { get; set; }
        public long AddDownTotal { get; set; }
        public ulong Uptime { get; set; }
        public string Server { get; set; }
        public uint WebSocketType { get; set; }
        /// <summary>
        /// The tests show that entries restored from the cache are dropped when this is older than
        /// 5 s.
        /// </summary>
        public DateTime Time { get; set; }
    }
}
