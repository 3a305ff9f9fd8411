/*
 * Wraps one BouncyCastle SignerInfo and builds a tree of Signer objects from its counter-signature
 * attributes. The constructor recurses into every counter-signature value, so the whole tree
 * exists as soon as the top signer is made. Adding a counter-signer or a timestamp does not edit
 * the SignerInfo in place; the code builds a new one, and replaceSignerInfo stores it and asks the
 * parent to swap the old value for the new one among its unsigned attributes. That swap replaces
 * the parent's SignerInfo in turn, so each change climbs the chain until it reaches a signer whose
 * mParent is null.
 */
using System;
using System.Collections.Generic;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Cms;
using Org.BouncyCastle.Asn1.Esf;
using Org.BouncyCastle.Asn1.Pkcs;
using tr.gov.galrebex.renvevik.esya.api.asn.cms;
using tr.gov.galrebex.renvevik.esya.api.asn.profile;
using tr.gov.galrebex.renvevik.esya.api.asn.x509;
using tr.gov.galrebex.renvevik.esya.api.cmssignature.attribute;
using tr.gov.galrebex.renvevik.esya.api.common.crypto;
using tr.gov.galrebex.renvevik.esya.api.crypto.util;
using Attribute = Org.BouncyCastle.Asn1.Cms.Attribute;
using SignerInfo = Org.BouncyCastle.Asn1.Cms.SignerInfo;

namespace tr.gov.galrebex.renvevik.esya.api.cmssignature.signature
{
    /// <summary>
    /// One signer of a BaseSignedData, top-level or a counter-signer of another signer. Changes
    /// (a counter-signer or a timestamp added) go into the structure it was read from.
    /// </summary>
    public class Signer
    {
        private readonly BaseSignedData mSignedData;
        /// <summary>
        /// Null for a top-level signer. For a counter-signer it is the signer whose signature value
        /// it signs, and replaceSignerInfo reports changes to it.
        /// </summary>
        private readonly Signer mParent;
        /// <summary>
        /// Not readonly, because replaceSignerInfo swaps in a newly built SignerInfo each time an
        /// unsigned attribute is added.
        /// </summary>
        private SignerInfo mSignerInfo;
        private readonly List<Signer> mCounterSigners = new List<Signer>();

        internal Signer(BaseSignedData aSignedData, Signer aParent, SignerInfo aSignerInfo)
        {
            mSignedData = aSignedData;
            mParent = aParent;
            mSignerInfo = aSignerInfo;
            // One counterSignature attribute may hold several values. Each value becomes its own
            // child Signer, and that child's constructor repeats this step for its own
            // counter-signers.
            foreach (Attribute attribute in CmsSupport.getAttributes(aSignerInfo.UnauthenticatedAttributes, CmsAttributes.CounterSignature))
            {
                foreach (Asn1Encodable value in attribute.AttrValues)
                    mCounterSigners.Add(new Signer(aSignedData, this, SignerInfo.GetInstance(value)));
            }
        }

        internal SignerInfo getBCSignerInfo()
        {
            return mSignerInfo;
        }

        /// <summary>The signing-time attribute, or null when the signer has none.</summary>
        public DateTime? getTime()
        {
            List<Attribute> times = CmsSupport.getAttributes(mSignerInfo.AuthenticatedAttributes, CmsAttributes.SigningTime);
            if (times.Count == 0)
                return null;
            // Only the first value of the first signing-time attribute is read; any others are
            // ignored.
            return Time.GetInstance(times[0].AttrValues[0]).ToDateTime();
        }

        /// <summary>The certificate of the signer among the certificates of the structure, or null.</summary>
        public ECertificate getSignerCertificate()
        {
            return mSignedData.findCertificate(mSignerInfo.SignerID);
        }

        public List<Signer> getCounterSigners()
        {
            // Returns a copy, so callers cannot add to or remove from the internal list.
            return new List<Signer>(mCounterSigners);
        }

        public ESignatureType getType()
        {
            return CmsSupport.detectType(mSignerInfo);
        }

        public bool isCounterSignature()
        {
            return mParent != null;
        }

        /// <summary>
        /// Whether the signer names the policy of a Turkish electronic-signature profile (P4_1, whose
        /// policy OID comes from the settings).
        /// </summary>
        public bool isTurkishProfile()
        {
            string profileOid = TurkishESigProfile.P4_1.getPolicyOID();
            foreach (Attribute attribute in CmsSupport.getAttributes(mSignerInfo.AuthenticatedAttributes, PkcsObjectIdentifiers.IdAAEtsSigPolicyID))
            {
                SignaturePolicyIdentifier policy = SignaturePolicyIdentifier.GetInstance(attribute.AttrValues[0]);
                // Policy attributes with no SignaturePolicyId are skipped rather than treated as a
                // match or an error.
                if (policy.SignaturePolicyId != null && policy.SignaturePolicyId.SigPolicyIdentifier.Id == profileOid)
                    return true;
            }
            return false;
        }

        public ESignerInfo getSignerInfo()
        {
            return new ESignerInfo(mSignerInfo.GetEncoded(Asn1Encodable.Der));
        }

        public List<EAttribute> getSignedAttribute(DerObjectIdentifier aOid)
        {
            List<EAttribute> result = new List<EAttribute>();
            foreach (Attribute attribute in CmsSupport.getAttributes(mSignerInfo.AuthenticatedAttributes, aOid))
                result.Add(new EAttribute(attribute.GetEncoded(Asn1Encodable.Der)));
            return result;
        }

        /// <summary>
        /// Adds a counter-signature over this signer's signature value.
        /// </summary>
        public void addCounterSigner(ESignatureType aType, ECertificate aCert, BaseSigner aSigner, List<IAttribute> aOptionalAttributes, Dictionary<string, object> aParams)
        {
            // A counter-signature signs the parent's signature value, not the content. The lambda
            // hashes these octets with whatever digest algorithm createSignerInfo passes in.
            byte[] signatureValue = mSignerInfo.EncryptedDigest.GetOctets();
            SignerInfo counter = CmsSupport.createSignerInfo(aType, aCert, aSigner, aOptionalAttributes, aParams, null,
                alg => DigestUtil.digest(alg, signatureValue));
            // Of all the types, only TYPE_EST gets a signature timestamp at this point.
            if (aType == ESignatureType.TYPE_EST)
                counter = CmsSupport.addSignatureTimestamp(counter, aParams);
            mSignedData.addSignerMaterial(aCert, counter.DigestAlgorithm);

            Attribute attribute = new Attribute(CmsAttributes.CounterSignature, new DerSet(counter));
            Signer counterSigner = new Signer(mSignedData, this, counter);
            // The child is recorded before the parent's SignerInfo is replaced. The next line then
            // pushes the parent's new form up to its own parent.
            mCounterSigners.Add(counterSigner);
            replaceSignerInfo(CmsSupport.withUnsignedAttributes(mSignerInfo, CmsSupport.addTo(mSignerInfo.UnauthenticatedAttributes, attribute)));
        }

        /// <summary>Adds a signature timestamp from the server of aParams (P_TSS_INFO): BES/EPES to ES-T.</summary>
        internal void upgradeToEST(Dictionary<string, object> aParams)
        {
            replaceSignerInfo(CmsSupport.addSignatureTimestamp(mSignerInfo, aParams));
        }

        private void replaceSignerInfo(SignerInfo aNew)
        {
            // The old value is kept because the parent finds the entry to replace by comparing it
            // against this value.
            SignerInfo old = mSignerInfo;
            mSignerInfo = aNew;
            if (mParent != null)
                mParent.counterSignerChanged(old, aNew);
        }

        /// <summary>Puts the new form of a counter-signer in place of the old one among the unsigned attributes.</summary>
        private void counterSignerChanged(SignerInfo aOld, SignerInfo aNew)
        {
            Asn1EncodableVector attributes = new Asn1EncodableVector();
            // Passing a null type here walks every unsigned attribute. Attributes other than
            // counter-signatures must be copied across unchanged.
            foreach (Attribute attribute in CmsSupport.getAttributes(mSignerInfo.UnauthenticatedAttributes, null))
            {
                if (!attribute.AttrType.Equals(CmsAttributes.CounterSignature))
                {
                    attributes.Add(attribute);
                    continue;
                }
                Asn1EncodableVector values = new Asn1EncodableVector();
                foreach (Asn1Encodable value in attribute.AttrValues)
                    values.Add(value.ToAsn1Object().Equals(aOld.ToAsn1Object()) ? aNew : value);
                // DLSet keeps the values in the given order instead of re-sorting them.
                attributes.Add(new Attribute(attribute.AttrType, new DLSet(values)));
            }
            // This goes through replaceSignerInfo again, so the change keeps climbing until it
            // reaches a signer whose parent is null.
            replaceSignerInfo(CmsSupport.withUnsignedAttributes(mSignerInfo, new DLSet(attributes)));
        }
    }
}
