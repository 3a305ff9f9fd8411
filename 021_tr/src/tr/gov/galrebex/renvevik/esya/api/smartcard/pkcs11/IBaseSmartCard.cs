using System.Collections.Generic;
using tr.gov.galrebex.renvevik.esya.api.asn.x509;
using tr.gov.galrebex.renvevik.esya.api.common.crypto;

namespace tr.gov.galrebex.renvevik.esya.api.smartcard.pkcs11
{
    /// <summary>
    /// A card that keeps one open session itself: open it on a slot, log in, read certificates, take a signer.
    /// </summary>
    public interface IBaseSmartCard
    {
        void openSession(long aSlotId);

        void closeSession();

        void login(string aPIN);

        void logout();

        byte[] getSerial();

        List<byte[]> getSignatureCertificates();

        List<byte[]> getEncryptionCertificates();

        BaseSigner getSigner(ECertificate aCert, string aSignatureAlg);
    }
}
