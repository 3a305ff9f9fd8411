/*
 * Edits and reads a ds:SignedInfo in place: the Id, canonicalisation method and signature method
 * go straight to the element's attributes, and addReference appends a new ds:Reference with an
 * empty DigestValue. Every Reference it creates shares the owning XMLSignature, and setting
 * SignatureMethod also sets that signature's mSignatureMethodSet flag.
 */
using System.Xml;

namespace tr.gov.galrebex.renvevik.esya.api.xmlsignature.model
{
    /// <summary>
    /// The ds:SignedInfo of a signature; its settings are written to the element at once.
    /// </summary>
    public class SignedInfo : Manifest
    {
        internal SignedInfo(XmlElement aElement, XMLSignature aSignature) : base(aElement, aSignature)
        { }

        public string Id
        {
            // Null, not empty, when the attribute is absent; an Id attribute that is present but
            // empty comes back as "".
            get { return mElement.HasAttribute("Id") ? mElement.GetAttribute("Id") : null; }
            set { mElement.SetAttribute("Id", value); }
        }

        public C14nMethod CanonicalizationMethod
        {
            get { return C14nMethod.resolve(methodElement("CanonicalizationMethod").GetAttribute("Algorithm")); }
            set { methodElement("CanonicalizationMethod").SetAttribute("Algorithm", value.Url); }
        }

        public SignatureMethod SignatureMethod
        {
            get { return SignatureMethod.resolve(methodElement("SignatureMethod").GetAttribute("Algorithm")); }
            set
            {
                methodElement("SignatureMethod").SetAttribute("Algorithm", value.Url);
                // Only this setter sets the flag; writing the Algorithm attribute any other way
                // leaves it unchanged.
                mSignature.mSignatureMethodSet = true;
            }
        }

        /// <summary>
        /// Shared by both method properties: the child must already exist, since nothing here
        /// creates it, and a missing one throws XMLSignatureException.
        /// </summary>
        private XmlElement methodElement(string aName)
        {
            XmlElement e = XmlSignatureUtil.child(mElement, XmlSignatureUtil.NS_DS, aName);
            if (e == null)
                throw new XMLSignatureException("SignedInfo içinde " + aName + " yok.");
            return e;
        }

        /// <summary>
        /// Adds a reference without its digest (made when the signature is signed).
        /// </summary>
        internal Reference addReference(string aUri, string aId, string aType, Transforms aTransforms, DigestMethod aDigestMethod)
        {
            XmlDocument doc = mElement.OwnerDocument;
            XmlElement r = XmlSignatureUtil.createDs(doc, "Reference");
            // Id and Type are written only when given, but URI is always written, and an empty URI
            // stands for the whole document.
            if (aId != null)
                r.SetAttribute("Id", aId);
            if (aType != null)
                r.SetAttribute("Type", aType);
            r.SetAttribute("URI", aUri);
            // Children follow the ds:Reference order: optional Transforms, then DigestMethod, then
            // an empty DigestValue that generateDigestValue fills later.
            if (aTransforms != null)
                r.AppendChild(aTransforms.createElement(doc));
            XmlElement dm = XmlSignatureUtil.createDs(doc, "DigestMethod");
            dm.SetAttribute("Algorithm", aDigestMethod.Url);
            r.AppendChild(dm);
            r.AppendChild(XmlSignatureUtil.createDs(doc, "DigestValue"));
            // Appended after any existing references, so getReference indexes follow the order of
            // addReference calls.
            mElement.AppendChild(r);
            return new Reference(r, mSignature);
        }
    }
}
