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
    }
}
