// Stands in for iText 5's iTextSharp.text.pdf.security.CrlClientOnline over the port's ICrlClient:
// fetches CRLs over HTTP from the distribution points of a certificate chain.
using System.Collections.Generic;
using System.IO;
using System.Net;
using Org.BouncyCastle.X509;

namespace iTextSharp.text.pdf.security
{
    public class CrlClientOnline : ICrlClient
    {
        private readonly List<string> mUrls = new List<string>();

        /// <summary>Takes the CRL distribution point of each certificate of the chain that has one.</summary>
        public CrlClientOnline(ICollection<X509Certificate> chain)
        {
            foreach (X509Certificate cert in chain)
            {
                string url = CertificateUtil.GetCrlUrl(cert);
                if (url != null && !mUrls.Contains(url))
                    mUrls.Add(url);
            }
        }

        /// <summary>The CRL at url, or, without one, at the distribution points of the chain.</summary>
        public ICollection<byte[]> GetEncoded(X509Certificate checkCert, string url)
        {
            List<string> urls = url != null ? new List<string> { url } : mUrls;
            List<byte[]> crls = new List<byte[]>();
            foreach (string u in urls)
            {
                MemoryStream crl = new MemoryStream();
                using (WebResponse response = WebRequest.Create(u).GetResponse())
                using (Stream stream = response.GetResponseStream())
                    stream.CopyTo(crl);
                crls.Add(crl.ToArray());
            }
            return crls;
        }
    }
}
