// Stands in for iText 5's iTextSharp.text.pdf.security.LtvTimestamp: a document time-stamp
// (ETSI.RFC3161) over the port's signature appearance (PreClose / RangeStream / Close).
using System;
using System.IO;
using System.util;
using Org.BouncyCastle.Crypto;

namespace iTextSharp.text.pdf.security
{
    /// <summary>
    /// Reserves contentEstimated*2+2 bytes for /Contents (4096 gives 8194: two hex digits per byte
    /// and brackets), digests the byte range, gets the TSA's token over it and writes it
    /// zero-padded.
    /// </summary>
    public static class LtvTimestamp
    {
        /// <summary>Adds an invisible field signatureName whose /Contents is a time-stamp token over the byte range.</summary>
        public static void Timestamp(PdfSignatureAppearance sap, ITSAClient tsa, string signatureName)
        {
            int contentEstimated = tsa.GetTokenSizeEstimate();
            sap.SetVisibleSignature(new Rectangle(0, 0, 0, 0), 1, signatureName);
            PdfDictionary dic = new PdfDictionary(new PdfName("DocTimeStamp"));
            dic.Put(PdfName.Filter, PdfName.AdobePpklite);
            dic.Put(PdfName.Subfilter, new PdfName("ETSI.RFC3161"));
            sap.CryptoDictionary = dic;
            NullValueDictionary<PdfName, int> exclusions = new NullValueDictionary<PdfName, int>();
            exclusions[PdfName.Contents] = contentEstimated * 2 + 2;
            sap.PreClose(exclusions);

            IDigest digest = tsa.GetMessageDigest();
            Stream data = sap.GetRangeStream();
            byte[] buffer = new byte[4096];
            int n;
            while ((n = data.Read(buffer, 0, buffer.Length)) > 0)
                digest.BlockUpdate(buffer, 0, n);
            byte[] imprint = new byte[digest.GetDigestSize()];
            digest.DoFinal(imprint, 0);

            byte[] token = tsa.GetTimeStampToken(imprint);
            if (contentEstimated + 2 < token.Length)
                throw new IOException("Not enough space for the time-stamp token");
            byte[] padded = new byte[contentEstimated];
            Array.Copy(token, 0, padded, 0, token.Length);
            PdfDictionary update = new PdfDictionary();
            update.Put(PdfName.Contents, new PdfString(padded).SetHexWriting(true));
            sap.Close(update);
        }
    }
}
