using System.Collections.Generic;
using tr.gov.galrebex.renvevik.esya.api.asn.x509;
using tr.gov.galrebex.renvevik.esya.api.common.crypto;

namespace tr.gov.galrebex.renvevik.esya.api.smartcard.pkcs11
{
    /// <summary>
    /// A card of one card type with one session of its own. openSession while a session is open closes that one
    /// first; closeSession with none open does nothing. Signers from getSigner work while the session is open and
    /// logged in.
    /// </summary>
    public class P11SmartCard : IBaseSmartCard
    {
        private readonly SmartCard mCard;
        private long mSlotId;
        private long mSessionId;
        private bool mSessionOpen;

        public P11SmartCard(CardType aCardType)
        {
            mCard = new SmartCard(aCardType);
        }

        public void openSession(long aSlotId)
        {
            closeSession();
            mSessionId = mCard.openSession(aSlotId);
            mSlotId = aSlotId;
            mSessionOpen = true;
        }

        public void closeSession()
        {
            if (!mSessionOpen)
                return;
            mSessionOpen = false;
            mCard.closeSession(mSessionId);
        }

        public void login(string aPIN)
        {
            mCard.login(mSessionId, aPIN);
        }

        public void logout()
        {
            mCard.logout(mSessionId);
        }

        public byte[] getSerial()
        {
            return mCard.getTokenSerialNo(mSlotId);
        }

        public List<byte[]> getSignatureCertificates()
        {
            return mCard.getSignatureCertificates(mSessionId);
        }

        public List<byte[]> getEncryptionCertificates()
        {
            return mCard.getEncryptionCertificates(mSessionId);
        }

        public BaseSigner getSigner(ECertificate aCert, string aSignatureAlg)
        {
            return new SCSignerWithCertSerialNo(mCard, mSessionId, mSlotId, aCert.getSerialNumber().GetData(), aSignatureAlg);
        }
    }
}
