/*
 * Validation walks the signer tree depth first. verify parses the signature, takes the content and
 * the certificate policy from aParams, and calls check for each top-level signer. check gathers
 * every problem of one signer into a list and writes one Turkish status line into a shared
 * StringBuilder. It then recurses into the counter-signers, indenting their lines two spaces
 * deeper. Each level passes down a function that gives the expected message digest for a digest
 * algorithm, so a top-level signer is compared with the content and a counter-signer with its
 * parent's signature value.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Cms;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Tsp;
using Org.BouncyCastle.Utilities;
using tr.gov.galrebex.renvevik.esya.api.asn.x509;
using tr.gov.galrebex.renvevik.esya.api.certificate.validation;
using tr.gov.galrebex.renvevik.esya.api.certificate.validation.check.certificate;
using tr.gov.galrebex.renvevik.esya.api.certificate.validation.policy;
using tr.gov.galrebex.renvevik.esya.api.cmssignature.attribute;
using tr.gov.galrebex.renvevik.esya.api.cmssignature.signature;
using tr.gov.galrebex.renvevik.esya.api.common.util;
using tr.gov.galrebex.renvevik.esya.api.crypto.alg;
using tr.gov.galrebex.renvevik.esya.api.crypto.util;
using Attribute = Org.BouncyCastle.Asn1.Cms.Attribute;
using SignerInfo = Org.BouncyCastle.Asn1.Cms.SignerInfo;
using ContentInfo = Org.BouncyCastle.Asn1.Cms.ContentInfo;
using X509Certificate = Org.BouncyCastle.X509.X509Certificate;

namespace tr.gov.galrebex.renvevik.esya.api.cmssignature.validation
{
    /// <summary>
    /// Checks every signer and counter-signer of a CMS signature: message digest against the
    /// content (encapsulated, or P_EXTERNAL_CONTENT for a detached one), the signature with the
    /// signer certificate, signature timestamps (ES-T), and, when P_CERT_VALIDATION_POLICY gives a
    /// policy, the signer certificate against it.
    /// </summary>
    public class SignedDataValidation
    {
        public SignedDataValidationResult verify(byte[] aSignature, Dictionary<string, object> aParams)
        {
            LicenseUtil.checkLicense();
            BaseSignedData signedData = new BaseSignedData(aSignature);
            object value = null;
            // A P_EXTERNAL_CONTENT entry that is not an ISignable is ignored, and the encapsulated
            // content is used instead.
            ISignable content = aParams != null && aParams.TryGetValue(EParameters.P_EXTERNAL_CONTENT, out value) && value is ISignable
                ? (ISignable)value : signedData.getSignable();
            // A missing entry, or a value that is not a ValidationPolicy, gives a null policy,
            // which turns off certificate validation in check.
            ValidationPolicy policy = aParams != null && aParams.TryGetValue(EParameters.P_CERT_VALIDATION_POLICY, out value) ? value as ValidationPolicy : null;

            StringBuilder description = new StringBuilder();
            bool allValid = true;
            List<Signer> signers = signedData.getSignerList();
            // A structure with no signers is reported as NOT_ALL_VALID rather than counted as
            // valid.
            if (signers.Count == 0)
            {
                allValid = false;
                description.AppendLine("İmzacı yok.");
            }
            for (int i = 0; i < signers.Count; i++)
            {
                Signer signer = signers[i];
                // The &= keeps checking every signer after one fails, so the description covers
                // all of them. With no content the lambda yields null, and checkSignature reports
                // that case instead of comparing digests.
                allValid &= check(signer, "İmzacı " + (i + 1), "", alg => content == null ? null : content.getMessageDigest(alg),
                    signedData.getContentType(), policy, description);
            }
            // TrimEnd removes the line break that the last AppendLine left behind.
            return new SignedDataValidationResult(allValid ? SignedData_Status.ALL_VALID : SignedData_Status.NOT_ALL_VALID,
                description.ToString().TrimEnd());
        }

        internal static bool check(Signer aSigner, string aName, string aIndent, Func<DigestAlg, byte[]> aDigestOf,
            DerObjectIdentifier aContentType, ValidationPolicy aPolicy, StringBuilder aDescription)
        {
            SignerInfo signerInfo = aSigner.getBCSignerInfo();
            List<string> problems = new List<string>();
            ECertificate cert = aSigner.getSignerCertificate();
            // For example, "İmzacı 1" becomes "İmzacı 1 (CN)", with the certificate's common name
            // in the brackets.
            if (cert != null)
                aName += " (" + cert.getSubject().getCommonNameAttribute() + ")";
            // Any exception from these checks becomes one problem, so one bad signer does not stop
            // the rest of the tree. An example is ArgumentException from DigestAlg.fromOID for an
            // unknown algorithm.
            try
            {
                checkSignature(signerInfo, cert, aDigestOf, aContentType, problems);
                checkTimestamps(signerInfo, problems);
                if (cert != null && aPolicy != null)
                {
                    ValidationSystem system = CertificateValidation.createValidationSystem(aPolicy);
                    DateTime? time = aSigner.getTime();
                    // Without a signing-time attribute, the validation system keeps its own
                    // default time.
                    if (time.HasValue)
                        system.setBaseValidationTime(time.Value);
                    CertificateStatusInfo status = CertificateValidation.validateCertificate(system, cert);
                    // Any status other than VALID counts as a problem and is recorded with its
                    // detailed message.
                    if (status.getCertificateStatus() != CertificateStatus.VALID)
                        problems.Add(status.getDetailedMessage());
                }
            }
            catch (Exception e)
            {
                problems.Add(e.Message);
            }
            // Example output: "  Karşı imzacı 1: geçersiz: içerik özeti tutmuyor; imza değeri
            // doğrulanamadı". The indent shows the depth in the tree, and the problems are joined
            // with "; ".
            aDescription.AppendLine(aIndent + aName + ": " + (problems.Count == 0 ? "geçerli" : "geçersiz: " + string.Join("; ", problems)));

            bool valid = problems.Count == 0;
            byte[] signatureValue = signerInfo.EncryptedDigest.GetOctets();
            // Counter-signers are checked even when this signer failed. Their expected digest
            // comes from this signer's signature value, and they get a null content type, so the
            // content-type attribute is not compared for them.
            List<Signer> counterSigners = aSigner.getCounterSigners();
            for (int i = 0; i < counterSigners.Count; i++)
            {
                valid &= check(counterSigners[i], "Karşı imzacı " + (i + 1), aIndent + "  ",
                    alg => DigestUtil.digest(alg, signatureValue), null, aPolicy, aDescription);
            }
            return valid;
        }

        private static void checkSignature(SignerInfo aSignerInfo, ECertificate aCert, Func<DigestAlg, byte[]> aDigestOf,
            DerObjectIdentifier aContentType, List<string> aProblems)
        {
            // With no certificate there is no key, so the remaining checks are skipped and only
            // this problem is reported.
            if (aCert == null)
            {
                aProblems.Add("imzacı sertifikası imzada bulunamadı");
                return;
            }
            Asn1Set signedAttributes = aSignerInfo.AuthenticatedAttributes;
            // The verification below signs over the signed attributes, so without them nothing
            // else can be checked.
            if (signedAttributes == null)
            {
                aProblems.Add("imzalı özellikler yok");
                return;
            }
            // The signer's digest algorithm drives both the expected-content digest and the
            // verifier's mechanism name below.
            DigestAlg digestAlg = DigestAlg.fromOID(aSignerInfo.DigestAlgorithm.Algorithm.Id);
            byte[] expected = aDigestOf(digestAlg);
            List<Attribute> digests = CmsSupport.getAttributes(signedAttributes, CmsAttributes.MessageDigest);
            // Exactly one message-digest attribute is required; zero attributes, or several, count
            // as a mismatch.
            if (expected == null)
                aProblems.Add("imzalanan içerik yok, özet karşılaştırılamadı");
            else if (digests.Count != 1 || !Arrays.AreEqual(expected, Asn1OctetString.GetInstance(digests[0].AttrValues[0]).GetOctets()))
                aProblems.Add("içerik özeti tutmuyor");
            if (aContentType != null)
            {
                List<Attribute> types = CmsSupport.getAttributes(signedAttributes, CmsAttributes.ContentType);
                // As with the message digest, there must be exactly one content-type attribute,
                // and it must equal the structure's content type.
                if (types.Count != 1 || !aContentType.Equals(types[0].AttrValues[0]))
                    aProblems.Add("içerik türü özelliği tutmuyor");
            }

            X509Certificate cert = new Org.BouncyCastle.X509.X509CertificateParser().ReadCertificate(aCert.getBytes());
            AsymmetricKeyParameter key = cert.GetPublicKey();
            // For example, SHA-256 with an EC key gives "SHA256WITHECDSA". Any key that is not an
            // EC key gets the RSA name.
            string mechanism = digestAlg.getName().Replace("-", "") + (key is ECPublicKeyParameters ? "WITHECDSA" : "WITHRSA");
            ISigner verifier = SignerUtilities.GetSigner(mechanism);
            verifier.Init(false, key);
            // The signature covers the signed attributes DER-encoded as a SET, which is what this
            // encoding yields.
            byte[] tbs = signedAttributes.GetEncoded(Asn1Encodable.Der);
            verifier.BlockUpdate(tbs, 0, tbs.Length);
            // EncryptedDigest holds the signature value itself.
            if (!verifier.VerifySignature(aSignerInfo.EncryptedDigest.GetOctets()))
                aProblems.Add("imza değeri doğrulanamadı");
        }

        /// <summary>Each signature timestamp must be a valid token over the signature value.</summary>
        private static void checkTimestamps(SignerInfo aSignerInfo, List<string> aProblems)
        {
            // Signature timestamps are unsigned attributes, so adding them does not change the
            // signed bytes checked above.
            foreach (Attribute attribute in CmsSupport.getAttributes(aSignerInfo.UnauthenticatedAttributes, PkcsObjectIdentifiers.IdAASignatureTimeStampToken))
            {
                foreach (Asn1Encodable value in attribute.AttrValues)
                {
                    // A malformed value throws here. The exception leaves this method and is
                    // reported by check's catch.
                    TimeStampToken token = new TimeStampToken(ContentInfo.GetInstance(value));
                    X509Certificate tsaCert = null;
                    // The TSA certificate must be carried inside the token. If several
                    // certificates match the signer ID, the last one is used.
                    foreach (X509Certificate candidate in token.GetCertificates().EnumerateMatches(null))
                    {
                        if (token.SignerID.Match(candidate))
                            tsaCert = candidate;
                    }
                    if (tsaCert == null)
                    {
                        aProblems.Add("zaman damgası sertifikası bulunamadı");
                        continue;
                    }
                    try
                    {
                        // Validate throws when the token's signature or its certificate does not
                        // check out. That case is recorded and the loop moves on to the next
                        // token.
                        token.Validate(tsaCert);
                    }
                    catch (Exception e)
                    {
                        aProblems.Add("zaman damgası doğrulanamadı: " + e.Message);
                        continue;
                    }
                    // The imprint must equal the digest of this signer's signature value under the
                    // token's own algorithm. An algorithm that DigestAlg does not list throws
                    // ArgumentException here, which ends this method and is caught in check,
                    // before the certificate check runs.
                    DigestAlg alg = DigestAlg.fromOID(token.TimeStampInfo.MessageImprintAlgOid);
                    if (!Arrays.AreEqual(token.TimeStampInfo.GetMessageImprintDigest(), DigestUtil.digest(alg, aSignerInfo.EncryptedDigest.GetOctets())))
                        aProblems.Add("zaman damgası imza değerine ait değil");
                }
            }
        }
    }
}
