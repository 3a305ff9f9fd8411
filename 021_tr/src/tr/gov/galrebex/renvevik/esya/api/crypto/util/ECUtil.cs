using System;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Security;
using tr.gov.galrebex.renvevik.esya.api.asn.x509;
using tr.gov.galrebex.renvevik.esya.api.crypto.alg;

namespace tr.gov.galrebex.renvevik.esya.api.crypto.util
{
    public static class ECUtil
    {
        /// <summary>
        /// ECDSA with the digest that matches the curve size of the certificate's key: up to
        /// 256 bits SHA-256, up to 384 bits SHA-384, above that SHA-512. A key that is not an EC
        /// key throws ArgumentException.
        /// </summary>
        public static SignatureAlg getConvenientECSignatureAlgForECCertificate(ECertificate aCert)
        {
            ECPublicKeyParameters key = PublicKeyFactory.CreateKey(aCert.getSubjectPublicKeyInfoEncoded()) as ECPublicKeyParameters;
            if (key == null)
                throw new ArgumentException("Not an EC certificate");
            int fieldSize = key.Parameters.Curve.FieldSize;
            if (fieldSize <= 256)
                return SignatureAlg.ECDSA_SHA256;
            if (fieldSize <= 384)
                return SignatureAlg.ECDSA_SHA384;
            return SignatureAlg.ECDSA_SHA512;
        }
    }
}
