using tr.gov.galrebex.renvevik.esya.api.asn.x509;
using tr.gov.galrebex.renvevik.esya.api.common.crypto;
using tr.gov.galrebex.renvevik.esya.api.crypto.alg;
using tr.gov.galrebex.renvevik.esya.api.crypto.util;

namespace tr.gov.galrebex.renvevik.esya.api.infra.mobile
{
    /// <summary>
    /// A BaseSigner whose key is on the subscriber's phone: sign() takes the digest of the
    /// to-be-signed bytes (with the digest algorithm of the signing algorithm) and has the
    /// connector sign it in SIGNHASH mode. The certificate may be null.
    /// </summary>
    public class MobileSigner : BaseSigner
    {
        private readonly MSSPClientConnector mConnector;
        private readonly UserIdentifier mUserID;
        private readonly ECertificate mSigningCert;
        private readonly string mInformativeText;
        private readonly string mSigningAlg;
        private readonly IAlgorithmParameterSpec mParams;

        public MobileSigner(MSSPClientConnector aConnector, UserIdentifier aUserID, ECertificate aSigningCert, string aInformativeText, string aSigningAlg)
            : this(aConnector, aUserID, aSigningCert, aInformativeText, aSigningAlg, null)
        { }

        public MobileSigner(MSSPClientConnector aConnector, UserIdentifier aUserID, ECertificate aSigningCert, string aInformativeText, string aSigningAlg, IAlgorithmParameterSpec aParams)
        {
            mConnector = aConnector;
            mUserID = aUserID;
            mSigningCert = aSigningCert;
            mInformativeText = aInformativeText;
            mSigningAlg = aSigningAlg;
            mParams = aParams;
        }

        public byte[] sign(byte[] aData)
        {
            DigestAlg digestAlg = SignatureAlg.fromName(mSigningAlg).getDigestAlg() ?? DigestAlg.SHA256;
            byte[] digest = DigestUtil.digest(digestAlg, aData);
            return mConnector.sign(digest, SigningMode.SIGNHASH, mUserID, mSigningCert, mInformativeText, mSigningAlg, mParams);
        }

        public string getSignatureAlgorithmStr()
        {
            return mSigningAlg;
        }

        public IAlgorithmParameterSpec getAlgorithmParameterSpec()
        {
            return mParams;
        }
    }
}
