// Stands in for iText 5's iTextSharp.text.pdf.security.OcspClientBouncyCastle (built on an
// OcspVerifier; the port's iTextSharp.text.pdf.OcspClientBouncyCastle is bound to one certificate).
using System;
using System.IO;
using System.Net;
using Org.BouncyCastle.Ocsp;
using Org.BouncyCastle.X509;

namespace iTextSharp.text.pdf.security
{
    public class OcspClientBouncyCastle
    {
        private readonly OcspVerifier mVerifier;

        /// <param name="verifier">checks each answer; null takes it as it comes</param>
        public OcspClientBouncyCastle(OcspVerifier verifier)
        {
            mVerifier = verifier;
        }

        /// <summary>
        /// The DER BasicOCSPResponse for checkCert from the responder at url (or the certificate's
        /// authority information access); null when there is no responder or its answer is not good.
        /// </summary>
        public byte[] GetEncoded(X509Certificate checkCert, X509Certificate rootCert, string url)
        {
            url = url ?? CertificateUtil.GetOcspUrl(checkCert);
            if (url == null)
                return null;
            CertificateID id = new CertificateID(CertificateID.HashSha1, rootCert, checkCert.SerialNumber);
            OcspReqGenerator generator = new OcspReqGenerator();
            generator.AddRequest(id);
            byte[] request = generator.Generate().GetEncoded();

            HttpWebRequest http = (HttpWebRequest)WebRequest.Create(url);
            http.Method = "POST";
            http.ContentType = "application/ocsp-request";
            http.ContentLength = request.Length;
            using (Stream body = http.GetRequestStream())
                body.Write(request, 0, request.Length);
            MemoryStream answer = new MemoryStream();
            using (WebResponse response = http.GetResponse())
            using (Stream stream = response.GetResponseStream())
                stream.CopyTo(answer);

            OcspResp ocspResponse = new OcspResp(answer.ToArray());
            if (ocspResponse.Status != OcspRespStatus.Successful)
                return null;
            BasicOcspResp basic = (BasicOcspResp)ocspResponse.GetResponseObject();
            if (mVerifier != null && !mVerifier.Verify(basic, rootCert, DateTime.UtcNow))
                return null;
            foreach (SingleResp single in basic.Responses)
            {
                if (single.GetCertID().SerialNumber.Equals(checkCert.SerialNumber) && single.GetCertStatus() == CertificateStatus.Good)
                    return basic.GetEncoded();
            }
            return null;
        }
    }
}
