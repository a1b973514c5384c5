/*
 * Holds a serializable list of per-server statistic items behind the lowercase server property.
 */
using System.Collections.Generic;

namespace Pin.Model
{
    [System.Serializable]
    public class ServerStatistics
    {
        List<ServerStatItem> Server;

        public List<ServerStatItem> server
        {
            get => Server;
            set => Server = value;
        }

        /// <summary>
        /// The same list as server, created when server is null.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public List<ServerStatItem> Statistic => Server ??= new List<ServerStatItem>();

        public ulong SumUp { get; set; }

        public ulong SumDown { get; set; }

        public ulong TotalUp { get; set; }

        public ulong TotalDown { get; set; }
    }
}
