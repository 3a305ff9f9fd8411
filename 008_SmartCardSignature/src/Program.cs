using System;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;
using System.Text;
using Newtonsoft.Json;
using SmartCardSignature.WindowsForm;

[assembly: InternalsVisibleTo("Security.Tests")]

namespace SmartCardSignature
{
    /// <summary>
    /// The agent's start: serves the request handlers on http://127.0.0.1:&lt;AgentPort&gt;/ one request at a time. A
    /// handler's JSON is written as the body; a thrown exception becomes {"Message": ...} with the status code the
    /// handler set (500 if it set none, 404 for an unknown route).
    /// </summary>
    internal static class Program
    {
        private static void Main(string[] args)
        {
            IRequestHandler[] handlers =
            {
                new HealthCheckRequestHandler(), new CertificateRequestHandler(), new LoginRequestHandler(),
                new ResetSmartCardRequestHandler(), new CertificateDataRequestHandler(),
                new EFaturaPDFRequestHandler(), new EDefterPDFRequestHandler()
            };
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + ConfigurationManager.AppSettings["AgentPort"] + "/");
            listener.Start();
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                IRequestHandler handler = handlers.FirstOrDefault(h => h.Path == context.Request.Url.AbsolutePath && h.HttpMethod == context.Request.HttpMethod);
                string body;
                try
                {
                    if (handler == null)
                    {
                        context.Response.StatusCode = 404;
                        throw new Exception("Hata: " + context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath + " bulunamadı.");
                    }
                    body = handler.Invoke(context);
                }
                catch (Exception e)
                {
                    if (context.Response.StatusCode == 200)
                        context.Response.StatusCode = 500;
                    body = JsonConvert.SerializeObject(new MessageEntity<string>(e.Message), Formatting.Indented);
                }
                try
                {
                    byte[] bytes = Encoding.UTF8.GetBytes(body);
                    context.Response.ContentType = "application/json; charset=utf-8";
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    context.Response.Close();
                }
                catch (Exception e)
                {
                    // the client is gone, or the listener has answered the request itself (e.g. 411 for a POST without a length)
                    Console.Error.WriteLine(e.Message);
                }
            }
        }
    }
}
