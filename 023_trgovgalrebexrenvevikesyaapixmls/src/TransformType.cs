using System.Security.Cryptography.Xml;

namespace tr.gov.galrebex.renvevik.esya.api.xmlsignature
{
    /// <summary>
    /// Reference transforms by URI. Reference processing also accepts the canonicalisation URIs
    /// of C14nMethod as transforms.
    /// </summary>
    public class TransformType
    {
        public static readonly TransformType ENVELOPED = new TransformType(SignedXml.XmlDsigEnvelopedSignatureTransformUrl);

        private readonly string mUrl;

        private TransformType(string aUrl)
        {
            mUrl = aUrl;
        }

        public string Url
        {
            get { return mUrl; }
        }
    }
}
