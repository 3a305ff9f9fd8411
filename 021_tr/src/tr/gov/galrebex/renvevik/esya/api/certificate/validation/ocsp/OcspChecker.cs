/*
 * Asks OCSP responders whether one certificate, identified by its issuer and serial number, was
 * revoked by a given time. One encoded request is built and posted to each responder address in
 * turn. The first response that verifies and covers the certificate decides the answer. A failure
 * at one address is wrapped with its URL, and the next address is tried. signedByIssuer decides
 * whether a response can be accepted, either signed by the issuer directly or by a responder the
 * issuer delegated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Ocsp;
using Org.BouncyCastle.X509;
using Org.BouncyCastle.X509.Extension;
using tr.gov.galrebex.renvevik.esya.api.certificate.validation.provider.http;
using tr.gov.galrebex.renvevik.esya.api.common;

namespace tr.gov.galrebex.renvevik.esya.api.certificate.validation.ocsp
{
    /// <summary>
    /// Revocation check by OCSP: posts a request for the certificate, and accepts an answer signed
    /// by the issuer or by a responder certificate the issuer gave the OCSP-signing purpose.
    /// </summary>
    internal static class OcspChecker
    {
        /// <summary>
        /// Returns the revocation time when the certificate was revoked at or before aTime, else
        /// null. Throws ESYAException when no responder (aUrl, or the certificate's OCSP addresses
        /// when aUrl is null) gave a good or revoked answer.
        /// </summary>
        internal static DateTime? check(X509Certificate aCert, X509Certificate aIssuer, string aUrl, DateTime aTime)
        {
            // With no fixed URL, the certificate's authority information access addresses are
            // used, in the order they appear.
            List<string> urls = aUrl != null ? new List<string> { aUrl } : responders(aCert);
            if (urls.Count == 0)
                throw new ESYAException("Sertifikada OCSP adresi yok");
            // The ID holds SHA-1 hashes of the issuer's name and key, plus the serial number.
            // Responses are later matched against the same values.
            CertificateID id = new CertificateID(CertificateID.DigestSha1, aIssuer, aCert.SerialNumber);
            OcspReqGenerator generator = new OcspReqGenerator();
            generator.AddRequest(id);
            // The request is encoded once and posted unchanged to every address.
            byte[] request = generator.Generate().GetEncoded();

            Exception last = null;
            foreach (string url in urls)
            {
                try
                {
                    OcspResp response = new OcspResp(HttpProvider.post(url, request, "application/ocsp-request"));
                    if (response.Status != OcspRespStatus.Successful)
                        throw new ESYAException("OCSP cevap durumu " + response.Status);
                    // A response of another type fails this cast; the catch below turns that into
                    // a failure for this address.
                    BasicOcspResp basic = (BasicOcspResp)response.GetResponseObject();
                    if (!signedByIssuer(basic, aIssuer))
                        throw new ESYAException("OCSP cevabının imzası doğrulanamadı");
                    // A response may hold answers for other certificates, so only the entry
                    // matching both serial and issuer counts.
                    foreach (SingleResp single in basic.Responses)
                    {
                        CertificateID answered = single.GetCertID();
                        if (!answered.SerialNumber.Equals(aCert.SerialNumber) || !answered.MatchesIssuer(aIssuer))
                            continue;
                        object status = single.GetCertStatus();
                        if (status == Org.BouncyCastle.Ocsp.CertificateStatus.Good)
                            return null;
                        RevokedStatus revoked = status as RevokedStatus;
                        // Any status other than good or revoked counts as no answer from this
                        // responder.
                        if (revoked == null)
                            throw new ESYAException("OCSP sunucusu sertifikanın durumunu bilmiyor");
                        // A revocation dated after aTime is reported as not revoked. For example,
                        // if the certificate was revoked in March and validated at a January time,
                        // the result is null.
                        return revoked.RevocationTime <= aTime ? revoked.RevocationTime : (DateTime?)null;
                    }
                    throw new ESYAException("OCSP cevabında sertifika yok");
                }
                catch (Exception e)
                {
                    last = new ESYAException(url + ": " + e.Message, e);
                }
            }
            // Only the last address's error is thrown. Since the URL list is never empty here,
            // last is always set at this point.
            throw last;
        }

        /// <summary>
        /// A response is accepted if the issuer's own key verifies it. Otherwise it needs an
        /// enclosed responder certificate that meets all four conditions below.
        /// </summary>
        private static bool signedByIssuer(BasicOcspResp aResponse, X509Certificate aIssuer)
        {
            if (aResponse.Verify(aIssuer.GetPublicKey()))
                return true;
            foreach (X509Certificate responder in aResponse.GetCerts())
            {
                // GetExtendedKeyUsage gives null when the certificate has no extended key usage
                // extension, so such responders are skipped.
                IList<Org.BouncyCastle.Asn1.DerObjectIdentifier> purposes = responder.GetExtendedKeyUsage();
                if (purposes != null && purposes.Any(p => p.Id == KeyPurposeID.id_kp_OCSPSigning.Id)
                    && responder.IssuerDN.Equivalent(aIssuer.SubjectDN)
                    && responder.IsSignatureValid(aIssuer.GetPublicKey())
                    && aResponse.Verify(responder.GetPublicKey()))
                    return true;
            }
            return false;
        }

        private static List<string> responders(X509Certificate aCert)
        {
            List<string> urls = new List<string>();
            Org.BouncyCastle.Asn1.Asn1OctetString value = aCert.GetExtensionValue(X509Extensions.AuthorityInfoAccess);
            if (value == null)
                return urls;
            AuthorityInformationAccess access = AuthorityInformationAccess.GetInstance(X509ExtensionUtilities.FromExtensionValue(value));
            foreach (AccessDescription description in access.GetAccessDescriptions())
            {
                // Only OCSP access entries given as a URI are used; CA-issuer entries and other
                // name forms are skipped.
                if (description.AccessMethod.Equals(AccessDescription.IdADOcsp)
                    && description.AccessLocation.TagNo == GeneralName.UniformResourceIdentifier)
                    urls.Add(description.AccessLocation.Name.ToString());
            }
            return urls;
        }
    }
}
