// Stands in for the e-sign web application whose pages ask 014/003 to sign: it serves the
// documents to sign and the signed documents (GET /<folder>/<name>, files of its folder), and
// receives signed documents at /ESign/PostSigned.aspx?xlong=..&documentPath=<name> as 003 and 014
// send them: the body is the Base64 text of the signature in UTF-16LE bytes. It keeps each one
// decoded as signed/<name> (and the xlong value as signed/<name>.xlong) in its folder.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace DocumentServer
{
    public sealed class DocumentServer : IDisposable
    {
        private readonly HttpListener mListener = new HttpListener();

        /// <summary>The folder served and written to.</summary>
        public string Folder { get; }

        /// <summary>The base address, e.g. http://127.0.0.1:8320/.</summary>
        public string Url { get; }

        public DocumentServer(int aPort, string aFolder)
        {
            Folder = aFolder;
            Directory.CreateDirectory(Path.Combine(aFolder, "signed"));
            Url = "http://127.0.0.1:" + aPort + "/";
            mListener.Prefixes.Add(Url);
            mListener.Start();
            new Thread(Serve) { IsBackground = true, Name = "DocumentServer" }.Start();
        }

        private void Serve()
        {
            while (mListener.IsListening)
            {
                HttpListenerContext context;
                try { context = mListener.GetContext(); }
                catch (Exception) { return; }
                Answer(context);
            }
        }

        private void Answer(HttpListenerContext aContext)
        {
            HttpListenerResponse response = aContext.Response;
            try
            {
                HttpListenerRequest request = aContext.Request;
                string path = request.Url.AbsolutePath;
                if (request.HttpMethod == "POST" && path.Equals("/ESign/PostSigned.aspx", StringComparison.OrdinalIgnoreCase))
                {
                    string name = Path.GetFileName(request.QueryString["documentPath"] ?? "");
                    MemoryStream body = new MemoryStream();
                    request.InputStream.CopyTo(body);
                    byte[] signature = Convert.FromBase64String(Encoding.Unicode.GetString(body.ToArray()));
                    File.WriteAllBytes(Path.Combine(Folder, "signed", name), signature);
                    File.WriteAllText(Path.Combine(Folder, "signed", name + ".xlong"), request.QueryString["xlong"] ?? "");
                    response.StatusCode = 200;
                }
                else if (request.HttpMethod == "GET")
                {
                    string file = Path.Combine(Folder, path.TrimStart('/').Replace("..", ""));
                    if (File.Exists(file))
                    {
                        byte[] content = File.ReadAllBytes(file);
                        response.ContentType = "application/octet-stream";
                        response.ContentLength64 = content.Length;
                        response.OutputStream.Write(content, 0, content.Length);
                    }
                    else
                        response.StatusCode = 404;
                }
                else
                    response.StatusCode = 405;
            }
            catch (Exception)
            {
                response.StatusCode = 500;
            }
            response.Close();
        }

        public void Dispose()
        {
            mListener.Close();
        }

        /// <summary>Usage: DocumentServer.exe [port] [folder] (defaults 8796, current folder). Runs until killed.</summary>
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8796;
            using (DocumentServer server = new DocumentServer(port, args.Length > 1 ? args[1] : Directory.GetCurrentDirectory()))
            {
                Console.WriteLine("Document server stand-in listening on " + server.Url + " (folder " + server.Folder + ")");
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
