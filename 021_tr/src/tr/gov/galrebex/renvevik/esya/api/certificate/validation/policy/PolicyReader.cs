using System.IO;
using System.Xml;

namespace tr.gov.galrebex.renvevik.esya.api.certificate.validation.policy
{
    /// <summary>
    /// Reads a certificate validation policy file (certval-policy.xml). The format:
    /// <code>
    /// &lt;validation-policy&gt;
    ///   &lt;trusted-certificates folder="C:\App\eCerts" store="C:\App\SertifikaDeposu.svt"/&gt;
    ///   &lt;revocation&gt;
    ///     &lt;ocsp/&gt;
    ///     &lt;crl url="http://127.0.0.1:8089/crl"/&gt;
    ///   &lt;/revocation&gt;
    /// &lt;/validation-policy&gt;
    /// </code>
    /// Every certificate file in the folder (PEM or DER) and every certificate in the store file is
    /// trusted; either attribute may be left out. The store file holds certificates one after
    /// another, each PEM ("-----BEGIN CERTIFICATE-----") or DER. The revocation checks run in the
    /// order given until one of them answers; an <c>url</c> attribute fixes the address, without it
    /// the addresses in the certificate are used (authority information access for OCSP, CRL
    /// distribution points for CRL). Without a revocation element no revocation check is made.
    /// </summary>
    public static class PolicyReader
    {
        public static ValidationPolicy readValidationPolicy(string aPolicyFilePath)
        {
            using (Stream stream = File.OpenRead(aPolicyFilePath))
            {
                return readValidationPolicy(stream);
            }
        }

        /// <summary>The stream is left open; the caller closes it.</summary>
        public static ValidationPolicy readValidationPolicy(Stream aPolicyStream)
        {
            XmlDocument document = new XmlDocument();
            document.Load(aPolicyStream);
            XmlElement root = document.DocumentElement;

            ValidationPolicy policy = new ValidationPolicy();
            XmlElement trusted = root["trusted-certificates"];
            if (trusted != null)
            {
                policy.mTrustedCertificateFolder = attribute(trusted, "folder");
                policy.mCertificateStorePath = attribute(trusted, "store");
            }
            XmlElement revocation = root["revocation"];
            if (revocation != null)
            {
                foreach (XmlNode node in revocation.ChildNodes)
                {
                    XmlElement check = node as XmlElement;
                    if (check == null)
                        continue;
                    if (check.Name != RevocationSource.OCSP && check.Name != RevocationSource.CRL)
                        throw new XmlException("Unknown revocation check in the validation policy: " + check.Name);
                    policy.mRevocationSources.Add(new RevocationSource(check.Name, attribute(check, "url")));
                }
            }
            return policy;
        }

        private static string attribute(XmlElement aElement, string aName)
        {
            string value = aElement.GetAttribute(aName).Trim();
            return value.Length == 0 ? null : value;
        }
    }
}
