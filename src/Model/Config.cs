using System.Collections.Generic;

namespace Pin.Model
{
    /// <summary>
    /// 程序目录下 config.json 的内容
    /// </summary>
    public class Config
    {
        public List<ConfigServer> Servers { get; set; } = new List<ConfigServer>();
    }

    public class ConfigServer
    {
        public string Name { get; set; }

        /// <summary>
        /// http(s) 地址，统计连接 &lt;Server&gt;/stat
        /// </summary>
        public string Server { get; set; }

        public string Secret { get; set; }
    }
}
