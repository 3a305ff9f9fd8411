/*
 * Chooses a signature algorithm name from a certificate's public key type and the requested
 * digest.
 */
using System;
using tr.gov.galrebex.renvevik.esya.api.asn.x509;
using tr.gov.galrebex.renvevik.esya.api.crypto.alg;
using tr.gov.galrebex.renvevik.esya.api.crypto.util;

namespace TalleZo
{
    public static class SignerUtil
    {
        public static string FindSignatureAlgorithm(ECertificate cert, DigestAlgorithms algorithm)
        {
            SignatureAlg pubAlgKeyAlg = SignatureAlg.fromAlgorithmIdentifier(cert.getPublicKeyAlgorithm()).getmObj1();
            string result = null;
            // RSA keys give "RSA-with-" plus the digest's text; ECDSA keys take the name the
            // library picks for the EC certificate; any other key type returns null.
            if (pubAlgKeyAlg.getAsymmetricAlg().Equals(AsymmetricAlg.RSA))
            {
                result = "RSA-with-" + algorithm.ToString();
            }
            else if (pubAlgKeyAlg.getAsymmetricAlg().Equals(AsymmetricAlg.ECDSA))
            {

                result = ECUtil.getConvenientECSignatureAlgForECCertificate(cert).ToString();
            }
            return result;
        }
    }
}
