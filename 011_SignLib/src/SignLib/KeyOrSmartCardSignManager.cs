using tr.gov.galrebex.renvevik.esya.api.asn.x509;
using tr.gov.galrebex.renvevik.esya.api.cmssignature.example.util;
using tr.gov.galrebex.renvevik.esya.api.common.crypto;

namespace SignLib
{
    /// <summary>
    /// One access point for signing with the key on the card (KEY-İmza token or smart card) in the
    /// first terminal: its signature certificate and a signer over it, through SmartCardManager.
    /// Qualified certificates only when Constants.WORK_ONLY_WITH_QUALIFIED_CERTS; the PIN is
    /// Constants.SMART_CARD_PIN unless the card is already logged in through SmartCardManager.
    /// </summary>
    public class KeyOrSmartCardSignManager
    {
        private static readonly KeyOrSmartCardSignManager sInstance = new KeyOrSmartCardSignManager();

        public static KeyOrSmartCardSignManager Instance
        {
            get { return sInstance; }
        }

        public ECertificate getSigningCertificate()
        {
            return SmartCardManager.getInstance().getSignatureCertificate(Constants.WORK_ONLY_WITH_QUALIFIED_CERTS, false);
        }

        public BaseSigner getSigner(ECertificate aCertificate)
        {
            return SmartCardManager.getInstance().getSigner(Constants.SMART_CARD_PIN, aCertificate);
        }
    }
}
