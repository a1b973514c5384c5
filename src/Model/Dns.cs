/*
 * Holds a list of DNS server strings behind the lowercase servers property.
 */
using System.Collections.Generic;

namespace Pin.Model
{
    public class Dns
    {
        private List<string> Servers;

        public List<string> servers
        {
            get => Servers;
            set => Servers = value;
        }
    }
}
