using Net.Pkcs11Interop.Common;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Math;
using tr.gov.galrebex.renvevik.esya.api.common.crypto;
using tr.gov.galrebex.renvevik.esya.api.crypto.alg;
using tr.gov.galrebex.renvevik.esya.api.crypto.util;

namespace tr.gov.galrebex.renvevik.esya.api.smartcard.pkcs11
{
    /// <summary>
    /// Signs on the card with the private key of the certificate that has this serial number, in a session that is
    /// logged in. sign() gets the bytes to be signed, digests them in software with the algorithm's digest and
    /// signs the digest on the card: RSA with CKM_RSA_PKCS over the DER DigestInfo, ECDSA with CKM_ECDSA, its r and s
    /// returned as a DER SEQUENCE of two INTEGERs.
    /// </summary>
    public class SCSignerWithCertSerialNo : BaseSigner
    {
        private readonly SmartCard mCard;
        private readonly long mSessionId;
        private readonly long mSlotId;
        private readonly byte[] mCertSerialNo;
        private readonly string mSignatureAlg;

        public SCSignerWithCertSerialNo(SmartCard aCard, long aSessionId, long aSlotId, byte[] aCertSerialNo, string aSignatureAlg)
        {
            mCard = aCard;
            mSessionId = aSessionId;
            mSlotId = aSlotId;
            mCertSerialNo = aCertSerialNo;
            mSignatureAlg = aSignatureAlg;
        }

        public byte[] sign(byte[] aData)
        {
            SignatureAlg alg = SignatureAlg.fromName(mSignatureAlg);
            byte[] digest = DigestUtil.digest(alg.getDigestAlg(), aData);
            if (alg.getAsymmetricAlg() == AsymmetricAlg.RSA)
            {
                byte[] digestInfo = new DigestInfo(new AlgorithmIdentifier(new DerObjectIdentifier(alg.getDigestAlg().getOID()), DerNull.Instance), digest).GetDerEncoded();
                return mCard.signWithCertificateKey(mSessionId, mCertSerialNo, CKM.CKM_RSA_PKCS, digestInfo);
            }
            byte[] rs = mCard.signWithCertificateKey(mSessionId, mCertSerialNo, CKM.CKM_ECDSA, digest);
            int half = rs.Length / 2;
            return new DerSequence(new DerInteger(new BigInteger(1, rs, 0, half)), new DerInteger(new BigInteger(1, rs, half, half))).GetDerEncoded();
        }

        public string getSignatureAlgorithmStr()
        {
            return mSignatureAlg;
        }

        public IAlgorithmParameterSpec getAlgorithmParameterSpec()
        {
            return null;
        }
    }
}
