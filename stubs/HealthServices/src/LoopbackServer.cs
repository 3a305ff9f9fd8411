// Shared loop of the HealthServices stand-ins: an HttpListener on 127.0.0.1 answering each request on the pool.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace HealthServices
{
    public abstract class LoopbackServer : IDisposable
    {
        private readonly HttpListener mListener = new HttpListener();

        /// <summary>The base address, e.g. http://127.0.0.1:8341/.</summary>
        public string Url { get; }

        protected LoopbackServer(int aPort)
        {
            Url = "http://127.0.0.1:" + aPort + "/";
            mListener.Prefixes.Add(Url);
            mListener.Start();
            new Thread(Serve) { IsBackground = true, Name = GetType().Name }.Start();
        }

        /// <summary>Answers one request (its body read as UTF-8 text); returns the reply text.</summary>
        protected abstract string Answer(HttpListenerRequest aRequest, string aBody, HttpListenerResponse aResponse);

        private void Serve()
        {
            while (mListener.IsListening)
            {
                HttpListenerContext context;
                try { context = mListener.GetContext(); }
                catch (Exception) { return; }
                ThreadPool.QueueUserWorkItem(_ => Reply(context));
            }
        }

        private void Reply(HttpListenerContext aContext)
        {
            HttpListenerResponse response = aContext.Response;
            try
            {
                string body;
                using (StreamReader reader = new StreamReader(aContext.Request.InputStream, Encoding.UTF8))
                    body = reader.ReadToEnd();
                byte[] answer = Encoding.UTF8.GetBytes(Answer(aContext.Request, body, response) ?? "");
                response.OutputStream.Write(answer, 0, answer.Length);
            }
            catch (Exception e)
            {
                response.StatusCode = 500;
                Console.Error.WriteLine(GetType().Name + ": " + e);
            }
            finally
            {
                response.Close();
            }
        }

        public void Dispose()
        {
            mListener.Close();
        }
    }
}
