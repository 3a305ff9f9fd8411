using System;
using System.IO;
using tr.gov.galrebex.renvevik.esya.api.crypto.alg;
using tr.gov.galrebex.renvevik.esya.api.signature;

namespace TalleZo.Validators
{
    /// <summary>
    /// Presents a precomputed digest as signable content for an external-signature check.
    /// </summary>
    public class PdfValidationDigestContent : Signable
    {
        byte[] _digestBytes;
        System.IO.Stream contentStream;

        public PdfValidationDigestContent(byte[] digestBytes)
        {
            // An empty array is rejected the same way as null.
            if (digestBytes == null || (digestBytes != null && digestBytes.Length < 1))
            {
                throw new ArgumentNullException(nameof(digestBytes));
            }

            _digestBytes = digestBytes;
        }

        #region Signable Implementation
        // underlying content of signature
        public System.IO.Stream getContent()
        {
            if (contentStream == null)
            {
                // Created once and reused, so repeated calls return the same stream at its current
                // position.
                contentStream = new System.IO.MemoryStream(_digestBytes);
            }


            return contentStream;

        }

        // digest of underlying content. if no content (in case of external signatures) can be null
        // DigestAlg: the message digest algorithm to use to calculate the digest if it does not exist.
        // if there already exists a digest, this is used to make a sanity check.
        public byte[] getDigest(DigestAlg aDigestAlg)
        {
            // The algorithm argument is ignored. The caller must pass a digest made with the
            // signature's own algorithm.
            return _digestBytes;
        }

        // URI of the underlying content. can be null.
        public string getURI()
        {
            return string.Empty;
        }

        public String getResourceName()
        {
            return string.Empty;
        }

        public String getMimeType()
        {
            return string.Empty;
        }

        public void closeContentStream()
        {
            if (contentStream != null)
                contentStream.Close();


        }
        #endregion Signable Implementation

    }
}
