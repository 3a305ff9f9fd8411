using System;
using System.Collections.Generic;
using System.IO;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Cms;
using Org.BouncyCastle.Asn1.X509;
using tr.gov.galrebex.renvevik.esya.api.asn.cms;
using tr.gov.galrebex.renvevik.esya.api.asn.x509;
using tr.gov.galrebex.renvevik.esya.api.cmssignature.attribute;
using tr.gov.galrebex.renvevik.esya.api.common;
using tr.gov.galrebex.renvevik.esya.api.common.crypto;
using tr.gov.galrebex.renvevik.esya.api.crypto.alg;
using tr.gov.galrebex.renvevik.esya.api.crypto.util;
using ContentInfo = Org.BouncyCastle.Asn1.Cms.ContentInfo;
using SignedData = Org.BouncyCastle.Asn1.Cms.SignedData;
using X509Certificate = Org.BouncyCastle.X509.X509Certificate;

namespace tr.gov.galrebex.renvevik.esya.api.cmssignature.signature
{
    /// <summary>
    /// A CMS SignedData being made or read (CAdES): content attached or detached, any number of
    /// parallel signers, each with its counter-signers.
    /// </summary>
    public class BaseSignedData
    {
        private DerObjectIdentifier mContentType = CmsObjectIdentifiers.Data;
        /// <summary>The encapsulated content; null when the signature is detached.</summary>
        private byte[] mContent;
        /// <summary>What is signed (given by addContent or attachExternalContent).</summary>
        private ISignable mSignable;
        private readonly List<AlgorithmIdentifier> mDigestAlgorithms = new List<AlgorithmIdentifier>();
        private readonly List<Asn1Encodable> mCertificates = new List<Asn1Encodable>();
        private Asn1Set mCrls;
        private readonly List<Signer> mSigners = new List<Signer>();
        /// <summary>The structure handed out by getSignedData; it is read back before anything else is done.</summary>
        private ESignedData mLive;

        public BaseSignedData()
        { }

        /// <summary>
        /// Reads an encoded ContentInfo of type signed-data; anything else throws NotSignedDataException.
        /// Bytes after the object are ignored (a PDF signature's /Contents is padded with zeros).
        /// </summary>
        public BaseSignedData(byte[] aSignedData)
        {
            SignedData signedData;
            try
            {
                ContentInfo contentInfo = ContentInfo.GetInstance(new Asn1InputStream(aSignedData).ReadObject());
                if (!CmsObjectIdentifiers.SignedData.Equals(contentInfo.ContentType))
                    throw new NotSignedDataException("İçerik imzalı veri (SignedData) değil.");
                signedData = SignedData.GetInstance(contentInfo.Content);
            }
            catch (NotSignedDataException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new NotSignedDataException("İçerik imzalı veri (SignedData) değil.", e);
            }
            read(signedData);
        }

        private void read(SignedData aSignedData)
        {
            mDigestAlgorithms.Clear();
            mCertificates.Clear();
            mSigners.Clear();
            mContentType = aSignedData.EncapContentInfo.ContentType;
            Asn1Encodable content = aSignedData.EncapContentInfo.Content;
            mContent = content == null ? null : Asn1OctetString.GetInstance(content).GetOctets();
            if (mContent != null)
                mSignable = new SignableByteArray(mContent);
            foreach (Asn1Encodable alg in aSignedData.DigestAlgorithms)
                mDigestAlgorithms.Add(AlgorithmIdentifier.GetInstance(alg));
            if (aSignedData.Certificates != null)
            {
                foreach (Asn1Encodable cert in aSignedData.Certificates)
                    mCertificates.Add(cert);
            }
            mCrls = aSignedData.CRLs;
            foreach (Asn1Encodable signerInfo in aSignedData.SignerInfos)
                mSigners.Add(new Signer(this, null, SignerInfo.GetInstance(signerInfo)));
        }

        /// <summary>Reads back the structure handed out by getSignedData, which the caller may have changed.</summary>
        private void pull()
        {
            if (mLive == null)
                return;
            ESignedData live = mLive;
            mLive = null;
            read(SignedData.GetInstance(Asn1Object.FromByteArray(live.getEncoded())));
        }

        /// <summary>Whether the stream holds an encoded CMS SignedData.</summary>
        public static bool isSigned(Stream aStream)
        {
            try
            {
                MemoryStream buffer = new MemoryStream();
                aStream.CopyTo(buffer);
                ContentInfo contentInfo = ContentInfo.GetInstance(Asn1Object.FromByteArray(buffer.ToArray()));
                if (!CmsObjectIdentifiers.SignedData.Equals(contentInfo.ContentType))
                    return false;
                SignedData.GetInstance(contentInfo.Content);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public void addContent(ISignable aContent)
        {
            addContent(aContent, true);
        }

        /// <summary>
        /// Sets what is signed. With aEncapsulate false the content stays out of the structure and is
        /// only asked for its digest (getMessageDigest) when a signer is added.
        /// </summary>
        public void addContent(ISignable aContent, bool aEncapsulate)
        {
            pull();
            mSignable = aContent;
            mContent = aEncapsulate ? aContent.getContentData() : null;
        }

        /// <summary>
        /// Adds a parallel signer over the content. P_EXTERNAL_CONTENT gives the content of a detached
        /// signature that was read; ES-T needs P_TSS_INFO.
        /// </summary>
        public void addSigner(ESignatureType aType, ECertificate aCert, BaseSigner aSigner, List<IAttribute> aOptionalAttributes, Dictionary<string, object> aParams)
        {
            pull();
            object external = null;
            ISignable content = aParams != null && aParams.TryGetValue(EParameters.P_EXTERNAL_CONTENT, out external) && external is ISignable
                ? (ISignable)external : mSignable;
            if (content == null)
                throw new ESYAException("İmzalanacak içerik yok: addContent ile ya da " + EParameters.P_EXTERNAL_CONTENT + " ile verilmeli.");
            SignerInfo signerInfo = CmsSupport.createSignerInfo(aType, aCert, aSigner, aOptionalAttributes, aParams, mContentType,
                alg => content.getMessageDigest(alg));
            Signer signer = new Signer(this, null, signerInfo);
            if (aType == ESignatureType.TYPE_EST)
                signer.upgradeToEST(aParams);
            addSignerMaterial(aCert, signerInfo.DigestAlgorithm);
            mSigners.Add(signer);
        }

        /// <summary>Adds the signer's certificate and digest algorithm to the structure when missing.</summary>
        internal void addSignerMaterial(ECertificate aCert, AlgorithmIdentifier aDigestAlg)
        {
            if (!mDigestAlgorithms.Exists(a => a.Algorithm.Equals(aDigestAlg.Algorithm)))
                mDigestAlgorithms.Add(aDigestAlg);
            if (aCert == null)
                return;
            Asn1Object cert = Asn1Object.FromByteArray(aCert.getBytes());
            if (!mCertificates.Exists(c => c.ToAsn1Object().Equals(cert)))
                mCertificates.Add(cert);
        }

        internal ECertificate findCertificate(SignerIdentifier aSid)
        {
            pull();
            foreach (Asn1Encodable choice in mCertificates)
            {
                if (choice is Asn1TaggedObject)
                    continue;
                X509Certificate cert = new X509Certificate(X509CertificateStructure.GetInstance(choice));
                if (CmsSupport.matches(aSid, cert))
                    return new ECertificate(cert.GetEncoded());
            }
            return null;
        }

        public byte[] getEncoded()
        {
            pull();
            return new ContentInfo(CmsObjectIdentifiers.SignedData, build()).GetEncoded(Asn1Encodable.DL);
        }

        private SignedData build()
        {
            Asn1EncodableVector signerInfos = new Asn1EncodableVector();
            foreach (Signer signer in mSigners)
                signerInfos.Add(signer.getBCSignerInfo());
            Asn1EncodableVector certificates = new Asn1EncodableVector();
            foreach (Asn1Encodable cert in mCertificates)
                certificates.Add(cert);
            return new SignedData(
                new DerSet(mDigestAlgorithms.ToArray()),
                new ContentInfo(mContentType, mContent == null ? null : new DerOctetString(mContent)),
                mCertificates.Count == 0 ? null : new DLSet(certificates),
                mCrls,
                new DLSet(signerInfos));
        }

        /// <summary>The top-level signers.</summary>
        public List<Signer> getSignerList()
        {
            pull();
            return new List<Signer>(mSigners);
        }

        /// <summary>Every signer: each top-level signer followed by its counter-signers, depth first.</summary>
        public List<Signer> getAllSigners()
        {
            pull();
            List<Signer> all = new List<Signer>();
            foreach (Signer signer in mSigners)
                collect(signer, all);
            return all;
        }

        private static void collect(Signer aSigner, List<Signer> aAll)
        {
            aAll.Add(aSigner);
            foreach (Signer counter in aSigner.getCounterSigners())
                collect(counter, aAll);
        }

        /// <summary>The encapsulated content, or the content attached from outside; null when there is none.</summary>
        public byte[] getContent()
        {
            pull();
            return mContent;
        }

        public bool isExternalContent()
        {
            pull();
            return mContent == null;
        }

        /// <summary>Puts the content of a detached signature into the structure.</summary>
        public void attachExternalContent(ISignable aContent)
        {
            pull();
            mSignable = aContent;
            mContent = aContent.getContentData();
        }

        /// <summary>Takes the content out of the structure (the signature becomes detached).</summary>
        public void detachContent()
        {
            pull();
            mContent = null;
        }

        /// <summary>The SignedData itself; changes made to it show in getEncoded.</summary>
        public ESignedData getSignedData()
        {
            if (mLive == null)
                mLive = new ESignedData(build().GetEncoded(Asn1Encodable.DL));
            return mLive;
        }

        /// <summary>What was signed, for validation (null when detached and nothing is attached).</summary>
        internal ISignable getSignable()
        {
            pull();
            return mSignable;
        }

        internal DerObjectIdentifier getContentType()
        {
            return mContentType;
        }
    }
}
