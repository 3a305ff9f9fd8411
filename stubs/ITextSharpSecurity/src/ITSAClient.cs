// Stands in for iText 5's iTextSharp.text.pdf.security.ITSAClient (the port's ITsaClient has another shape).
using Org.BouncyCastle.Crypto;

namespace iTextSharp.text.pdf.security
{
    /// <summary>An RFC 3161 time-stamp authority as iText 5 asks it for tokens.</summary>
    public interface ITSAClient
    {
        /// <summary>Room to reserve in the PDF for a token (bytes).</summary>
        int GetTokenSizeEstimate();

        /// <summary>The digest to make the imprint with.</summary>
        IDigest GetMessageDigest();

        /// <summary>The DER time-stamp token for the imprint.</summary>
        byte[] GetTimeStampToken(byte[] imprint);
    }
}
