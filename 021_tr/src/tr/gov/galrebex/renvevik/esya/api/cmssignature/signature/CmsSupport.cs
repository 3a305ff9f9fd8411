/*
 * Builds and inspects CMS SignerInfo structures. createSignerInfo checks the license, optionally
 * validates the certificate, gets the content digest through its callback, assembles and signs the
 * signed attributes, and wraps the result. addSignatureTimestamp later appends a timestamp token
 * as an unsigned attribute, rebuilding the SignerInfo through addTo and withUnsignedAttributes.
 * getAttributes, has and detectType read attributes back to classify a signer's CAdES form, and
 * matches ties a SignerIdentifier to a certificate.
 */
using System;
using System.Collections.Generic;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Cms;
using Org.BouncyCastle.Asn1.Ess;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Tsp;
using Org.BouncyCastle.X509;
using tr.gov.galrebex.renvevik.esya.api.asn.x509;
using tr.gov.galrebex.renvevik.esya.api.certificate.validation;
using tr.gov.galrebex.renvevik.esya.api.certificate.validation.check.certificate;
using tr.gov.galrebex.renvevik.esya.api.certificate.validation.policy;
using tr.gov.galrebex.renvevik.esya.api.cmssignature.attribute;
using tr.gov.galrebex.renvevik.esya.api.cmssignature.validation;
using tr.gov.galrebex.renvevik.esya.api.common;
using tr.gov.galrebex.renvevik.esya.api.common.crypto;
using tr.gov.galrebex.renvevik.esya.api.common.util;
using tr.gov.galrebex.renvevik.esya.api.crypto.alg;
using tr.gov.galrebex.renvevik.esya.api.crypto.util;
using tr.gov.galrebex.renvevik.esya.api.infra.tsclient;
using Attribute = Org.BouncyCastle.Asn1.Cms.Attribute;
using SignerInfo = Org.BouncyCastle.Asn1.Cms.SignerInfo;
using IssuerAndSerialNumber = Org.BouncyCastle.Asn1.Cms.IssuerAndSerialNumber;
using X509Certificate = Org.BouncyCastle.X509.X509Certificate;

namespace tr.gov.galrebex.renvevik.esya.api.cmssignature.signature
{
    /// <summary>
    /// Making and reading SignerInfos (BouncyCastle ASN.1): the signed attributes are built here,
    /// their DER goes once to the caller's BaseSigner, and whatever it returns (null counts as an
    /// empty value) becomes the signature.
    /// </summary>
    internal static class CmsSupport
    {
        /// <summary>ETSI archive-time-stamp-v3 (0.4.0.1733.2.4).</summary>
        private static readonly DerObjectIdentifier ArchiveTimeStampV3 = new DerObjectIdentifier("0.4.0.1733.2.4");
        /// <summary>
        /// detectType checks this identifier together with the v3 one, and either of them makes a
        /// signer ESAv2.
        /// </summary>
        private static readonly DerObjectIdentifier ArchiveTimeStampV2 = new DerObjectIdentifier("1.2.840.113549.1.9.16.2.48");

        internal static X509Certificate toBC(ECertificate aCert)
        {
            // Parses the certificate's bytes into a BouncyCastle object so that the issuer, the
            // serial and the DER encoding can be read from it.
            return new X509CertificateParser().ReadCertificate(aCert.getBytes());
        }

        /// <summary>
        /// Builds a signer info. aContentType is null for a counter-signature (which carries no
        /// content-type attribute); aDigestOf gives the digest of what is signed.
        /// </summary>
        internal static SignerInfo createSignerInfo(ESignatureType aType, ECertificate aCert, BaseSigner aSigner,
            List<IAttribute> aOptionalAttributes, Dictionary<string, object> aParams,
            DerObjectIdentifier aContentType, Func<DigestAlg, byte[]> aDigestOf)
        {
            LicenseUtil.checkLicense();
            // No timestamp is added here, even for EST, and no policy attribute is added for EPES.
            // That attribute has to arrive in aOptionalAttributes, for example as a
            // SignaturePolicyIdentifierAttr.
            if (aType != ESignatureType.TYPE_BES && aType != ESignatureType.TYPE_EPES && aType != ESignatureType.TYPE_EST)
                throw new ESYAException(aType.name() + " türünde imza oluşturulamıyor (BES, EPES ve EST desteklenir).");
            // Validation runs only when a certificate is given and the parameter holds the bool
            // true.
            if (aCert != null && getBool(aParams, EParameters.P_VALIDATE_CERTIFICATE_BEFORE_SIGNING))
                validateBeforeSigning(aCert, aParams);

            SignatureAlg signatureAlg = SignatureAlg.fromName(aSigner.getSignatureAlgorithmStr());
            // The content digest follows the signature algorithm's digest, and SHA256 is used when
            // that algorithm reports none.
            DigestAlg digestAlg = signatureAlg.getDigestAlg() ?? DigestAlg.SHA256;
            // This callback is the only place the content is read. From BaseSignedData.addSigner
            // it calls the ISignable's getMessageDigest, so a SignableFile is streamed at this
            // point.
            byte[] digest = aDigestOf(digestAlg);
            if (digest == null)
                throw new ESYAException("İçeriğin " + digestAlg.getName() + " özeti alınamadı.");

            Asn1EncodableVector attributes = new Asn1EncodableVector();
            if (aContentType != null)
                attributes.Add(new Attribute(CmsAttributes.ContentType, new DerSet(aContentType)));
            attributes.Add(new Attribute(CmsAttributes.MessageDigest, new DerSet(new DerOctetString(digest))));
            X509Certificate cert = aCert == null ? null : toBC(aCert);
            if (cert != null)
            {
                // The certificate hash is SHA-256 whatever digestAlg is, and the EssCertIDv2 is
                // built without an explicit hash algorithm.
                byte[] certHash = DigestUtil.digest(DigestAlg.SHA256, cert.GetEncoded());
                // The issuer is given as a directory-name GeneralName, paired with the
                // certificate's serial number.
                IssuerSerial issuerSerial = new IssuerSerial(new GeneralNames(new GeneralName(cert.IssuerDN)), new DerInteger(cert.SerialNumber));
                SigningCertificateV2 signingCertificate = new SigningCertificateV2(new EssCertIDv2(certHash, issuerSerial));
                attributes.Add(new Attribute(PkcsObjectIdentifiers.IdAASigningCertificateV2, new DerSet(signingCertificate)));
            }
            if (aOptionalAttributes != null)
            {
                // Each IAttribute becomes one attribute whose set holds its single value. getValue
                // may throw, as SignaturePolicyIdentifierAttr does when the policy settings are
                // missing.
                foreach (IAttribute attribute in aOptionalAttributes)
                    attributes.Add(new Attribute(attribute.getOID(), new DerSet(attribute.getValue())));
            }
            // DerSet sorts its elements by encoding, so the signed bytes do not depend on the
            // order of adding. The same set object goes into the SignerInfo, so the stored
            // attributes are exactly what was signed.
            DerSet signedAttributes = new DerSet(attributes);

            // The signer receives the DER of the SET itself, with the SET OF tag, rather than the
            // implicitly tagged field that appears in the SignerInfo.
            byte[] signatureValue = aSigner.sign(signedAttributes.GetEncoded(Asn1Encodable.Der)) ?? new byte[0];

            // RSA algorithm identifiers carry an explicit NULL parameter, and all other algorithms
            // are written with no parameters.
            AlgorithmIdentifier signatureAlgId = signatureAlg.getAsymmetricAlg() == AsymmetricAlg.RSA
                ? new AlgorithmIdentifier(new DerObjectIdentifier(signatureAlg.getOID()), DerNull.Instance)
                : new AlgorithmIdentifier(new DerObjectIdentifier(signatureAlg.getOID()));
            // Without a certificate, the octet-string constructor yields the tagged
            // subject-key-identifier choice with an empty identifier.
            SignerIdentifier sid = cert != null
                ? new SignerIdentifier(new IssuerAndSerialNumber(cert.IssuerDN, cert.SerialNumber))
                : new SignerIdentifier(new DerOctetString(new byte[0]));
            // The unsigned attributes start out null, and addSignatureTimestamp fills them in
            // later.
            return new SignerInfo(sid, digestAlgId(digestAlg), signedAttributes, signatureAlgId, new DerOctetString(signatureValue), (Asn1Set)null);
        }

        internal static AlgorithmIdentifier digestAlgId(DigestAlg aDigestAlg)
        {
            return new AlgorithmIdentifier(new DerObjectIdentifier(aDigestAlg.getOID()));
        }

        private static bool getBool(Dictionary<string, object> aParams, string aKey)
        {
            object value;
            // Only an actual bool true counts. A null map, a missing key, or a value such as the
            // string "true" gives false.
            return aParams != null && aParams.TryGetValue(aKey, out value) && value is bool && (bool)value;
        }

        private static void validateBeforeSigning(ECertificate aCert, Dictionary<string, object> aParams)
        {
            object policy;
            if (aParams == null || !aParams.TryGetValue(EParameters.P_CERT_VALIDATION_POLICY, out policy) || !(policy is ValidationPolicy))
                throw new ESYAException("Sertifika doğrulaması için " + EParameters.P_CERT_VALIDATION_POLICY + " olarak bir ValidationPolicy verilmeli.");
            // Any status other than VALID aborts signing before the content is digested or the
            // signer is asked to sign.
            ValidationSystem system = CertificateValidation.createValidationSystem((ValidationPolicy)policy);
            CertificateStatusInfo status = CertificateValidation.validateCertificate(system, aCert);
            if (status.getCertificateStatus() != CertificateStatus.VALID)
                throw new CertificateValidationException(status);
        }

        /// <summary>
        /// Asks the timestamp server of aParams (P_TSS_INFO) for a token over the signature value
        /// and returns the signer info with it as a signature-time-stamp attribute (ES-T).
        /// </summary>
        internal static SignerInfo addSignatureTimestamp(SignerInfo aSignerInfo, Dictionary<string, object> aParams)
        {
            object value = null;
            // A value under P_TSS_INFO that is not a TSSettings is treated the same as a missing
            // one.
            TSSettings settings = aParams != null && aParams.TryGetValue(EParameters.P_TSS_INFO, out value) ? value as TSSettings : null;
            if (settings == null)
                throw new ESYAException("ES-T için " + EParameters.P_TSS_INFO + " olarak zaman damgası ayarları verilmeli.");
            DigestAlg digestAlg = settings.getDigestAlg() ?? DigestAlg.SHA256;
            // The imprint is a digest of the signature value octets only. It uses the timestamp
            // settings' algorithm, or SHA256 when they give none.
            byte[] imprint = DigestUtil.digest(digestAlg, aSignerInfo.EncryptedDigest.GetOctets());
            TimeStampToken token = TSClient.request(imprint, settings).TimeStampToken;
            Attribute attribute = new Attribute(PkcsObjectIdentifiers.IdAASignatureTimeStampToken,
                new DerSet(token.ToCmsSignedData().ContentInfo));
            // The signed part is reused unchanged, so the existing signature value stays valid.
            // Existing unsigned attributes are kept, and the token goes after them.
            return withUnsignedAttributes(aSignerInfo, addTo(aSignerInfo.UnauthenticatedAttributes, attribute));
        }

        internal static Asn1Set addTo(Asn1Set aSet, Attribute aAttribute)
        {
            Asn1EncodableVector vector = new Asn1EncodableVector();
            if (aSet != null)
            {
                foreach (Asn1Encodable element in aSet)
                    vector.Add(element);
            }
            vector.Add(aAttribute);
            // DLSet keeps insertion order, unlike DerSet, so a new attribute stays last.
            return new DLSet(vector);
        }

        internal static SignerInfo withUnsignedAttributes(SignerInfo aSignerInfo, Asn1Set aUnsigned)
        {
            return new SignerInfo(aSignerInfo.SignerID, aSignerInfo.DigestAlgorithm, aSignerInfo.AuthenticatedAttributes,
                aSignerInfo.DigestEncryptionAlgorithm, aSignerInfo.EncryptedDigest, aUnsigned);
        }

        internal static List<Attribute> getAttributes(Asn1Set aSet, DerObjectIdentifier aOid)
        {
            List<Attribute> result = new List<Attribute>();
            if (aSet == null)
                return result;
            foreach (Asn1Encodable element in aSet)
            {
                Attribute attribute = Attribute.GetInstance(element);
                // A null OID returns every attribute in the set.
                if (aOid == null || attribute.AttrType.Equals(aOid))
                    result.Add(attribute);
            }
            return result;
        }

        internal static bool has(Asn1Set aSet, DerObjectIdentifier aOid)
        {
            return getAttributes(aSet, aOid).Count > 0;
        }

        /// <summary>The CAdES form a signer info has, from the attributes it carries.</summary>
        internal static ESignatureType detectType(SignerInfo aSignerInfo)
        {
            Asn1Set unsigned = aSignerInfo.UnauthenticatedAttributes;
            // Checks run from the most complete form down. A signer with an archive timestamp is
            // therefore reported as an archive type even if it also carries X-Long or T
            // attributes.
            if (has(unsigned, ArchiveTimeStampV3) || has(unsigned, ArchiveTimeStampV2))
                return ESignatureType.TYPE_ESAv2;
            if (has(unsigned, PkcsObjectIdentifiers.IdAAEtsArchiveTimestamp))
                return ESignatureType.TYPE_ESA;
            bool type1 = has(unsigned, PkcsObjectIdentifiers.IdAAEtsEscTimeStamp);
            bool type2 = has(unsigned, PkcsObjectIdentifiers.IdAAEtsCertCrlTimestamp);
            // X-Long needs both certificate values and revocation values. Type1 takes precedence
            // over Type2 when both timestamps are present.
            if (has(unsigned, PkcsObjectIdentifiers.IdAAEtsCertValues) && has(unsigned, PkcsObjectIdentifiers.IdAAEtsRevocationValues))
                return type1 ? ESignatureType.TYPE_ESXLong_Type1 : type2 ? ESignatureType.TYPE_ESXLong_Type2 : ESignatureType.TYPE_ESXLong;
            // The same pattern applies to references, where both refs alone give ES-C. A type1 or
            // type2 timestamp without both refs falls through to the EST check.
            if (has(unsigned, PkcsObjectIdentifiers.IdAAEtsCertificateRefs) && has(unsigned, PkcsObjectIdentifiers.IdAAEtsRevocationRefs))
                return type1 ? ESignatureType.TYPE_ESX_Type1 : type2 ? ESignatureType.TYPE_ESX_Type2 : ESignatureType.TYPE_ESC;
            if (has(unsigned, PkcsObjectIdentifiers.IdAASignatureTimeStampToken))
                return ESignatureType.TYPE_EST;
            // An EST signer that also has a policy attribute is reported as EST, because the
            // policy is checked only after the unsigned forms.
            if (has(aSignerInfo.AuthenticatedAttributes, PkcsObjectIdentifiers.IdAAEtsSigPolicyID))
                return ESignatureType.TYPE_EPES;
            return ESignatureType.TYPE_BES;
        }

        internal static bool matches(SignerIdentifier aSid, X509Certificate aCert)
        {
            // The tagged choice is a subject key identifier. The extension value is an OCTET
            // STRING wrapping the identifier's OCTET STRING, so it is unwrapped once before the
            // bytes are compared.
            if (aSid.IsTagged)
            {
                byte[] ski = Asn1OctetString.GetInstance(aSid.ID).GetOctets();
                Asn1OctetString ext = aCert.GetExtensionValue(X509Extensions.SubjectKeyIdentifier);
                return ext != null && Org.BouncyCastle.Utilities.Arrays.AreEqual(ski, Asn1OctetString.GetInstance(ext.GetOctets()).GetOctets());
            }
            IssuerAndSerialNumber iasn = IssuerAndSerialNumber.GetInstance(aSid.ID);
            // Issuer names are compared with X509Name.Equivalent rather than by their encoded
            // bytes, and serial numbers are compared as BigIntegers.
            return iasn.Name.Equivalent(aCert.IssuerDN) && iasn.SerialNumber.Value.Equals(aCert.SerialNumber);
        }
    }
}
