/*
 * A Content that holds only a precomputed digest: getMessageDigest hands back the stored bytes,
 * and reading the content or a stream throws NotImplementedException.
 */
using System;
using System.IO;
using tr.gov.galrebex.renvevik.esya.api.cmssignature;

namespace TalleZo
{
    /// <summary>
    /// Content sınıfının bir extended hali.
    /// </summary>
    public class ContentFileDigest : Content
    {
        public ContentFileDigest(byte[] digestBytes)
        {
            try
            {
                // Any exception here is rethrown as a plain Exception with the original text
                // appended.
                var sq = new SignableDigestFromByteArray(digestBytes);
                SignableContent = sq;
            }
            catch (Exception e)
            {
                throw new Exception("Dosya yolu digest alınırken bir hata oluştu. -- " + e);
            }

        }
        internal class SignableDigestFromByteArray : ISignable
        {
            internal byte[] DigestBytes { get; set; }

            internal SignableDigestFromByteArray(byte[] digestBytes)
            {
                DigestBytes = digestBytes;
            }

            /// <summary>
            /// Marking the attribute with error set makes direct calls fail to compile, but calls
            /// through ISignable still compile and reach the throw.
            /// </summary>
            [Obsolete("Yalnızca özet bilgisi var, content'e erişemezsin", true)]
            public byte[] getContentData()
            {
                throw new NotImplementedException("Sadece ilgili dosyanın digest bilgisi bulunmakta content'e erişemezsiniz.");
            }

            [Obsolete("Yalnızca özet bilgisi var, content'e erişemezsin", true)]
            public Stream getAsInputStream()
            {
                throw new NotImplementedException("Sadece dosyanın digest bilgisi bulunmakta, dosya stream ine erişemezsiniz.");
            }

            /// <summary>
            /// The requested algorithm is ignored, so the stored digest must already match the
            /// algorithm the signer uses.
            /// </summary>
            public byte[] getMessageDigest(tr.gov.galrebex.renvevik.esya.api.crypto.alg.DigestAlg aDigestAlg)
            {
                return DigestBytes;
            }
        }
    }
}
