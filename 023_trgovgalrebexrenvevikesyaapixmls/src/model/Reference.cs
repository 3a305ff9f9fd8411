/*
 * Reads, checks and fills in one ds:Reference of an XMLSignature by computing its digest from the
 * data it points at. calculateDigest picks the input by URI, works on a copy so the live document
 * is untouched, applies the listed transforms in order and hashes the result with the reference's
 * DigestMethod. generateDigestValue writes that digest into ds:DigestValue, and isDigestValid
 * compares a fresh digest with the stored one. All state lives in the wrapped element and the
 * owning signature.
 */
using System;
using System.Xml;
using System.Security.Cryptography.Xml;
using tr.gov.galrebex.renvevik.esya.api.crypto.util;

namespace tr.gov.galrebex.renvevik.esya.api.xmlsignature.model
{
    /// <summary>
    /// A ds:Reference. Its digest follows XML-DSig reference processing: "" is the whole document
    /// and "#id" the element with that Id (both without comments), any other URI a detached
    /// document read through the context; then the listed transforms; a node-set left at the end
    /// is canonicalised with inclusive C14N.
    /// </summary>
    public class Reference
    {
        private readonly XmlElement mElement;
        private readonly XMLSignature mSignature;

        internal Reference(XmlElement aElement, XMLSignature aSignature)
        {
            mElement = aElement;
            mSignature = aSignature;
        }

        /// <summary>
        /// Null when the reference has no Type attribute.
        /// </summary>
        public string Type
        {
            get { return mElement.HasAttribute("Type") ? mElement.GetAttribute("Type") : null; }
        }

        internal string URI
        {
            // GetAttribute returns an empty string when URI is missing, so an absent URI is
            // handled like URI="" (the whole document) in calculateDigest.
            get { return mElement.GetAttribute("URI"); }
        }

        /// <summary>
        /// Null until the digest has been made.
        /// </summary>
        public byte[] DigestValue
        {
            get
            {
                string text = digestValueElement().InnerText.Trim();
                // Empty or whitespace-only text counts as no digest yet; text that is not valid
                // Base64 throws FormatException.
                return text.Length == 0 ? null : Convert.FromBase64String(text);
            }
        }

        public void generateDigestValue()
        {
            // Needs a DigestValue element to exist already, as addReference creates it; the new
            // Base64 text replaces any earlier value.
            digestValueElement().InnerText = Convert.ToBase64String(calculateDigest());
        }

        /// <summary>
        /// Replaces the reference's transforms.
        /// </summary>
        public void setTransforms(Transforms aTransforms)
        {
            XmlElement old = XmlSignatureUtil.child(mElement, XmlSignatureUtil.NS_DS, "Transforms");
            if (old != null)
                mElement.RemoveChild(old);
            // The new ds:Transforms is put first, before DigestMethod and DigestValue, keeping the
            // child order of a ds:Reference.
            mElement.PrependChild(aTransforms.createElement(mElement.OwnerDocument));
        }

        private XmlElement digestValueElement()
        {
            XmlElement e = XmlSignatureUtil.child(mElement, XmlSignatureUtil.NS_DS, "DigestValue");
            if (e == null)
                throw new XMLSignatureException("Referansta DigestValue yok.");
            return e;
        }

        internal bool isDigestValid()
        {
            byte[] stored = DigestValue;
            byte[] calculated = calculateDigest();
            // No stored digest, or one of a different length, is invalid without comparing bytes;
            // e.g. a 20-byte stored value against a 32-byte SHA-256 result gives false.
            if (stored == null || stored.Length != calculated.Length)
                return false;
            for (int i = 0; i < stored.Length; i++)
            {
                if (stored[i] != calculated[i])
                    return false;
            }
            return true;
        }

        internal byte[] calculateDigest()
        {
            XmlElement signatureElement = mSignature.Element;
            XmlDocument doc = signatureElement.OwnerDocument;
            string uri = URI;
            XmlNode origin = null;
            XmlDocument nodes = null;
            byte[] octets = null;
            // Same-document cases are copied so that stripping comments or dropping the enveloped
            // signature never alters the real document.
            if (uri.Length == 0)
            {
                origin = doc;
                nodes = XmlSignatureUtil.copyDocument(doc);
            }
            else if (uri.StartsWith("#"))
            {
                string id = uri.Substring(1);
                // The Id is looked up across the whole document first, then within the signature
                // element alone as a second search root.
                XmlElement target = XmlSignatureUtil.findById(doc, id) ?? XmlSignatureUtil.findById(signatureElement, id);
                if (target == null)
                    throw new XMLSignatureException("Referans verilen öğe bulunamadı: " + uri);
                origin = target;
                nodes = XmlSignatureUtil.copyElement(target);
            }
            else
            {
                // Any other URI is a detached document whose raw bytes come from the signature's
                // Context; they stay octets until a C14N transform parses them.
                octets = mSignature.Context.readDocument(uri);
            }
            // Only same-document node-sets lose their comments here; a detached document parsed
            // later by a C14N transform is not passed through this step.
            if (nodes != null)
                XmlSignatureUtil.removeComments(nodes);

            XmlElement transforms = XmlSignatureUtil.child(mElement, XmlSignatureUtil.NS_DS, "Transforms");
            if (transforms != null)
            {
                foreach (XmlElement t in XmlSignatureUtil.children(transforms, XmlSignatureUtil.NS_DS, "Transform"))
                {
                    string algorithm = t.GetAttribute("Algorithm");
                    if (algorithm == SignedXml.XmlDsigEnvelopedSignatureTransformUrl)
                    {
                        // The enveloped transform needs a node-set, so it throws on a detached
                        // document's octets or after an earlier C14N transform has turned the
                        // nodes into octets.
                        if (nodes == null)
                            throw new XMLSignatureException("Zarflanmış imza dönüşümü yalnız XML içeriğe uygulanır: " + uri);
                        // The signature holding this reference is dropped from the copy; it is
                        // found there by its position among the signatures of the referenced part.
                        int position = XmlSignatureUtil.signaturesIn(origin).IndexOf(signatureElement);
                        // A signature not inside the referenced part (position -1) leaves the copy
                        // as it is; if it is, say, the second signature found in the origin, the
                        // second signature in the copy is removed, relying on both listing
                        // signatures in the same order.
                        if (position >= 0)
                        {
                            XmlElement copy = XmlSignatureUtil.signaturesIn(nodes)[position];
                            copy.ParentNode.RemoveChild(copy);
                        }
                    }
                    else if (XmlSignatureUtil.isC14n(algorithm))
                    {
                        // Octets from a detached document are parsed here, keeping whitespace, so
                        // they can be canonicalised.
                        if (nodes == null)
                        {
                            nodes = new XmlDocument { PreserveWhitespace = true };
                            nodes.Load(new System.IO.MemoryStream(octets));
                        }
                        octets = XmlSignatureUtil.canonicalize(nodes, algorithm);
                        // From here on the data is octets: a later enveloped transform throws, and
                        // the default C14N below is skipped.
                        nodes = null;
                    }
                    else
                    {
                        // Any algorithm that is neither the enveloped transform nor a URI accepted
                        // by isC14n stops the digest with an exception.
                        throw new XMLSignatureException("Desteklenmeyen dönüşüm: " + algorithm);
                    }
                }
            }
            // A node-set still left, e.g. with no transforms or only the enveloped one, gets
            // inclusive C14N without comments; a detached document with no C14N transform is
            // hashed as its raw bytes.
            if (nodes != null)
                octets = XmlSignatureUtil.canonicalize(nodes, SignedXml.XmlDsigC14NTransformUrl);

            XmlElement digestMethod = XmlSignatureUtil.child(mElement, XmlSignatureUtil.NS_DS, "DigestMethod");
            // The hash algorithm comes from the reference's own DigestMethod URI, resolved through
            // DigestMethod.resolve.
            return DigestUtil.digest(DigestMethod.resolve(digestMethod.GetAttribute("Algorithm")).Algorithm, octets);
        }
    }
}
