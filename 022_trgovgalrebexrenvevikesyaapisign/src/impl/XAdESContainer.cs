/*
 * Adapts an XML document and the xmlsignature library to the signature API. The constructor builds
 * one xmlsignature context, bound to the document and to the base URI when there is one. Every
 * XMLSignature made or read here shares that context. createSignature inserts the new ds:Signature
 * element into the document, so write saves the document with that element in place.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using tr.gov.galrebex.renvevik.esya.api.asn.x509;
using tr.gov.galrebex.renvevik.esya.api.xmlsignature;
using tr.gov.galrebex.renvevik.esya.api.xmlsignature.model;
using XmlContext = tr.gov.galrebex.renvevik.esya.api.xmlsignature.Context;

namespace tr.gov.galrebex.renvevik.esya.api.signature.impl
{
    /// <summary>
    /// An XML document with its signatures (XAdES), over api.xmlsignature. A new signature is
    /// enveloped in the document (a document-less container makes an enveloping one).
    /// </summary>
    internal class XAdESContainer : SignatureContainer
    {
        private readonly XmlDocument mDocument;
        private readonly Context mContext;
        private readonly XmlContext mXmlContext;

        internal XAdESContainer(XmlDocument aDocument, Context aContext)
        {
            mDocument = aDocument;
            mContext = aContext;
            mXmlContext = aContext.getBaseURI() == null ? new XmlContext() : new XmlContext(aContext.getBaseURI());
            mXmlContext.Document = aDocument;
            // Certificate checks are turned off in the xmlsignature context.
            mXmlContext.ValidateCertificates = false;
        }

        internal Context getContext()
        {
            return mContext;
        }

        public Signature createSignature(ECertificate aCert)
        {
            XMLSignature signature = new XMLSignature(mXmlContext, false);
            if (mDocument != null)
            {
                // The element is added to the root before the reference is added, and the
                // enveloped transform drops it when the document is digested.
                mDocument.DocumentElement.AppendChild(signature.Element);
                Transforms transforms = new Transforms(mXmlContext);
                transforms.addTransform(new Transform(mXmlContext, TransformType.ENVELOPED.Url));
                // The empty URI refers to the whole document, which is digested with SHA-256.
                signature.addDocument("", "text/xml", transforms, DigestMethod.SHA_256, false);
            }
            // Without a document, no reference is added here, and only the key info is set.
            signature.addKeyInfo(aCert);
            return new XAdESSignature(this, signature);
        }

        /// <summary>The signatures that are not inside another signature.</summary>
        public List<Signature> getSignatures()
        {
            List<Signature> signatures = new List<Signature>();
            foreach (XmlElement e in XmlSignatureUtil.signaturesIn(mDocument))
            {
                bool nested = false;
                // A signature with any ds:Signature ancestor counts as nested and is left out of
                // the list.
                for (XmlNode p = e.ParentNode; p != null; p = p.ParentNode)
                    nested |= p.LocalName == "Signature" && p.NamespaceURI == XmlSignatureUtil.NS_DS;
                if (!nested)
                    signatures.Add(new XAdESSignature(this, new XMLSignature(e, mXmlContext)));
            }
            return signatures;
        }

        public ContainerValidationResult verifyAll()
        {
            return new ContainerResult(getSignatures());
        }

        public void write(Stream aStream)
        {
            XmlSignatureUtil.save(mDocument, aStream);
        }
    }
}
