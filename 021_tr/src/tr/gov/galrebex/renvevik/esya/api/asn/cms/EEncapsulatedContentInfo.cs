using Com.Objsys.Asn1.Runtime;
using Org.BouncyCastle.Asn1;
using tr.gov.galrebex.renvevik.esya.api.asn.x509;
using EncapsulatedContentInfo = tr.gov.galrebex.renvevik.esya.asn.cms.EncapsulatedContentInfo;

namespace tr.gov.galrebex.renvevik.esya.api.asn.cms
{
    /// <summary>
    /// Content type and optional content of a SignedData, over the generated
    /// EncapsulatedContentInfo. Content types are handed out and taken as BouncyCastle
    /// DerObjectIdentifier.
    /// </summary>
    public class EEncapsulatedContentInfo
    {
        private readonly EncapsulatedContentInfo mInfo;

        public EEncapsulatedContentInfo(EncapsulatedContentInfo aInfo)
        {
            mInfo = aInfo;
        }

        /// <summary>
        /// A null content gives an encapsulated content info without content (detached).
        /// </summary>
        public EEncapsulatedContentInfo(DerObjectIdentifier aContentType, byte[] aContent)
        {
            mInfo = new EncapsulatedContentInfo();
            mInfo.eContentType = AsnCoder.decode(new Asn1ObjectIdentifier(), aContentType.GetEncoded());
            if (aContent != null)
                mInfo.eContent = AsnCoder.decode(new Com.Objsys.Asn1.Runtime.Asn1OctetString(), new DerOctetString(aContent).GetEncoded());
        }

        public EncapsulatedContentInfo getObject()
        {
            return mInfo;
        }

        public DerObjectIdentifier getContentType()
        {
            return DerObjectIdentifier.GetInstance(AsnCoder.toBC(mInfo.eContentType));
        }

        /// <summary>
        /// The content octets, or null when the content is not encapsulated.
        /// </summary>
        public byte[] getContent()
        {
            return mInfo.eContent == null ? null : AsnCoder.octets(mInfo.eContent);
        }
    }
}
