/*
 * Navigates a xades:QualifyingProperties element and creates its signed and unsigned containers on
 * demand. The SignedSignatureProperties property adds SignedProperties and
 * SignedSignatureProperties when missing, while the SignedProperties accessor only looks and
 * returns null when absent. getUnsignedSignatureProperties creates UnsignedProperties and
 * UnsignedSignatureProperties only when asked to. The Context is handed on to each
 * SignedSignatureProperties it returns.
 */
using System.Xml;

namespace tr.gov.galrebex.renvevik.esya.api.xmlsignature.model.xades
{
    /// <summary>
    /// xades:QualifyingProperties of a signature.
    /// </summary>
    public class QualifyingProperties
    {
        private readonly XmlElement mElement;
        private readonly Context mContext;

        internal QualifyingProperties(XmlElement aElement, Context aContext)
        {
            mElement = aElement;
            mContext = aContext;
        }

        internal XmlElement Element
        {
            get { return mElement; }
        }

        public SignedSignatureProperties SignedSignatureProperties
        {
            get
            {
                // Reading this property can change the document, because a missing
                // SignedProperties is added here.
                XmlElement signedProperties = XmlSignatureUtil.childOrCreate(mElement, XmlSignatureUtil.NS_XADES, "SignedProperties");
                XmlElement ssp = XmlSignatureUtil.child(signedProperties, XmlSignatureUtil.NS_XADES, "SignedSignatureProperties");
                if (ssp == null)
                {
                    ssp = XmlSignatureUtil.createXades(mElement.OwnerDocument, "SignedSignatureProperties");
                    // Prepended because SignedSignatureProperties comes first inside
                    // SignedProperties, ahead of any SignedDataObjectProperties.
                    signedProperties.PrependChild(ssp);
                }
                return new SignedSignatureProperties(ssp, mContext);
            }
        }

        internal XmlElement SignedProperties
        {
            get { return XmlSignatureUtil.child(mElement, XmlSignatureUtil.NS_XADES, "SignedProperties"); }
        }

        /// <summary>
        /// xades:UnsignedProperties/xades:UnsignedSignatureProperties, made when asked for.
        /// </summary>
        internal XmlElement getUnsignedSignatureProperties(bool aCreate)
        {
            XmlElement unsigned = XmlSignatureUtil.child(mElement, XmlSignatureUtil.NS_XADES, "UnsignedProperties");
            // With aCreate false nothing is added, and the result is null when either level is
            // missing.
            if (unsigned == null && !aCreate)
                return null;
            if (unsigned == null)
            {
                unsigned = XmlSignatureUtil.createXades(mElement.OwnerDocument, "UnsignedProperties");
                // Appended, so UnsignedProperties follows SignedProperties in the schema's order.
                mElement.AppendChild(unsigned);
            }
            XmlElement usp = XmlSignatureUtil.child(unsigned, XmlSignatureUtil.NS_XADES, "UnsignedSignatureProperties");
            if (usp == null && aCreate)
            {
                usp = XmlSignatureUtil.createXades(mElement.OwnerDocument, "UnsignedSignatureProperties");
                unsigned.AppendChild(usp);
            }
            return usp;
        }
    }
}
