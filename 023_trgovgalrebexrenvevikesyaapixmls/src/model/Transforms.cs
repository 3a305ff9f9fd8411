/*
 * Collects Transform entries in the order they are added and writes them out as one ds:Transforms
 * element; Reference.calculateDigest applies them in that same order.
 */
using System.Collections.Generic;
using System.Xml;

namespace tr.gov.galrebex.renvevik.esya.api.xmlsignature.model
{
    public class Transforms
    {
        private readonly List<Transform> mTransforms = new List<Transform>();

        public Transforms(Context aContext)
        { }

        public void addTransform(Transform aTransform)
        {
            mTransforms.Add(aTransform);
        }

        /// <summary>
        /// Each call builds a new element in aDoc from the current list, so entries added
        /// afterwards do not reach elements already made.
        /// </summary>
        internal XmlElement createElement(XmlDocument aDoc)
        {
            XmlElement e = XmlSignatureUtil.createDs(aDoc, "Transforms");
            foreach (Transform t in mTransforms)
            {
                XmlElement te = XmlSignatureUtil.createDs(aDoc, "Transform");
                te.SetAttribute("Algorithm", t.Algorithm);
                e.AppendChild(te);
            }
            return e;
        }
    }
}
