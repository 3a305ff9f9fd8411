// Stands in for iText 5's iTextSharp.text.pdf.security.ITSAInfoBouncyCastle.
using Org.BouncyCastle.Tsp;

namespace iTextSharp.text.pdf.security
{
    /// <summary>Told about each time-stamp token a client receives.</summary>
    public interface ITSAInfoBouncyCastle
    {
        void InspectTimeStampTokenInfo(TimeStampTokenInfo info);
    }
}
