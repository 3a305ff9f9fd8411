// Stands in for iText 5's iTextSharp.text.pdf.security.TSAClientBouncyCastle (5-argument form),
// an RFC 3161 client over HTTP made with BouncyCastle.
using System;
using System.IO;
using System.Net;
using System.Text;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Tsp;

namespace iTextSharp.text.pdf.security
{
    public class TSAClientBouncyCastle : ITSAClient
    {
        protected internal string tsaURL;
        protected internal string tsaUsername;
        protected internal string tsaPassword;
        protected internal int tokenSizeEstimate;
        protected internal string digestAlgorithm;

        /// <param name="digestAlgorithm">a BouncyCastle digest name such as "SHA256" or "SHA-256"</param>
        public TSAClientBouncyCastle(string url, string username, string password, int tokSzEstimate, string digestAlgorithm)
        {
            tsaURL = url;
            tsaUsername = username;
            tsaPassword = password;
            tokenSizeEstimate = tokSzEstimate;
            this.digestAlgorithm = digestAlgorithm;
        }

        public virtual int GetTokenSizeEstimate()
        {
            return tokenSizeEstimate;
        }

        public virtual IDigest GetMessageDigest()
        {
            return DigestUtilities.GetDigest(digestAlgorithm);
        }

        /// <summary>Posts the request (basic authentication when a user is set) and checks the answer against it.</summary>
        public virtual byte[] GetTimeStampToken(byte[] imprint)
        {
            TimeStampRequestGenerator generator = new TimeStampRequestGenerator();
            generator.SetCertReq(true);
            TimeStampRequest request = generator.Generate(DigestUtilities.GetObjectIdentifier(digestAlgorithm), imprint,
                BigInteger.ValueOf(DateTime.Now.Ticks + Environment.TickCount));
            byte[] requestBytes = request.GetEncoded();

            HttpWebRequest http = (HttpWebRequest)WebRequest.Create(tsaURL);
            http.Method = "POST";
            http.ContentType = "application/timestamp-query";
            if (!string.IsNullOrEmpty(tsaUsername))
                http.Headers["Authorization"] = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(tsaUsername + ":" + tsaPassword));
            http.ContentLength = requestBytes.Length;
            using (Stream body = http.GetRequestStream())
                body.Write(requestBytes, 0, requestBytes.Length);
            MemoryStream answer = new MemoryStream();
            // Used as raw DER; iText 5 first decodes base64 when the answer has Content-Encoding
            // base64, unlike this stub.
            using (WebResponse response = http.GetResponse())
            using (Stream stream = response.GetResponseStream())
                stream.CopyTo(answer);

            TimeStampResponse tsResponse = new TimeStampResponse(answer.ToArray());
            tsResponse.Validate(request);
            // iText 5 also throws on a non-zero PKI failure code and hands the token info to an
            // optional TSA-info callback; this stub does neither.
            if (tsResponse.TimeStampToken == null)
                throw new IOException("TSA " + tsaURL + " returned no time-stamp token: " + tsResponse.GetStatusString());
            byte[] encoded = tsResponse.TimeStampToken.GetEncoded();
            tokenSizeEstimate = encoded.Length + 32;
            return encoded;
        }
    }
}
