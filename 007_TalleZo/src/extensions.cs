/*
 * Extension helpers that copy a stream into a MemoryStream and map DigestAlgorithms values to the
 * library's DigestAlg.
 */
using System.IO;
using DigestAlg = tr.gov.galrebex.renvevik.esya.api.crypto.alg.DigestAlg;

namespace TalleZo
{
    static class extensions
    {
        internal static void CopyTo(this Stream input, MemoryStream output)
        {
            // Copies in 16 KB chunks until Read returns 0, writing at the output's current
            // position.
            byte[] buffer = new byte[16 * 1024];
            int read;
            while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
            {
                output.Write(buffer, 0, read);
            }
        }


        internal static DigestAlg GetDigestAlgorithmObject(this DigestAlgorithms digestAlg)
        {
            string hashName = digestAlg.ToString();
            // SHA256 becomes SHA-256, while SHA1 has only four characters and stays unchanged.
            if (hashName.StartsWith("SHA") && hashName.Length > 4) hashName = "SHA-" + hashName.Substring(3);
            return tr.gov.galrebex.renvevik.esya.api.crypto.alg.DigestAlg.fromName(hashName);
        }

    }
}
