/*
 * Builds CAdES signatures over downloaded content and checks them. sign has the signer certificate
 * validated against the card's policy and gets an ES-T from BaseSignedData, using the signer that
 * Card.withSigner hands to its callback. addValidationData then reads the policy XML for a
 * trusted-certificate folder and a CRL address. It builds the path with certificatePath, fetches
 * one CRL per link with fetchCrl, and rebuilds the first SignerInfo with four more unsigned
 * attributes. SignDocument and SignDocumentP4 use the timestamp settings stored by InitializeCert
 * and fail until it has run, while SignStamp parses its own.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Cms;
using Org.BouncyCastle.Asn1.Esf;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.X509;
using Org.BouncyCastle.X509.Extension;
using tr.gov.galrebex.renvevik.esya.api.asn.profile;
using tr.gov.galrebex.renvevik.esya.api.asn.x509;
using tr.gov.galrebex.renvevik.esya.api.cmssignature;
using tr.gov.galrebex.renvevik.esya.api.cmssignature.attribute;
using tr.gov.galrebex.renvevik.esya.api.cmssignature.signature;
using tr.gov.galrebex.renvevik.esya.api.cmssignature.validation;
using tr.gov.galrebex.renvevik.esya.api.common;
using tr.gov.galrebex.renvevik.esya.api.crypto.alg;
using tr.gov.galrebex.renvevik.esya.api.crypto.util;
using tr.gov.galrebex.renvevik.esya.api.infra.tsclient;
using Attribute = Org.BouncyCastle.Asn1.Cms.Attribute;
using ContentInfo = Org.BouncyCastle.Asn1.Cms.ContentInfo;
using SignedData = Org.BouncyCastle.Asn1.Cms.SignedData;
using SignerInfo = Org.BouncyCastle.Asn1.Cms.SignerInfo;

namespace KamuSM
{
    /// <summary>
    /// CAdES ES-X Long signatures with the card: an ES-T (signature timestamp from the timestamp
    /// server) whose certificate passed the validation policy, with the certificates of its path
    /// and the CRLs of its certificates, by reference and by value. The timestamp server comes in
    /// "timestamp"-separated elements: address, customer id (empty or 0: none), password.
    /// </summary>
    public static class ESXLongSign
    {
        /// <summary>
        /// Set by InitializeCert and read by initialized. It is one static value shared by every
        /// caller, so a later InitializeCert replaces it for all later signatures.
        /// </summary>
        private static TSSettings sTimestampSettings;

        /// <summary>Takes the timestamp server for the later signatures and reads the card's certificate.</summary>
        public static void InitializeCert(string[] aTimestampElements)
        {
            // The settings are stored before the card is read, so they stay set even if
            // Card.certificate throws.
            sTimestampSettings = timestampSettings(aTimestampElements);
            Card.certificate();
        }

        public static byte[] SignDocument(string aDocumentUrl, string aPin)
        {
            return sign(Card.download(aDocumentUrl), aPin, initialized(), false);
        }

        /// <summary>ES-XL under the P4 signature policy (policy from the settings, see TurkishESigProfile).</summary>
        public static byte[] SignDocumentP4(string aDocumentUrl, string aPin)
        {
            return sign(Card.download(aDocumentUrl), aPin, initialized(), true);
        }

        public static byte[] SignStamp(string aTimestamp, string aDocumentUrl, string aPin)
        {
            // The string is split on the literal "timestamp": "Atimestamp42timestampB" gives
            // address "A", customer id 42 and password "B". These settings serve this call only,
            // and sTimestampSettings is left as it was.
            return sign(Card.download(aDocumentUrl), aPin, timestampSettings(aTimestamp.Split(new[] { "timestamp" }, StringSplitOptions.None)), false);
        }

        /// <summary>The validation status, then one line for each signer and counter-signer.</summary>
        public static string ValidateSignature(byte[] aSignature)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters[EParameters.P_CERT_VALIDATION_POLICY] = Card.policy();
            // Verified against the same certificate validation policy that sign uses.
            SignedDataValidationResult result = new SignedDataValidation().verify(aSignature, parameters);
            // The text starts with the overall status, then each signer's type name on its own
            // tab-indented line, and the validator's description comes last.
            StringBuilder text = new StringBuilder(result.getSDStatus().ToString());
            foreach (Signer signer in new BaseSignedData(aSignature).getSignerList())
                text.Append("\n\t" + signer.getType().name());
            return text.Append("\n").Append(result.getDescription()).ToString();
        }

        private static TSSettings initialized()
        {
            if (sTimestampSettings == null)
                throw new ESYAException("Önce InitializeCert ile zaman damgası sunucusu verilmeli");
            return sTimestampSettings;
        }

        private static TSSettings timestampSettings(string[] aElements)
        {
            // A missing or empty second element gives 0, so ["A"] yields customer 0 and password
            // "". A non-numeric one makes int.Parse throw FormatException.
            int customerId = aElements.Length > 1 && aElements[1].Length > 0 ? int.Parse(aElements[1]) : 0;
            return new TSSettings(aElements[0], customerId, aElements.Length > 2 ? aElements[2] : "", DigestAlg.SHA256);
        }

        private static byte[] sign(byte[] aContent, string aPin, TSSettings aTimestamp, bool aP4)
        {
            string policyPath = Card.policyPath();
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            // With this flag the signer certificate is checked against the card's policy before
            // the card signs.
            parameters[EParameters.P_VALIDATE_CERTIFICATE_BEFORE_SIGNING] = true;
            parameters[EParameters.P_CERT_VALIDATION_POLICY] = Card.policy();
            parameters[EParameters.P_TSS_INFO] = aTimestamp;
            List<IAttribute> attributes = new List<IAttribute> { new SigningTimeAttr(DateTime.UtcNow) };
            // P4 adds a signature policy identifier next to the signing time; otherwise the UTC
            // signing time is the only attribute passed.
            if (aP4)
                attributes.Add(new SignaturePolicyIdentifierAttr(TurkishESigProfile.P4_1));

            // Filled inside the callback, because the card's certificate is only handed over
            // there; it is read after withSigner returns.
            ECertificate signerCert = null;
            byte[] est = Card.withSigner(aPin, (cert, signer) =>
            {
                signerCert = cert;
                BaseSignedData signedData = new BaseSignedData();
                signedData.addContent(new SignableByteArray(aContent));
                signedData.addSigner(ESignatureType.TYPE_EST, cert, signer, attributes, parameters);
                return signedData.getEncoded();
            });
            // The ESYA certificate is re-read as a BouncyCastle certificate because
            // addValidationData builds the new attributes with BouncyCastle types.
            return addValidationData(est, new X509CertificateParser().ReadCertificate(signerCert.getBytes()), policyPath);
        }

        /// <summary>ES-T to ES-X Long: complete certificate and revocation references, certificate and revocation values.</summary>
        private static byte[] addValidationData(byte[] aEst, X509Certificate aSignerCert, string aPolicyPath)
        {
            XmlDocument policy = new XmlDocument();
            policy.Load(aPolicyPath);
            XmlElement trusted = policy.DocumentElement["trusted-certificates"];
            // A missing trusted-certificates element becomes an empty folder, and a missing
            // revocation/crl element an empty address. With no folder, only a self-signed signer
            // certificate yields a path; with no address, only the distribution points are tried.
            XmlElement crlSource = policy.DocumentElement["revocation"] == null ? null : policy.DocumentElement["revocation"]["crl"];

            List<X509Certificate> path = certificatePath(aSignerCert, trusted == null ? "" : trusted.GetAttribute("folder"));
            List<X509Crl> crls = new List<X509Crl>();
            // One CRL per certificate except the last, issued by the next one. For [signer,
            // intermediate, root] the loop runs for i = 0 and 1 and gives two CRLs; a
            // one-certificate path gives none.
            for (int i = 0; i + 1 < path.Count; i++)
                crls.Add(fetchCrl(path[i], path[i + 1], crlSource == null ? "" : crlSource.GetAttribute("url")));

            AlgorithmIdentifier sha256 = new AlgorithmIdentifier(new DerObjectIdentifier(DigestAlg.SHA256.getOID()));
            // Skip(1) leaves the signer's own certificate out of the references, so a
            // three-certificate path gives two. Each reference is the SHA-256 of the DER encoding
            // plus the issuer name and serial.
            OtherCertID[] certRefs = path.Skip(1).Select(c => new OtherCertID(
                new OtherHash(new OtherHashAlgAndValue(sha256, new DerOctetString(DigestUtil.digest(DigestAlg.SHA256, c.GetEncoded())))),
                new IssuerSerial(new GeneralNames(new GeneralName(c.IssuerDN)), new DerInteger(c.SerialNumber)))).ToArray();
            // Each CRL is referenced by the SHA-256 of its encoding, its issuer and its thisUpdate
            // time as UTCTime.
            CrlValidatedID[] crlIds = crls.Select(crl => new CrlValidatedID(
                new OtherHash(new OtherHashAlgAndValue(sha256, new DerOctetString(DigestUtil.digest(DigestAlg.SHA256, crl.GetEncoded())))),
                new CrlIdentifier(crl.IssuerDN, new DerUtcTime(crl.ThisUpdate)))).ToArray();
            // A single CrlOcspRef carries all the CRL ids, with no OCSP or other references.
            CrlOcspRef[] revocationRefs = { new CrlOcspRef(new CrlListID(crlIds), null, null) };

            ContentInfo contentInfo = ContentInfo.GetInstance(Asn1Object.FromByteArray(aEst));
            SignedData signedData = SignedData.GetInstance(contentInfo.Content);
            // Only the first SignerInfo is rebuilt; the ES-T made in sign has the one signer added
            // there.
            SignerInfo signerInfo = SignerInfo.GetInstance(signedData.SignerInfos[0]);
            Asn1EncodableVector unsigned = new Asn1EncodableVector();
            // The existing unsigned attributes, among them the ES-T's signature timestamp, are
            // copied first so the new ones follow them.
            foreach (Asn1Encodable attribute in signerInfo.UnauthenticatedAttributes)
                unsigned.Add(attribute);
            unsigned.Add(new Attribute(PkcsObjectIdentifiers.IdAAEtsCertificateRefs, new DerSet(new DerSequence(certRefs))));
            unsigned.Add(new Attribute(PkcsObjectIdentifiers.IdAAEtsRevocationRefs, new DerSet(new DerSequence(revocationRefs))));
            // Unlike the references, the certificate values hold the whole path, the signer's
            // certificate included.
            unsigned.Add(new Attribute(PkcsObjectIdentifiers.IdAAEtsCertValues,
                new DerSet(new DerSequence(path.Select(c => (Asn1Encodable)c.CertificateStructure).ToArray()))));
            unsigned.Add(new Attribute(PkcsObjectIdentifiers.IdAAEtsRevocationValues,
                new DerSet(new RevocationValues(crls.Select(c => c.CertificateList).ToArray(), null, null))));
            // The signed attributes and signature value are reused unchanged, so the signature
            // still verifies; only the unsigned attributes, which it does not cover, change.
            SignerInfo xlong = new SignerInfo(signerInfo.SignerID, signerInfo.DigestAlgorithm, signerInfo.AuthenticatedAttributes,
                signerInfo.DigestEncryptionAlgorithm, signerInfo.EncryptedDigest, new DLSet(unsigned));

            SignedData result = new SignedData(signedData.DigestAlgorithms, signedData.EncapContentInfo, signedData.Certificates,
                signedData.CRLs, new DLSet(xlong));
            // DL encoding with DLSet keeps the sets in the order built here instead of sorting
            // them as DER would.
            return new ContentInfo(CmsObjectIdentifiers.SignedData, result).GetEncoded(Asn1Encodable.DL);
        }

        /// <summary>The certificate, then each issuer from the trusted folder up to a self-signed one.</summary>
        private static List<X509Certificate> certificatePath(X509Certificate aCert, string aTrustedFolder)
        {
            List<X509Certificate> trusted = new List<X509Certificate>();
            if (aTrustedFolder.Length > 0)
            {
                foreach (string file in Directory.GetFiles(aTrustedFolder))
                {
                    try
                    {
                        // ReadCertificates takes every certificate in a file, so one file can add
                        // several.
                        trusted.AddRange(new X509CertificateParser().ReadCertificates(File.ReadAllBytes(file)));
                    }
                    catch (Exception)
                    {
                        // not a certificate file
                    }
                }
            }
            List<X509Certificate> path = new List<X509Certificate> { aCert };
            X509Certificate current = aCert;
            // The walk stops at a self-signed certificate (issuer equals subject) or at 16
            // entries, so a cycle of names cannot loop forever. At the cap, the last entry need
            // not be self-signed.
            while (!current.IssuerDN.Equivalent(current.SubjectDN) && path.Count < 16)
            {
                // The issuer is matched by subject name alone, and the first match in loading
                // order is taken.
                X509Certificate issuer = trusted.FirstOrDefault(c => c.SubjectDN.Equivalent(current.IssuerDN));
                if (issuer == null)
                    throw new ESYAException("Sertifika zinciri kurulamadı: " + current.IssuerDN);
                path.Add(issuer);
                current = issuer;
            }
            return path;
        }

        /// <summary>The CRL of the issuer from the policy's address or the certificate's distribution point.</summary>
        private static X509Crl fetchCrl(X509Certificate aCert, X509Certificate aIssuer, string aUrl)
        {
            List<string> urls = new List<string>();
            // The policy's address, if any, is tried before the certificate's own distribution
            // points.
            if (aUrl.Length > 0)
                urls.Add(aUrl);
            Asn1OctetString cdp = aCert.GetExtensionValue(X509Extensions.CrlDistributionPoints);
            if (cdp != null)
            {
                foreach (DistributionPoint point in CrlDistPoint.GetInstance(X509ExtensionUtilities.FromExtensionValue(cdp)).GetDistributionPoints())
                {
                    // Only full-name distribution points are used, and within them only URI names.
                    if (point.DistributionPointName != null && point.DistributionPointName.Type == DistributionPointName.FullName)
                        urls.AddRange(GeneralNames.GetInstance(point.DistributionPointName.Name).GetNames()
                            .Where(n => n.TagNo == GeneralName.UniformResourceIdentifier).Select(n => n.Name.ToString()));
                }
            }
            foreach (string url in urls)
            {
                // Nothing here catches an exception from the download or the parse, so such a
                // failure ends the search.
                X509Crl crl = new X509CrlParser().ReadCrl(Card.download(url));
                // A CRL is taken only if its issuer name matches the issuer certificate and its
                // signature verifies with that issuer's key; otherwise the next address is tried.
                if (crl.IssuerDN.Equivalent(aIssuer.SubjectDN) && crl.IsSignatureValid(aIssuer.GetPublicKey()))
                    return crl;
            }
            // Reached when no address gave a matching CRL, including when there were no addresses
            // at all.
            throw new ESYAException("SİL alınamadı: " + aCert.SubjectDN);
        }
    }
}
