/*
 * Adapts an XMLSignature to the API's Signature interface by delegating each call to the wrapped
 * XML signature, while the container supplies the context that certificate checks need. upgrade
 * compares signature types by their enum order, so it only moves a signature to a higher form and
 * accepts ES_T alone as the target. verify folds the XML-level result into one detail and then
 * adds the certificate check. Counter-signatures are wrapped in new instances that share the same
 * container.
 */
using System;
using System.Collections.Generic;
using tr.gov.galrebex.renvevik.esya.api.asn.x509;
using tr.gov.galrebex.renvevik.esya.api.common.crypto;
using tr.gov.galrebex.renvevik.esya.api.crypto.alg;
using tr.gov.galrebex.renvevik.esya.api.signature.attribute;
using tr.gov.galrebex.renvevik.esya.api.xmlsignature;
using XmlSignatureType = tr.gov.galrebex.renvevik.esya.api.xmlsignature.SignatureType;

namespace tr.gov.galrebex.renvevik.esya.api.signature.impl
{
    /// <summary>
    /// One XML signature. XAdES-BES/EPES/T map to ES_BES/ES_EPES/ES_T; a plain XML-DSig counts as ES_BES.
    /// </summary>
    internal class XAdESSignature : Signature
    {
        /// <summary>
        /// Owner of this signature; verify takes the certificate validation context from it, and
        /// every wrapped counter-signature is given the same container.
        /// </summary>
        private readonly XAdESContainer mContainer;
        private readonly XMLSignature mSignature;

        internal XAdESSignature(XAdESContainer aContainer, XMLSignature aSignature)
        {
            mContainer = aContainer;
            mSignature = aSignature;
        }

        public void setSigningTime(DateTime aTime)
        {
            mSignature.SigningTime = aTime;
        }

        public void sign(BaseSigner aSigner)
        {
            mSignature.sign(aSigner);
        }

        public void upgrade(SignatureType aType)
        {
            // A target that is not above the current type, in the enum's declared order, returns
            // without change; of the types above it, only ES_T is accepted and the rest throw.
            if (aType <= getSignatureType())
                return;
            if (aType != SignatureType.ES_T)
                throw new SignatureException(new NotSupportedException(aType.ToString()));
            mSignature.upgrade(XmlSignatureType.XadES_T);
        }

        /// <summary>XMLSignature.verify (references, value, time-stamps, counter-signatures), then the certificate by the config's policy.</summary>
        public SignatureValidationResult verify()
        {
            ValidationResult result = mSignature.verify();
            // The XML result becomes one detail whose text is the result's XML: VALID and
            // INCOMPLETE keep their meaning, and any other type becomes INVALID.
            List<ValidationResultDetail> details = new List<ValidationResultDetail>
            {
                new ResultDetail("İmza", result.toXml(), result.Type == ValidationResult.VALID ? ResultType.VALID
                    : result.Type == ValidationResult.INCOMPLETE ? ResultType.INCOMPLETE : ResultType.INVALID)
            };
            Org.BouncyCastle.X509.X509Certificate cert = mSignature.signerCertificate();
            // A signature with no certificate in KeyInfo passes null on to the certificate check.
            ECertificate eCert = cert == null ? null : new ECertificate(cert.GetEncoded());
            return new SignatureResult(mSignature.Id, details, SignatureResult.checkCertificate(mContainer.getContext(), eCert, getSigningTime(), details));
        }

        public List<Signature> getCounterSignatures()
        {
            List<Signature> counters = new List<Signature>();
            // AllCounterSignatures lists counter-signatures at every depth, so each one has to be
            // filtered.
            foreach (XMLSignature counter in mSignature.AllCounterSignatures)
            {
                // Only the direct ones: the nearest signature above must be this one.
                System.Xml.XmlNode p = counter.Element.ParentNode;
                // The walk starts at the parent and stops at the first ds:Signature ancestor; if
                // it reaches the document root, p is null, which never equals this element.
                while (p != null && !(p.LocalName == "Signature" && p.NamespaceURI == XmlSignatureUtil.NS_DS))
                    p = p.ParentNode;
                if (p == mSignature.Element)
                    counters.Add(new XAdESSignature(mContainer, counter));
            }
            return counters;
        }

        public List<TimestampInfo> getAllTimestampInfos()
        {
            return new List<TimestampInfo>();
        }

        public DateTime? getSigningTime()
        {
            return mSignature.SigningTime;
        }

        public SignatureAlg getSignatureAlg()
        {
            return mSignature.SignatureMethod.Algorithm;
        }

        public SignatureType getSignatureType()
        {
            XmlSignatureType type = mSignature.SignatureType;
            // XAdES-T is checked first; XMLDSig and XAdES_BES both map to ES_BES.
            return type == XmlSignatureType.XadES_T ? SignatureType.ES_T : type == XmlSignatureType.XAdES_EPES ? SignatureType.ES_EPES : SignatureType.ES_BES;
        }
    }
}
