/*
 * Hashes a byte array or a stream using the digest algorithm a DigestAlg supplies. Each call takes
 * a fresh digest instance, and both paths share finish, which sizes the output to the algorithm,
 * for example 32 bytes for SHA-256.
 */
using System.IO;
using Org.BouncyCastle.Crypto;
using tr.gov.galrebex.renvevik.esya.api.crypto.alg;

namespace tr.gov.galrebex.renvevik.esya.api.crypto.util
{
    public static class DigestUtil
    {
        public static byte[] digest(DigestAlg aAlg, byte[] aData)
        {
            IDigest digest = aAlg.createDigest();
            digest.BlockUpdate(aData, 0, aData.Length);
            return finish(digest);
        }

        /// <summary>
        /// Reads the stream from its current position to its end; the stream is left open.
        /// </summary>
        public static byte[] digestStream(DigestAlg aAlg, Stream aStream)
        {
            IDigest digest = aAlg.createDigest();
            // The stream is read in 16 KiB chunks, so memory use stays the same for any stream
            // length. A read that returns zero ends the loop.
            byte[] buffer = new byte[16 * 1024];
            int read;
            while ((read = aStream.Read(buffer, 0, buffer.Length)) > 0)
            {
                digest.BlockUpdate(buffer, 0, read);
            }
            return finish(digest);
        }

        private static byte[] finish(IDigest aDigest)
        {
            byte[] result = new byte[aDigest.GetDigestSize()];
            aDigest.DoFinal(result, 0);
            return result;
        }
    }
}
