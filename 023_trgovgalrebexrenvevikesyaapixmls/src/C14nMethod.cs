/*
 * Fixed set of the four canonicalisation algorithms named by the SignedXml URL constants:
 * inclusive and exclusive, each with and without comments. Instances are only made here, so
 * resolve maps an Algorithm attribute to one of them by exact string comparison, and one URI
 * always yields the same instance.
 */
using System.Security.Cryptography.Xml;

namespace tr.gov.galrebex.renvevik.esya.api.xmlsignature
{
    /// <summary>
    /// Canonicalisation method of a SignedInfo (or of a time-stamped element).
    /// </summary>
    public class C14nMethod
    {
        public static readonly C14nMethod INCLUSIVE = new C14nMethod(SignedXml.XmlDsigC14NTransformUrl);
        public static readonly C14nMethod INCLUSIVE_WITH_COMMENTS = new C14nMethod(SignedXml.XmlDsigC14NWithCommentsTransformUrl);
        public static readonly C14nMethod EXCLUSIVE = new C14nMethod(SignedXml.XmlDsigExcC14NTransformUrl);
        public static readonly C14nMethod EXCLUSIVE_WITH_COMMENTS = new C14nMethod(SignedXml.XmlDsigExcC14NWithCommentsTransformUrl);

        /// <summary>
        /// resolve searches this array, so a method added above must also be listed here or resolve
        /// will reject its URI.
        /// </summary>
        private static readonly C14nMethod[] sValues = { INCLUSIVE, INCLUSIVE_WITH_COMMENTS, EXCLUSIVE, EXCLUSIVE_WITH_COMMENTS };

        private readonly string mUrl;

        private C14nMethod(string aUrl)
        {
            mUrl = aUrl;
        }

        public string Url
        {
            get { return mUrl; }
        }

        /// <summary>
        /// An unknown URI throws XMLSignatureException.
        /// </summary>
        public static C14nMethod resolve(string aAlgorithmUri)
        {
            foreach (C14nMethod m in sValues)
            {
                // The match is ordinal and case-sensitive, so a URI that differs in case or has
                // extra whitespace throws.
                if (m.mUrl == aAlgorithmUri)
                    return m;
            }
            throw new XMLSignatureException("Desteklenmeyen kanonikleştirme yöntemi: " + aAlgorithmUri);
        }

        public override string ToString()
        {
            return mUrl;
        }
    }
}
