// Stands in for the two remote services that 008_SmartCardSignature calls, on 127.0.0.1 only:
// - the GİB portal's application query (setting EDefterBasvuruSorguAddress): POST .../dispatch?cmd=BASVURU_SORGULA
//   with the form field vkn= or tckn=; answers {"success":"true","status":N} for an application registered with the
//   stand-in, {"success":"false","message":...} for any other number;
// - the management backend (setting ManagementServiceAddress), behind a Bearer token:
//   POST v2/approve/signuseraccount/{CustomerId} answers the Base64 of the user-account document made from the posted
//   model, POST v2/approve/savesignedaccountappfile/{CustomerId} keeps the posted body under the customer.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using System.Xml;

namespace AgentServices
{
    public sealed class AgentServices : IDisposable
    {
        private readonly HttpListener mListener = new HttpListener();
        private readonly IDictionary<string, int> mApplications;
        private readonly string mToken;

        /// <summary>The address to put in the agent's settings, e.g. http://127.0.0.1:8096/.</summary>
        public string Url { get; }

        /// <summary>Bodies posted to savesignedaccountappfile, by customer id.</summary>
        public IDictionary<string, string> SavedFiles { get; } = new Dictionary<string, string>();

        /// <param name="aApplications">registered applications: VKN or TCKN -> status number</param>
        public AgentServices(int aPort, string aToken, IDictionary<string, int> aApplications)
        {
            mToken = aToken;
            mApplications = aApplications;
            Url = "http://127.0.0.1:" + aPort + "/";
            mListener.Prefixes.Add(Url);
            mListener.Start();
            new Thread(Serve) { IsBackground = true, Name = "AgentServices" }.Start();
        }

        private void Serve()
        {
            while (mListener.IsListening)
            {
                HttpListenerContext context;
                try { context = mListener.GetContext(); }
                catch (Exception) { return; }
                try { Answer(context); }
                catch (Exception ex) { Console.Error.WriteLine("AgentServices: " + ex.Message); }
            }
        }

        private void Answer(HttpListenerContext aContext)
        {
            HttpListenerRequest request = aContext.Request;
            string body = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
            string path = request.Url.AbsolutePath.TrimEnd('/');
            string answer;
            int status = 200;
            if (request.HttpMethod != "POST")
            {
                status = 405;
                answer = "POST only";
            }
            else if (path.EndsWith("/dispatch") && request.QueryString["cmd"] == "BASVURU_SORGULA")
            {
                var form = HttpUtility.ParseQueryString(body);
                string id = form["vkn"] ?? form["tckn"] ?? "";
                int state;
                answer = mApplications.TryGetValue(id, out state)
                    ? "{\"success\":\"true\",\"status\":" + state + "}"
                    : "{\"success\":\"false\",\"message\":\"" + id + " numarasına ait başvuru bulunamadı.\"}";
            }
            else if (request.Headers["Authorization"] != "Bearer " + mToken)
            {
                status = 401;
                answer = "Yetkisiz istek.";
            }
            else if (path.StartsWith("/v2/approve/signuseraccount/"))
            {
                answer = Convert.ToBase64String(Encoding.UTF8.GetBytes(UserAccountDocument(body)));
            }
            else if (path.StartsWith("/v2/approve/savesignedaccountappfile/"))
            {
                lock (SavedFiles)
                    SavedFiles[path.Substring(path.LastIndexOf('/') + 1)] = body;
                answer = "{\"success\":\"true\"}";
            }
            else
            {
                status = 404;
                answer = "Bulunamadı: " + path;
            }
            byte[] bytes = Encoding.UTF8.GetBytes(answer);
            aContext.Response.StatusCode = status;
            aContext.Response.ContentType = "application/json; charset=utf-8";
            aContext.Response.OutputStream.Write(bytes, 0, bytes.Length);
            aContext.Response.Close();
        }

        /// <summary>The user-account document to be signed: the posted model's fields as an XML element.</summary>
        private static string UserAccountDocument(string aJson)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("UserAccount");
            doc.AppendChild(root);
            foreach (string pair in aJson.Trim('{', '}', ' ', '\r', '\n').Split(','))
            {
                string[] kv = pair.Split(new[] { ':' }, 2);
                if (kv.Length == 2)
                    root.SetAttribute(kv[0].Trim().Trim('"'), kv[1].Trim().Trim('"'));
            }
            return doc.OuterXml;
        }

        public void Dispose()
        {
            mListener.Close();
        }

        /// <summary>Usage: AgentServices.exe [port] [token] [number=status ...] (default 8096). Runs until killed.</summary>
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8096;
            var applications = new Dictionary<string, int>();
            for (int i = 2; i < args.Length; i++)
            {
                string[] kv = args[i].Split('=');
                applications[kv[0]] = int.Parse(kv[1]);
            }
            using (AgentServices server = new AgentServices(port, args.Length > 1 ? args[1] : "", applications))
            {
                Console.WriteLine("Agent services stand-in listening on " + server.Url);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
