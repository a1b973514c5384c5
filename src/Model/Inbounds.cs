/*
 * Describes one inbound listener: tag, port, listen address and protocol, plus nested sniffing,
 * inbound settings and stream settings objects.
 */
namespace Pin.Model
{
    public class Inbounds
    {
        private string Tag;

        public string tag
        {
            get => Tag;
            set => Tag = value;
        }
        /// <summary>
        /// Port has no range check, so a value outside 1 to 65535 is stored exactly as given.
        /// </summary>
        private int Port;

        public int port
        {
            get => Port;
            set => Port = value;
        }
        private string Listen;

        public string listen
        {
            get => Listen;
            set => Listen = value;
        }
        private string Protocol;

        public string protocol
        {
            get => Protocol;
            set => Protocol = value;
        }
        /// <summary>
        /// The nested sniffing, settings and stream settings sections all stay null until they are
        /// assigned.
        /// </summary>
        private Sniffing Sniffing;

        public Sniffing sniffing
        {
            get => Sniffing;
            set => Sniffing = value;
        }
        private Inboundsettings Settings;

        public Inboundsettings settings
        {
            get => Settings;
            set => Settings = value;
        }

        private StreamSettings StreamSettings;

        public StreamSettings streamSettings
        {
            get => StreamSettings;
            set => StreamSettings = value;
        }
    }
}
