using tr.gov.galrebex.renvevik.esya.api.asn.cms;
using tr.gov.galrebex.renvevik.esya.api.asn.pkixtsp;

namespace tr.gov.galrebex.renvevik.esya.api.signature.attribute
{
    /// <summary>Which signature part a time-stamp covers.</summary>
    public enum TimestampType
    {
        SIGNATURE_TIMESTAMP,
        CONTENT_TIMESTAMP,
        ARCHIVE_TIMESTAMP
    }

    /// <summary>
    /// A time-stamp token of a signature: the token (a SignedData) and its TSTInfo.
    /// </summary>
    public interface TimestampInfo
    {
        ESignedData getSignedData();

        ETSTInfo getTSTInfo();

        TimestampType getType();
    }
}
