/*
 * Public fields for a transport request's enable flag, host, path, header and server name.
 */
namespace TunnelModels
{
    internal class TunnelRequest
    {
        public bool enabled;
        public string hostName;
        public string path;
        public string extraHeader;
        public string serverName;
    }
}
