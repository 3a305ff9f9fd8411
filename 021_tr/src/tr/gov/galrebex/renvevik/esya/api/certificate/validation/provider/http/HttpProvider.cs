/*
 * Fetches the bytes of one HTTP exchange for the revocation checkers: GET with no body for CRLs,
 * POST with a typed body for OCSP. Both go through send, which returns the whole response body.
 */
using System.IO;
using System.Net;

namespace tr.gov.galrebex.renvevik.esya.api.certificate.validation.provider.http
{
    /// <summary>
    /// Fetches revocation data over HTTP: CRLs by GET, OCSP responses by POST. A status other than
    /// 2xx, or no answer within the timeout, throws WebException.
    /// </summary>
    internal static class HttpProvider
    {
        /// <summary>
        /// 20 seconds, applied to getting the request stream and the response.
        /// </summary>
        private const int TIMEOUT_MS = 20000;

        internal static byte[] get(string aUrl)
        {
            return send(aUrl, "GET", null, null);
        }

        internal static byte[] post(string aUrl, byte[] aBody, string aContentType)
        {
            return send(aUrl, "POST", aBody, aContentType);
        }

        private static byte[] send(string aUrl, string aMethod, byte[] aBody, string aContentType)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(aUrl);
            request.Method = aMethod;
            request.Timeout = TIMEOUT_MS;
            // Only POST carries a body, so content headers are set only when a body is given.
            if (aBody != null)
            {
                request.ContentType = aContentType;
                request.ContentLength = aBody.Length;
                using (Stream output = request.GetRequestStream())
                {
                    output.Write(aBody, 0, aBody.Length);
                }
            }
            // GetResponse throws WebException for a non-success status, so only successful
            // response bodies are returned.
            using (WebResponse response = request.GetResponse())
            using (Stream input = response.GetResponseStream())
            {
                MemoryStream body = new MemoryStream();
                // The whole body is read into memory before returning.
                input.CopyTo(body);
                return body.ToArray();
            }
        }
    }
}
