/*
 * Root of the proxy core configuration, aggregating log settings, inbound and outbound lists,
 * stats, API, policy, DNS and routing sections. Each section except policy sits in a private field
 * behind a lowercase property, and any section left unassigned stays null.
 */
using System.Collections.Generic;

namespace Pin.Model
{
    /// <summary>
    /// v2ray配置
    /// </summary>
    public class V2rayConfig
    {
        private Log Log;

        public Log log
        {
            get => Log;
            set => Log = value;
        }
        private List<Inbounds> Inbounds;

        public List<Inbounds> inbounds
        {
            get => Inbounds;
            set => Inbounds = value;
        }
        private List<Outbounds> Outbounds;

        public List<Outbounds> outbounds
        {
            get => Outbounds;
            set => Outbounds = value;
        }
        private Stats Stats;

        public Stats stats
        {
            get => Stats;
            set => Stats = value;
        }
        private API API;

        public API api
        {
            get => API;
            set => API = value;
        }
        /// <summary>
        /// Unlike the other sections, policy is a public field with no property.
        /// </summary>
        public Policy policy;
        
        /// <summary>
        /// Typed as object, so a Dns instance or any other object can be assigned here.
        /// </summary>
        private object Dns;

        public object dns
        {
            get => Dns;
            set => Dns = value;
        }
        private Routing Routing;

        public Routing routing
        {
            get => Routing;
            set => Routing = value;
        }
    }
}
