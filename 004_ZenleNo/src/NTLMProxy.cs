/*
 * Supplies a web proxy whose address and credentials come from a JSON settings file that is read
 * again on every call. GetProxy and Credentials each call GetProxyInfo, so edits to the file take
 * effect without a restart. A missing or unreadable file means no proxy and no credentials.
 */
using ZenleNo.Model;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Net;

namespace ZenleNo
{
    public class NTLMProxy : System.Net.IWebProxy
    {
        public ICredentials Credentials
        {
            get
            {
                // Credentials are returned only when both the proxy and its login are switched on.
                ProxyInformation proxy = GetProxyInfo();
                if (proxy != null && proxy.UseProxy && proxy.UseProxyUser)
                {
                    string username = proxy.ProxyUserName;
                    string password = proxy.ProxyPassword;

                    // A name like DOMAIN\alice gives domain DOMAIN and user alice; a name without
                    // a backslash, e.g. alice, yields no user part and is sent whole as the user
                    // name with no domain.
                    string domainName = username.Split('\\')[0];
                    string user = username.Contains("\\") ? username.Split('\\')[1] : null;
                    if (user != null && user != string.Empty)
                        return new NetworkCredential(user, password, domainName);
                    else
                        return new NetworkCredential(domainName, password);

                }
                return null;
            }

            // Assignments are discarded; credentials always come from the file.
            set
            {

            }
        }

        public Uri GetProxy(Uri destination)
        {
            ProxyInformation proxy = GetProxyInfo();
            if (proxy != null && proxy.UseProxy)
            {
                Uri proxyuri = null;
                string serverUrl = (proxy.ProxyServer.Contains("://") ? "" : "http://") + proxy.ProxyServer + ":" + proxy.ProxyPort;

                if (serverUrl != null) proxyuri = new Uri(
                    serverUrl
                    );

                return proxyuri;
            }
            return null;
        }

        public bool IsBypassed(Uri host)
        {
            // No host is exempted, and ProxyByPass from the settings is not consulted.
            return false;
        }

        private ProxyInformation GetProxyInfo()
        {
            string curDir = Directory.GetCurrentDirectory();
            // Under an installed path (one containing x86 or Program Files) the file is looked up
            // below the working directory, otherwise two levels up.
            string filpath = curDir.Contains("x86") || curDir.Contains("Program Files") ? @"Proxy/proxyInfo.txt" : @"../../Proxy/proxyInfo.txt";
            try
            {
                // Any read or parse failure is swallowed and reported as null, which both callers
                // treat as proxy off.
                string jsonData = File.ReadAllText(filpath);
                var json = JsonConvert.DeserializeObject<ProxyInformation>(jsonData);
                return json;
            }
            catch (Exception) { return null; }
        }
    }
}
