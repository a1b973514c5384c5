/*
 * Holds one server entry; address, method, password and flow default to empty, port and level to
 * 0, ota to true, while email and users start null.
 */
using System.Collections.Generic;

namespace Pin.Model
{
    public class ServersItem
    {
        public string email { get; set; }

        public string address { get; set; } = "";

        public string method { get; set; } = "";

        public bool ota { get; set; } = true;

        public string password { get; set; } = "";

        public int port { get; set; } = 0;
        public int level { get; set; } = 0;
        public string flow { get; set; } = "";

        public List<SocksUsersItem> users { get; set; }
    }
}
