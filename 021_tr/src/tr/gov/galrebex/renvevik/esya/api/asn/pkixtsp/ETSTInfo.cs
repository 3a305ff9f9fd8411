using System;
using Org.BouncyCastle.Asn1;
using tr.gov.galrebex.renvevik.esya.api.asn.x509;
using TSTInfo = tr.gov.galrebex.renvevik.esya.asn.pkixtsp.TSTInfo;

namespace tr.gov.galrebex.renvevik.esya.api.asn.pkixtsp
{
    /// <summary>
    /// RFC 3161 TSTInfo over the generated class.
    /// </summary>
    public class ETSTInfo
    {
        private readonly TSTInfo mInfo;

        public ETSTInfo(TSTInfo aInfo)
        {
            mInfo = aInfo;
        }

        public ETSTInfo(byte[] aEncoded)
            : this(AsnCoder.decode(new TSTInfo(), aEncoded))
        { }

        public TSTInfo getObject()
        {
            return mInfo;
        }

        /// <summary>
        /// genTime of the token, in local time.
        /// </summary>
        public DateTime getTime()
        {
            return Asn1GeneralizedTime.GetInstance(AsnCoder.toBC(mInfo.genTime)).ToDateTime().ToLocalTime();
        }
    }
}
