// Stands in for the WebSockets server library's WebServer (namespace WebSockets), which 027_WebSocketSigner
// starts on its port: accepts TCP connections on 127.0.0.1 (TLS with the given certificate, or plain), reads
// each request header, and hands the connection to the service the factory picks (WebSocket upgrade, plain
// HTTP, or anything else).
using System;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using WebSockets.Common;
using WebSockets.Server;

namespace WebSockets
{
    public class WebServer : IDisposable
    {
        private readonly IServiceFactory _serviceFactory;
        private readonly IWebSocketLogger _logger;
        private TcpListener _listener;
        private X509Certificate2 _sslCertificate;

        public WebServer(IServiceFactory serviceFactory, IWebSocketLogger logger)
        {
            _serviceFactory = serviceFactory;
            _logger = logger;
        }

        /// <summary>Starts accepting TLS connections with the certificate; returns at once.</summary>
        public void Listen(int port, X509Certificate2 sslCertificate)
        {
            _sslCertificate = sslCertificate;
            Listen(port);
        }

        /// <summary>Starts accepting connections on 127.0.0.1:port on a background thread; returns at once.</summary>
        public void Listen(int port)
        {
            _listener = new TcpListener(IPAddress.Loopback, port);
            _listener.Start();
            _logger.Information(GetType(), "Server started listening on port {0}", port);
            new Thread(AcceptLoop) { IsBackground = true }.Start();
        }

        private void AcceptLoop()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = _listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return; // listener stopped
                }
                new Thread(() => HandleClient(client)) { IsBackground = true }.Start();
            }
        }

        private void HandleClient(TcpClient client)
        {
            try
            {
                using (client)
                {
                    Stream stream = client.GetStream();
                    if (_sslCertificate != null)
                    {
                        SslStream ssl = new SslStream(stream, false);
                        ssl.AuthenticateAsServer(_sslCertificate, false, SslProtocols.Tls12, false);
                        stream = ssl;
                    }
                    string header = ReadHeader(stream);
                    if (header == null)
                        return;
                    Match requestLine = Regex.Match(header, "^(\\w+) (\\S+) HTTP/1\\.[01]");
                    ConnectionType type = ConnectionType.Unknown;
                    if (Regex.IsMatch(header, "^Upgrade:\\s*websocket", RegexOptions.IgnoreCase | RegexOptions.Multiline))
                        type = ConnectionType.WebSocket;
                    else if (requestLine.Success && requestLine.Groups[1].Value == "GET")
                        type = ConnectionType.Http;
                    string path = requestLine.Success ? requestLine.Groups[2].Value : string.Empty;
                    using (IService service = _serviceFactory.CreateInstance(new ConnectionDetails(stream, client, path, type, header)))
                    {
                        service.Respond();
                    }
                    stream.Flush();
                }
            }
            catch (Exception e)
            {
                _logger.Error(GetType(), e);
            }
        }

        /// <summary>Reads up to and including the blank line that ends the request header, byte by byte so nothing after it is taken.</summary>
        private static string ReadHeader(Stream stream)
        {
            MemoryStream header = new MemoryStream();
            int matched = 0;
            byte[] end = { 13, 10, 13, 10 };
            while (matched < 4)
            {
                int b = stream.ReadByte();
                if (b < 0)
                    return null;
                header.WriteByte((byte)b);
                matched = b == end[matched] ? matched + 1 : (b == 13 ? 1 : 0);
                if (header.Length > 64 * 1024)
                    return null;
            }
            return Encoding.UTF8.GetString(header.ToArray());
        }

        public void Dispose()
        {
            _listener?.Stop();
        }
    }
}
