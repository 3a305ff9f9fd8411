using tr.gov.galrebex.renvevik.esya.api.asn.cms;
using tr.gov.galrebex.renvevik.esya.api.asn.x509;
using TimeStampResp = tr.gov.galrebex.renvevik.esya.asn.pkixtsp.TimeStampResp;

namespace tr.gov.galrebex.renvevik.esya.api.asn.pkixtsp
{
    /// <summary>
    /// RFC 3161 TimeStampResp over the generated class.
    /// </summary>
    public class ETimeStampResponse
    {
        private readonly TimeStampResp mResponse;

        public ETimeStampResponse(TimeStampResp aResponse)
        {
            mResponse = aResponse;
        }

        public ETimeStampResponse(byte[] aEncoded)
            : this(AsnCoder.decode(new TimeStampResp(), aEncoded))
        { }

        public TimeStampResp getObject()
        {
            return mResponse;
        }

        /// <summary>
        /// The time-stamp token (a ContentInfo holding SignedData); null when the response has
        /// none.
        /// </summary>
        public EContentInfo getContentInfo()
        {
            return mResponse.timeStampToken == null ? null : new EContentInfo(mResponse.timeStampToken);
        }
    }
}
