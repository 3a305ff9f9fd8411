using System;
using System.Collections.Generic;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.X509;
using Org.BouncyCastle.X509.Extension;
using tr.gov.galrebex.renvevik.esya.api.certificate.validation.provider.http;
using tr.gov.galrebex.renvevik.esya.api.common;

namespace tr.gov.galrebex.renvevik.esya.api.certificate.validation.crl
{
    /// <summary>
    /// Revocation check by CRL: downloads the CRL, checks that the issuer signed it and that it is
    /// not out of date at the validation time, and looks the serial number up.
    /// </summary>
    internal static class CrlChecker
    {
        /// <summary>
        /// Returns the revocation time when the certificate was revoked at or before aTime, else
        /// null. Throws ESYAException when no CRL could be had from aUrl (or, when aUrl is null,
        /// from any of the certificate's distribution points).
        /// </summary>
        internal static DateTime? check(X509Certificate aCert, X509Certificate aIssuer, string aUrl, DateTime aTime)
        {
            List<string> urls = aUrl != null ? new List<string> { aUrl } : distributionPoints(aCert);
            if (urls.Count == 0)
                throw new ESYAException("Sertifikada SİL adresi yok");
            Exception last = null;
            foreach (string url in urls)
            {
                try
                {
                    X509Crl crl = new X509CrlParser().ReadCrl(HttpProvider.get(url));
                    if (!crl.IssuerDN.Equivalent(aIssuer.SubjectDN))
                        throw new ESYAException("SİL başka bir yayıncının: " + crl.IssuerDN);
                    if (!crl.IsSignatureValid(aIssuer.GetPublicKey()))
                        throw new ESYAException("SİL imzası doğrulanamadı");
                    if (crl.NextUpdate.HasValue && crl.NextUpdate.Value < aTime)
                        throw new ESYAException("SİL güncel değil (sonraki güncelleme " + crl.NextUpdate.Value.ToString("u") + ")");
                    X509CrlEntry entry = crl.GetRevokedCertificate(aCert.SerialNumber);
                    if (entry != null && entry.RevocationDate <= aTime)
                        return entry.RevocationDate;
                    return null;
                }
                catch (Exception e)
                {
                    last = new ESYAException(url + ": " + e.Message, e);
                }
            }
            throw last;
        }

        private static List<string> distributionPoints(X509Certificate aCert)
        {
            List<string> urls = new List<string>();
            Org.BouncyCastle.Asn1.Asn1OctetString value = aCert.GetExtensionValue(X509Extensions.CrlDistributionPoints);
            if (value == null)
                return urls;
            CrlDistPoint points = CrlDistPoint.GetInstance(X509ExtensionUtilities.FromExtensionValue(value));
            foreach (DistributionPoint point in points.GetDistributionPoints())
            {
                DistributionPointName name = point.DistributionPointName;
                if (name == null || name.Type != DistributionPointName.FullName)
                    continue;
                foreach (GeneralName generalName in GeneralNames.GetInstance(name.Name).GetNames())
                {
                    if (generalName.TagNo == GeneralName.UniformResourceIdentifier)
                        urls.Add(generalName.Name.ToString());
                }
            }
            return urls;
        }
    }
}
