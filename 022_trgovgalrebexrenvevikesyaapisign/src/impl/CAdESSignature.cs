/*
 * Represents one SignerInfo of a CAdES container, or one that is still to be made. A pending
 * object, with no Signer, holds the certificate and signing time until sign calls
 * BaseSignedData.addSigner and picks up the new Signer. After that, the reader methods work on the
 * Signer and its BouncyCastle SignerInfo. Counter-signatures are objects of the same class with a
 * parent, and digestOf uses that parent to decide what was signed. verify joins the CMS check with
 * SignatureResult.checkCertificate.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Cms;
using Org.BouncyCastle.Asn1.Pkcs;
using tr.gov.galrebex.renvevik.esya.api.asn.cms;
using tr.gov.galrebex.renvevik.esya.api.asn.pkixtsp;
using tr.gov.galrebex.renvevik.esya.api.asn.x509;
using tr.gov.galrebex.renvevik.esya.api.cmssignature;
using tr.gov.galrebex.renvevik.esya.api.cmssignature.attribute;
using tr.gov.galrebex.renvevik.esya.api.cmssignature.signature;
using tr.gov.galrebex.renvevik.esya.api.cmssignature.validation;
using tr.gov.galrebex.renvevik.esya.api.common.crypto;
using tr.gov.galrebex.renvevik.esya.api.crypto.alg;
using tr.gov.galrebex.renvevik.esya.api.crypto.util;
using tr.gov.galrebex.renvevik.esya.api.signature.attribute;
using tr.gov.galrebex.renvevik.esya.api.signature.config;
using Attribute = Org.BouncyCastle.Asn1.Cms.Attribute;
using SignedData = Org.BouncyCastle.Asn1.Cms.SignedData;
using ContentInfo = Org.BouncyCastle.Asn1.Cms.ContentInfo;
using SignerInfo = Org.BouncyCastle.Asn1.Cms.SignerInfo;

namespace tr.gov.galrebex.renvevik.esya.api.signature.impl
{
    /// <summary>
    /// One signer of a CAdES container; before sign it only holds the certificate and signing time
    /// of the signature to be made.
    /// </summary>
    internal class CAdESSignature : Signature
    {
        /// <summary>
        /// Null for a top-level signer and set for a counter-signer.
        /// </summary>
        private readonly CAdESContainer mContainer;
        private readonly CAdESSignature mParent;
        /// <summary>
        /// For a signature made by createSignature this is null until sign; for a signature that
        /// was read, it is set from the start.
        /// </summary>
        private Signer mSigner;
        private readonly ECertificate mCert;
        /// <summary>
        /// Used only while mSigner is null; after signing, the time comes from the signer.
        /// </summary>
        private DateTime? mSigningTime;

        internal CAdESSignature(CAdESContainer aContainer, CAdESSignature aParent, Signer aSigner, ECertificate aCert)
        {
            mContainer = aContainer;
            mParent = aParent;
            mSigner = aSigner;
            mCert = aCert;
        }

        public void setSigningTime(DateTime aTime)
        {
            mSigningTime = aTime;
        }

        /// <summary>
        /// Adds the signer (BES, with the signing time when one was set). With a policy in the
        /// config the certificate is validated first.
        /// </summary>
        public void sign(BaseSigner aSigner)
        {
            Config config = mContainer.getContext().getConfig();
            // These are the parameters for addSigner. Without a policy no validation keys are set,
            // so the certificate is not checked before signing.
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            if (config != null && config.getPolicy() != null)
            {
                parameters[EParameters.P_VALIDATE_CERTIFICATE_BEFORE_SIGNING] = true;
                parameters[EParameters.P_CERT_VALIDATION_POLICY] = config.getPolicy();
            }
            // When the context has data, the signer is made over it as external content.
            ISignable external = mContainer.getExternalContent();
            if (external != null)
                parameters[EParameters.P_EXTERNAL_CONTENT] = external;
            List<IAttribute> attributes = new List<IAttribute>();
            if (mSigningTime.HasValue)
                attributes.Add(new SigningTimeAttr(mSigningTime));
            BaseSignedData signedData = mContainer.getSignedData();
            signedData.addSigner(ESignatureType.TYPE_BES, mCert, aSigner, attributes, parameters);
            // The signer just added is taken to be the last one in the list.
            List<Signer> signers = signedData.getSignerList();
            mSigner = signers[signers.Count - 1];
        }

        /// <summary>Only ES-T (a signature time-stamp from the config's server) can be added.</summary>
        public void upgrade(SignatureType aType)
        {
            // Types compare by enum order, so asking for the current type or a lower one does
            // nothing; for example, an ES_T signature asked for ES_BES returns at once.
            if (aType <= getSignatureType())
                return;
            // This is null when the container has no config or the config has no time-stamp
            // server, and an ES_T request then throws.
            TimestampConfig ts = mContainer.getContext().getConfig() == null ? null : mContainer.getContext().getConfig().getTimestampConfig();
            if (aType != SignatureType.ES_T || ts == null)
                throw new SignatureException(new NotSupportedException(aType.ToString()));
            mSigner.upgradeToEST(new Dictionary<string, object> { { EParameters.P_TSS_INFO, ts.getSettings() } });
        }

        /// <summary>
        /// The signature (with its counter-signatures) through SignedDataValidation, and the signer
        /// certificate by the config's policy.
        /// </summary>
        public SignatureValidationResult verify()
        {
            List<ValidationResultDetail> details = new List<ValidationResultDetail>();
            StringBuilder description = new StringBuilder();
            // Counter-signers pass no content type because they sign the parent's signature value,
            // not the content; the check writes its findings into description.
            bool valid = SignedDataValidation.check(mSigner, "İmza", "", digestOf(),
                mParent == null ? mContainer.getSignedData().getContentType() : null, null, description);
            // One detail records the CMS result, with trailing whitespace trimmed from the check's
            // text.
            details.Add(new ResultDetail("İmza", description.ToString().TrimEnd(), valid ? ResultType.VALID : ResultType.INVALID));
            ECertificate cert = mSigner.getSignerCertificate();
            // The result is named by the signer's common name, or by the fixed label when there is
            // no certificate; checkCertificate adds its detail to the same list.
            return new SignatureResult(cert == null ? "İmza" : cert.getSubject().getCommonNameAttribute(), details,
                SignatureResult.checkCertificate(mContainer.getContext(), cert, getSigningTime(), details));
        }

        /// <summary>What this signer signed: the content (from the context when given) or the parent's signature value.</summary>
        private Func<DigestAlg, byte[]> digestOf()
        {
            if (mParent != null)
            {
                // A counter-signature covers its parent's signature value, so those bytes are
                // digested with whatever algorithm the check asks for.
                byte[] value = mParent.mSigner.getBCSignerInfo().EncryptedDigest.GetOctets();
                return alg => DigestUtil.digest(alg, value);
            }
            // Context data is used before encapsulated content; when there is neither, the
            // returned function yields null.
            ISignable content = mContainer.getExternalContent();
            if (content == null)
            {
                byte[] encapsulated = mContainer.getSignedData().getContent();
                content = encapsulated == null ? null : new SignableByteArray(encapsulated);
            }
            // The digest is computed only when the check calls the function with an algorithm.
            return alg => content == null ? null : content.getMessageDigest(alg);
        }

        public List<Signature> getCounterSignatures()
        {
            List<Signature> counters = new List<Signature>();
            foreach (Signer counter in mSigner.getCounterSigners())
                counters.Add(new CAdESSignature(mContainer, this, counter, null));
            return counters;
        }

        public List<TimestampInfo> getAllTimestampInfos()
        {
            List<TimestampInfo> infos = new List<TimestampInfo>();
            SignerInfo signerInfo = mSigner.getBCSignerInfo();
            // A signer without unsigned attributes has no time-stamps, so the list is returned
            // empty.
            if (signerInfo.UnauthenticatedAttributes == null)
                return infos;
            foreach (Asn1Encodable a in signerInfo.UnauthenticatedAttributes)
            {
                Attribute attribute = Attribute.GetInstance(a);
                // Only signature time-stamp token attributes are collected, and every other
                // unsigned attribute is skipped.
                if (!attribute.AttrType.Equals(PkcsObjectIdentifiers.IdAASignatureTimeStampToken))
                    continue;
                // One attribute can hold several tokens, and each becomes its own entry.
                foreach (Asn1Encodable value in attribute.AttrValues)
                    infos.Add(new TimestampOf(ContentInfo.GetInstance(value)));
            }
            return infos;
        }

        public DateTime? getSigningTime()
        {
            // Before signing, this returns the time given to setSigningTime, or null if none was
            // given.
            return mSigner == null ? mSigningTime : mSigner.getTime();
        }

        public SignatureAlg getSignatureAlg()
        {
            SignerInfo signerInfo = mSigner.getBCSignerInfo();
            SignatureAlg alg = SignatureAlg.fromOID(signerInfo.DigestEncryptionAlgorithm.Algorithm.Id);
            // An OID that already names a digest, such as sha256WithRSAEncryption, is returned as
            // it is.
            if (alg.getDigestAlg() != null)
                return alg;
            // For a bare key algorithm the name is rebuilt with the digest algorithm: with RSA and
            // SHA-256, the name looked up is RSA-with-SHA256.
            DigestAlg digest = DigestAlg.fromOID(signerInfo.DigestAlgorithm.Algorithm.Id);
            return SignatureAlg.fromName(alg.getAsymmetricAlg().getName() + "-with-" + digest.getName().Replace("-", ""));
        }

        /// <summary>ES-A and its v2 form are both ES_A; the rest keep their order.</summary>
        public SignatureType getSignatureType()
        {
            if (mSigner == null)
                return SignatureType.ES_BES;
            // This relies on ESignatureType.values() and SignatureType listing the levels in the
            // same order; any index past ES_A is capped to ES_A.
            int index = Array.IndexOf(ESignatureType.values(), mSigner.getType());
            return (SignatureType)Math.Min(index, (int)SignatureType.ES_A);
        }

        private class TimestampOf : TimestampInfo
        {
            private readonly ContentInfo mToken;

            internal TimestampOf(ContentInfo aToken)
            {
                mToken = aToken;
            }

            public ESignedData getSignedData()
            {
                // Re-encodes the token's SignedData as DER.
                return new ESignedData(mToken.Content.ToAsn1Object().GetEncoded(Asn1Encodable.Der));
            }

            public ETSTInfo getTSTInfo()
            {
                // The TSTInfo is the eContent octet string of the token's SignedData.
                SignedData signedData = SignedData.GetInstance(mToken.Content);
                return new ETSTInfo(Asn1OctetString.GetInstance(signedData.EncapContentInfo.Content).GetOctets());
            }

            public TimestampType getType()
            {
                // The type is fixed because getAllTimestampInfos collects only signature
                // time-stamp tokens.
                return TimestampType.SIGNATURE_TIMESTAMP;
            }
        }
    }
}
