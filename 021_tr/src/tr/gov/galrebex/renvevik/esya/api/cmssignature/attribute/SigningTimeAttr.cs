using System;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Cms;
using tr.gov.galrebex.renvevik.esya.api.asn.cms;
using Attribute = Org.BouncyCastle.Asn1.Cms.Attribute;

namespace tr.gov.galrebex.renvevik.esya.api.cmssignature.attribute
{
    /// <summary>
    /// The signing-time attribute, with the time the caller gives (the API never takes "now"
    /// itself, so two passes over the same input sign the same bytes).
    /// </summary>
    public class SigningTimeAttr : IAttribute
    {
        public static readonly DerObjectIdentifier OID = CmsAttributes.SigningTime;

        private readonly DateTime? mTime;

        public SigningTimeAttr(DateTime? aTime)
        {
            mTime = aTime;
        }

        public DerObjectIdentifier getOID()
        {
            return OID;
        }

        public Asn1Encodable getValue()
        {
            return new Time(mTime.Value);
        }

        /// <summary>The time of a signing-time attribute read from a signature.</summary>
        public static DateTime? toTime(EAttribute aAttribute)
        {
            Attribute attribute = Attribute.GetInstance(Asn1Object.FromByteArray(aAttribute.getEncoded()));
            return Time.GetInstance(attribute.AttrValues[0]).ToDateTime();
        }
    }
}
