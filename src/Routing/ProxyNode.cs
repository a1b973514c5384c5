/*
 * Describes one saved proxy node, holding an index pair, remarks, port, config type and a measured
 * speed in private fields.
 */
using System;

namespace Routing
{
    [Serializable]
    internal class ProxyNode
    {
        /// <summary>
        /// Index and IndexId are separate fields: GetIndex and SetIndex use Index, while the indexId
        /// property reads and writes IndexId.
        /// </summary>
        private int Index;
        public int GetIndex()
        {
            return Index;
        }

        public void SetIndex(int value)
        {
            Index = value;
        }

        private int IndexId;
        public int indexId
        {
            get => IndexId;
            set => IndexId = value;
        }

        private string Remarks;
        public string GetRemarks()
        {
            return Remarks;
        }

        public void SetRemarks(string value)
        {
            Remarks = value;
        }

        private int Port;

        public int port
        {
            get => Port;
            set => Port = value;
        }

        /// <summary>
        /// Only indexId, port and speed are properties; Index, Remarks and ConfigType are reachable
        /// only through their Get/Set methods.
        /// </summary>
        private int ConfigType;
        public int GetConfigType()
        {
            return ConfigType;
        }

        public void SetConfigType(int value)
        {
            ConfigType = value;
        }

        private long Speed;
        public long speed
        {
            get => Speed;
            set => Speed = value;
        }
    }
}
