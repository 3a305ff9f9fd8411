/*
 * Proxy settings deserialized from a JSON file: on/off switch, server, port, login switch, user
 * name, password and a bypass string.
 */
namespace ZenleNo.Model
{
    public class ProxyInformation
    {
        public bool UseProxy { get; set; }
        public string ProxyServer { get; set; }
        public string ProxyPort { get; set; }
        public bool UseProxyUser { get; set; }
        public string ProxyUserName { get; set; }
        public string ProxyPassword { get; set; }
        public string ProxyByPass { get; set; }
    }
}
