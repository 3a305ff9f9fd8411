// Stands in for the WebSockets server library's HTTP helpers (namespace WebSockets.Server.Http).
using System;
using System.IO;
using System.Text;
using WebSockets.Common;

namespace WebSockets.Server.Http
{
    public static class HttpHelper
    {
        /// <summary>Writes the status line and header lines given, then the blank line that ends the header.</summary>
        public static void WriteHttpHeader(string header, Stream stream)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(header.Trim() + "\r\n\r\n");
            stream.Write(bytes, 0, bytes.Length);
        }
    }

    /// <summary>Answers a request the server could not classify with 400.</summary>
    public class BadRequestService : IService
    {
        private readonly Stream _stream;
        private readonly string _header;
        private readonly IWebSocketLogger _logger;

        public BadRequestService(Stream stream, string header, IWebSocketLogger logger)
        {
            _stream = stream;
            _header = header;
            _logger = logger;
        }

        public void Respond()
        {
            HttpHelper.WriteHttpHeader("HTTP/1.1 400 Bad Request" + Environment.NewLine + "Connection: close", _stream);
            _logger.Warning(GetType(), "Bad request: {0}", _header);
        }

        public void Dispose()
        {
        }
    }
}
