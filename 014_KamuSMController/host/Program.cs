/*
 * Serves the Web API routes through HttpListener. Main configures log4net from the log4net.config
 * beside the program, starts the server on the configured addresses, prints the first one and then
 * blocks. Server registers each address as a listener prefix and accepts on a background thread.
 * It hands each request, on a thread of its own, to Web API's HttpServer through an
 * HttpMessageInvoker and copies the answer into the listener's response.
 */
using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Web.Http;

namespace KamuSMController.Host
{
    /// <summary>
    /// Self host of the signer controller: serves api/{controller}/{action} on the address of the
    /// appSettings key "ListenAddress" (e.g. http://localhost:8790/; several separated by ';'), logging
    /// set up from log4net.config.
    /// Requests come in through HttpListener (on the address's host only) and go to Web API's
    /// in-memory HttpServer, each on a thread of its own, since actions wait for the 003 tray.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            log4net.Config.XmlConfigurator.Configure(new FileInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log4net.config")));
            using (IDisposable server = Start(ConfigurationManager.AppSettings["ListenAddress"]))
            {
                Console.WriteLine("KamuSMController: " + ConfigurationManager.AppSettings["ListenAddress"].Split(';')[0] + "api/Signer/");
                // The thread sleeps for ever, so the using block is not left in normal running and
                // the listener lives until the process ends.
                Thread.Sleep(Timeout.Infinite);
            }
        }

        public static IDisposable Start(string aBaseAddress)
        {
            HttpConfiguration config = new HttpConfiguration();
            config.Routes.MapHttpRoute("Signer", "api/{controller}/{action}");
            return new Server(aBaseAddress, new HttpServer(config));
        }

        private sealed class Server : IDisposable
        {
            private readonly HttpListener mListener = new HttpListener();
            private readonly HttpMessageInvoker mWebApi;

            internal Server(string aBaseAddress, HttpServer aWebApi)
            {
                mWebApi = new HttpMessageInvoker(aWebApi);
                // Each ';'-separated part becomes a prefix; HttpListener rejects a prefix that
                // does not end in '/'.
                foreach (string address in aBaseAddress.Split(';'))
                    mListener.Prefixes.Add(address);
                mListener.Start();
                // A background thread, so it does not keep the process alive by itself.
                new Thread(accept) { IsBackground = true, Name = "KamuSMController" }.Start();
            }

            private void accept()
            {
                while (mListener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = mListener.GetContext(); }
                    catch (Exception) { return; }
                    new Thread(() => answer(context)) { IsBackground = true }.Start();
                }
            }

            private void answer(HttpListenerContext aContext)
            {
                try
                {
                    // Only the method, URL, body and the locality flag are passed on; the
                    // listener's request headers are not copied.
                    HttpRequestMessage request = new HttpRequestMessage(new HttpMethod(aContext.Request.HttpMethod), aContext.Request.Url);
                    request.Properties["MS_IsLocal"] = aContext.Request.IsLocal;   // the caller's address, which SignerController.CheckIsLocalCall reads
                    if (aContext.Request.HasEntityBody)
                        request.Content = new StreamContent(aContext.Request.InputStream);
                    // Result blocks this request's own thread until Web API has answered.
                    HttpResponseMessage response = mWebApi.SendAsync(request, CancellationToken.None).Result;
                    aContext.Response.StatusCode = (int)response.StatusCode;
                    if (response.Content != null)
                    {
                        byte[] body = response.Content.ReadAsByteArrayAsync().Result;
                        if (response.Content.Headers.ContentType != null)
                            aContext.Response.ContentType = response.Content.Headers.ContentType.ToString();
                        aContext.Response.ContentLength64 = body.Length;
                        aContext.Response.OutputStream.Write(body, 0, body.Length);
                    }
                }
                catch (Exception)
                {
                    // Any exception while forwarding or writing becomes status 500.
                    aContext.Response.StatusCode = 500;
                }
                // Closed in every case, so the client gets its answer and the connection is
                // released.
                aContext.Response.Close();
            }

            public void Dispose()
            {
                // Closing the listener makes the pending GetContext throw, which stops the accept
                // thread.
                mListener.Close();
                mWebApi.Dispose();
            }
        }
    }
}
