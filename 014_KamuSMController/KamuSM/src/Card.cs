/*
 * Gives each card job its own short session on the card in the first slot that SmartOp finds,
 * closing that session in a finally block whatever the job does. certificate only reads the first
 * signature certificate. withSigner also logs in before the job and logs out after it, so the job
 * runs while the card is logged in. Documents are fetched as raw bytes with WebClient. The
 * validation policy is read from the file named by the CertValidationPolicy appSetting.
 */
using System;
using System.Configuration;
using System.Net;
using tr.gov.galrebex.renvevik.esya.api.asn.x509;
using tr.gov.galrebex.renvevik.esya.api.certificate.validation.policy;
using tr.gov.galrebex.renvevik.esya.api.common;
using tr.gov.galrebex.renvevik.esya.api.common.crypto;
using tr.gov.galrebex.renvevik.esya.api.common.util.bag;
using tr.gov.galrebex.renvevik.esya.api.smartcard.pkcs11;

namespace KamuSM
{
    /// <summary>
    /// The card in the first terminal (a session for each job, closed after it), the documents
    /// fetched from their addresses, and the validation policy named by the appSettings key
    /// "CertValidationPolicy".
    /// </summary>
    internal static class Card
    {
        internal const string POLICY_SETTING = "CertValidationPolicy";

        internal static ECertificate certificate()
        {
            IBaseSmartCard card = open();
            try
            {
                // If the card has no signature certificate, this throws ESYAException and the
                // finally block still closes the session.
                return firstCertificate(card);
            }
            finally
            {
                card.closeSession();
            }
        }

        /// <summary>Logs in with the PIN and hands the card's certificate and signer to aJob.</summary>
        internal static T withSigner<T>(string aPin, Func<ECertificate, BaseSigner, T> aJob)
        {
            IBaseSmartCard card = open();
            try
            {
                ECertificate cert = firstCertificate(card);
                // The certificate is read before login. If the PIN is rejected here, only the
                // outer finally runs: logout is skipped but the session still closes.
                card.login(aPin);
                try
                {
                    // The signer uses RSA with SHA-256 over the first certificate. The job's
                    // result is returned after logout and session close.
                    return aJob(cert, card.getSigner(cert, Algorithms.SIGNATURE_RSA_SHA256));
                }
                finally
                {
                    card.logout();
                }
            }
            finally
            {
                card.closeSession();
            }
        }

        private static IBaseSmartCard open()
        {
            Pair<long, CardType> slotAndType = SmartOp.findCardTypeAndSlot();
            // The pair's second item is the card type used to build the PKCS#11 card, and its
            // first item is the slot the session opens on.
            IBaseSmartCard card = new P11SmartCard(slotAndType.getmObj2());
            card.openSession(slotAndType.getmObj1());
            return card;
        }

        private static ECertificate firstCertificate(IBaseSmartCard aCard)
        {
            var certs = aCard.getSignatureCertificates();
            if (certs.Count == 0)
                throw new ESYAException("Kartta imza sertifikası bulunmuyor");
            // Only the first certificate is used when the card holds several.
            return new ECertificate(certs[0]);
        }

        internal static byte[] download(string aUrl)
        {
            using (WebClient client = new WebClient())
                return client.DownloadData(aUrl);
        }

        internal static string policyPath()
        {
            string path = ConfigurationManager.AppSettings[POLICY_SETTING];
            // A missing setting and an empty one both fail here with the same message.
            if (string.IsNullOrEmpty(path))
                throw new ESYAException("Sertifika doğrulama politikası (" + POLICY_SETTING + ") ayarlarda yok");
            return path;
        }

        internal static ValidationPolicy policy()
        {
            return PolicyReader.readValidationPolicy(policyPath());
        }
    }
}
