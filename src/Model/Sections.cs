/*
 * V2rayConfig and Inbounds sections that carry no fields here.
 */
namespace Pin.Model
{
    public class Outbounds { }

    public class Stats { }

    public class API { }

    public class Policy { }

    public class Routing { }

    public class Sniffing { }

    public class Inboundsettings { }

    public class StreamSettings { }
}
