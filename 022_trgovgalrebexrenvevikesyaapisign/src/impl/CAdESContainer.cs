/*
 * Wraps a CMS SignedData for the signature API. createSignature and getSignatures hand out
 * CAdESSignature objects that keep a reference back to this container, and through it they reach
 * the shared BaseSignedData and the Context's config and data. Signing adds a signer to that same
 * SignedData, so write afterwards encodes every signer added so far. getExternalContent adapts the
 * context's Signable to the CMS API's ISignable, and each signature calls it when it is signed or
 * verified.
 */
using System.Collections.Generic;
using System.IO;
using tr.gov.galrebex.renvevik.esya.api.asn.x509;
using tr.gov.galrebex.renvevik.esya.api.cmssignature;
using tr.gov.galrebex.renvevik.esya.api.cmssignature.signature;
using tr.gov.galrebex.renvevik.esya.api.crypto.alg;

namespace tr.gov.galrebex.renvevik.esya.api.signature.impl
{
    /// <summary>
    /// A CMS SignedData (CAdES) over api.cmssignature's BaseSignedData. Signatures made here are
    /// detached over the context's data; a read signature checks against its encapsulated content
    /// or, when the context has data, against that.
    /// </summary>
    internal class CAdESContainer : SignatureContainer
    {
        /// <summary>
        /// Every signature made from this container shares this object, and signing changes it in
        /// place.
        /// </summary>
        private readonly BaseSignedData mSignedData;
        private readonly Context mContext;

        internal CAdESContainer(Context aContext) : this(new BaseSignedData(), aContext)
        { }

        internal CAdESContainer(BaseSignedData aSignedData, Context aContext)
        {
            mSignedData = aSignedData;
            mContext = aContext;
        }

        internal BaseSignedData getSignedData()
        {
            return mSignedData;
        }

        internal Context getContext()
        {
            return mContext;
        }

        /// <summary>
        /// There is no signer and no parent yet, so the signature stays pending until its sign adds
        /// it to mSignedData.
        /// </summary>
        public Signature createSignature(ECertificate aCert)
        {
            return new CAdESSignature(this, null, null, aCert);
        }

        /// <summary>
        /// New wrappers are made on each call, so two calls give different objects for the same
        /// signer.
        /// </summary>
        public List<Signature> getSignatures()
        {
            List<Signature> signatures = new List<Signature>();
            foreach (Signer signer in mSignedData.getSignerList())
                signatures.Add(new CAdESSignature(this, null, signer, null));
            return signatures;
        }

        /// <summary>
        /// Each signature is verified at once, inside the ContainerResult constructor.
        /// </summary>
        public ContainerValidationResult verifyAll()
        {
            return new ContainerResult(getSignatures());
        }

        public void write(Stream aStream)
        {
            byte[] encoded = mSignedData.getEncoded();
            aStream.Write(encoded, 0, encoded.Length);
        }

        /// <summary>The context's data as the CMS API's content, or null when there is none.</summary>
        internal ISignable getExternalContent()
        {
            // A new adapter is made on each call, and it reads from the Signable only when it is
            // asked for content or a digest.
            Signable data = mContext.getData();
            return data == null ? null : new ContentOf(data);
        }

        private class ContentOf : ISignable
        {
            private readonly Signable mData;

            internal ContentOf(Signable aData)
            {
                mData = aData;
            }

            /// <summary>
            /// Reads the whole stream into memory and then closes it through the Signable.
            /// </summary>
            public byte[] getContentData()
            {
                MemoryStream buffer = new MemoryStream();
                mData.getContent().CopyTo(buffer);
                mData.closeContentStream();
                return buffer.ToArray();
            }

            /// <summary>
            /// The stream is returned open, so closing it is left to the caller.
            /// </summary>
            public Stream getAsInputStream()
            {
                return mData.getContent();
            }

            public byte[] getMessageDigest(DigestAlg aDigestAlg)
            {
                return mData.getDigest(aDigestAlg);
            }
        }
    }
}
