/*
 * Holds the core's logging settings as plain strings: the access log, the error log and the log
 * level.
 */
namespace Pin.Model
{
    public class Log
    {
        private string Access;

        public string access
        {
            get => Access;
            set => Access = value;
        }
        private string Error;

        public string error
        {
            get => Error;
            set => Error = value;
        }
        /// <summary>
        /// The level is stored as given, with no check against allowed values.
        /// </summary>
        private string Loglevel;

        public string loglevel
        {
            get => Loglevel;
            set => Loglevel = value;
        }
    }
}
