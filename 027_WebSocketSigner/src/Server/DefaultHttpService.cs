/*
 * Answers plain HTTP requests on the signer's port with a fixed Turkish welcome page of portal
 * links. Respond logs the path, writes the status and headers through HttpHelper, then writes the
 * UTF-8 body to the same stream. The headers therefore always precede the body. Failure helpers
 * write only a status header, and GetSafePath maps a request path under the web root. The stream
 * belongs to whoever created the service, and Dispose does nothing.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using WebSockets.Common;
using WebSockets.Server;
using WebSockets.Server.Http;

namespace WebSocketSigner.Server
{
    public class DefaultHttpService : IService
    {
        /// <summary>
        /// Connection stream shared by the header writes and the body write, in that order.
        /// </summary>
        private readonly Stream _stream;
        private readonly string _path;
        private readonly string _webRoot;
        private readonly IWebSocketLogger _logger;

        public DefaultHttpService(Stream stream, string path, string webRoot, IWebSocketLogger logger)
        {
            _stream = stream;
            _path = path;
            _webRoot = webRoot;
            _logger = logger;
        }

        /// <summary>
        /// The requested path is only logged; every request receives the same page with status 200.
        /// </summary>
        public void Respond()
        {
            _logger.Information(this.GetType(), "Request: {0}", _path);
            string contentType = "text/html;charset=utf-8";
            
            var responseStr = "<h1><font color='#ff0000'>Örnek Kurum imzalama aracına hoşgeldiniz.</font></h1>" +
                "<ul><li><font size='4'>İmzalama aracı ile kullanmak istediğiniz uygulamayı(e-Fatura Portal, e-Defter Portal, tüm başvuru ekranları..vb) lütfen bu tarayıcıda açınız.</font></li></ul>" +
                "<ul><li><font size='4'>Uygulamaları kullandığınız sürece imzalama aracının açık olmasına dikkat ediniz.</font></li></ul>" +
                "<p><h2>&emsp;İmzalama Aracı Desteği ile;</h2>" +
                "<ul style='list-style-type:square'><li><font size='3'>e-Fatura Portal uygulamasına giriş yapmak için <a href='https://portal.efatura.gov.tr/efatura/wsctgirisSSL.jsp' target='_blank'>tıklayınız.</a></font></li>" +
                "<p><li><font size='3'>e-Defter Portal uygulamasına giriş yapmak için <a href='https://edefter.seltatia.gov.tr' target='_blank'>tıklayınız.</a></li></font></li>" +
                "<p><li><font size='3'>e-Bilet Portal uygulamasına giriş yapmak için <a href='https://portal.efatura.gov.tr/ebilet/wsctgirisSSL.jsp' target='_blank'>tıklayınız.</a></li></font></li>" +
                "<p><li><font size='3'>e-Arşiv Portal uygulamasına giriş yapmak için <a href='https://earsivportal.efatura.gov.tr/' target='_blank'>tıklayınız.</a></li></font></li>" +
                "<p><li><font size='3'>e-Fatura İptal/İtiraz Portal uygulamasına giriş yapmak için <a href='https://portal.efatura.gov.tr/FaturaIptal/' target='_blank'>tıklayınız.</a></li></font></li>" +
                "<p></ul>";
                // Content-Length must be the byte count, not the character count. Turkish letters
                // such as "ö" take two bytes in UTF-8, so responseStr.Length would understate the
                // length.
                byte[] responseBody = Encoding.UTF8.GetBytes(responseStr);
                // Headers end with "Connection: close", so the client reads exactly
                // responseBody.Length bytes and expects no further responses on this connection.
                RespondSuccess(contentType, responseBody.Length);
                _stream.Write(responseBody, 0, responseBody.Length);
            
        }

        /// <summary>
        /// Converts forward slashes to backslashes and returns an empty string for any path
        /// containing "..", a colon, or not starting with a backslash. For example, "/img/a.png"
        /// becomes "\img\a.png" appended to _webRoot, while "/../x" yields "".
        /// </summary>
        private string GetSafePath(string path)
        {
            path = path.Trim().Replace("/", @"\");

            if (path.Contains("..") || !path.StartsWith(@"\") || path.Contains(":"))
            {
                return string.Empty;
            }

            return _webRoot + path;
        }

        /// <summary>
        /// Writes only the given status line, with no body, and logs the file name as a warning.
        /// </summary>
        public void RespondMimeTypeFailure(string file)
        {
            HttpHelper.WriteHttpHeader("415 Unsupported Media Type", _stream);
            _logger.Warning(this.GetType(), "File extension not found MimeTypes.config: {0}", file);
        }

        /// <summary>
        /// Writes a 404 status header with no body and logs the missing file at information level.
        /// </summary>
        public void RespondNotFoundFailure(string file)
        {
            HttpHelper.WriteHttpHeader("HTTP/1.1 404 Not Found", _stream);
            _logger.Information(this.GetType(), "File not found: {0}", file);
        }

        /// <summary>
        /// Joins the status line and headers with Environment.NewLine and lets HttpHelper finish
        /// the header block.
        /// </summary>
        public void RespondSuccess(string contentType, int contentLength)
        {
            HttpHelper.WriteHttpHeader(
                "HTTP/1.1 200 OK" + Environment.NewLine +
                "Content-Type: " + contentType + Environment.NewLine +
                "Content-Length: " + contentLength + Environment.NewLine +
                "Connection: close", _stream);
        }

        /// <summary>
        /// Has nothing to release and leaves the injected stream open.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
