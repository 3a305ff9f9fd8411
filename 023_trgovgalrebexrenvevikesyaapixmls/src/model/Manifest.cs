/*
 * Wraps a ds:Reference list element and hands out Reference objects for its ds:Reference children,
 * each tied to the owning signature so that its digest can be computed. Nothing is cached:
 * ReferenceCount and getReference rescan the element on each call, so references added through the
 * element are seen at once.
 */
using System.Collections.Generic;
using System.Xml;

namespace tr.gov.galrebex.renvevik.esya.api.xmlsignature.model
{
    /// <summary>
    /// A list of ds:Reference elements (here: the one of a SignedInfo).
    /// </summary>
    public class Manifest
    {
        protected readonly XmlElement mElement;
        internal readonly XMLSignature mSignature;

        internal Manifest(XmlElement aElement, XMLSignature aSignature)
        {
            mElement = aElement;
            mSignature = aSignature;
        }

        internal XmlElement Element
        {
            get { return mElement; }
        }

        internal List<XmlElement> referenceElements()
        {
            return XmlSignatureUtil.children(mElement, XmlSignatureUtil.NS_DS, "Reference");
        }

        public int ReferenceCount
        {
            get { return referenceElements().Count; }
        }

        public Reference getReference(int aIndex)
        {
            // An index outside 0 to ReferenceCount-1 throws from the list indexer; each call
            // returns a new wrapper over the same element.
            return new Reference(referenceElements()[aIndex], mSignature);
        }
    }
}
