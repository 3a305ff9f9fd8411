/*
 * Represents one smart card reader slot or HSM slot by pairing a slot index with a card type and a
 * PKCS#11 smart card object built for that type. Static methods list terminals from the connected
 * card readers or, once an HSM card type has been registered through SetHsmCardType, from that
 * HSM's slot list. The HSM type and the AlwaysUseHSM switch are static, so every caller shares
 * them, and the HSM type must be set before HSM slots are listed. Instance members open a session
 * on the stored index, read the signature certificates and close the session again, and Dispose
 * closes any session and drops the card object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using tr.gov.galrebex.renvevik.esya.api.asn.x509;
using tr.gov.galrebex.renvevik.esya.api.smartcard.config;
using tr.gov.galrebex.renvevik.esya.api.smartcard.pkcs11;
using tr.gov.galrebex.renvevik.esya.api.smartcard.util;

namespace TalleZo
{
    public class Terminal : IDisposable
    {
        /// <summary>
        /// Shared by all instances and set only by SetHsmCardType; it stays null until a library
        /// resolves to a known card type.
        /// </summary>
        private static CardType HsmCardType { get; set; }
        private CardType cardType;
        private P11SmartCard smartCard;
        internal Terminal(long index, CardType cardType)
        {
            Index = index;
            this.cardType = cardType;
            this.smartCard = new P11SmartCard(cardType);
        }
        /// <summary>
        /// ornek : 128767171578028|DALRARA
        /// </summary>
        public Terminal(string terminal)
        {
            var p = SmartOp.getSlotAndCardType(terminal);
            Index = p.getmObj1();
            this.cardType = p.getmObj2();
            this.smartCard = new P11SmartCard(cardType);
        }
        /// <summary>
        /// Akıllı kart okuyucuları, slotin veya aygıtın numaralandırılmış index değeri
        /// </summary>
        public long Index { get; set; }
        internal CardType.Application Application => cardType.getApplication();
        public string Name => cardType.getName();
        public string LibName { get { return cardType.getLibName(); } }

        public IBaseSmartCard SmartCard { get { return smartCard; } }

        public IEnumerable<Certificate> SignatureCertificates
        {
            get
            {
                IEnumerable<Certificate> result = null;
                // Opening the session is tried up to three times. Each failure lowers the count
                // and loops again, the third failure rethrows the last exception, and a success
                // breaks out at once.
                int tryCount = 3;
                do
                {
                    try
                    {
                        smartCard.openSession(this.Index);
                    }
                    catch (Exception)
                    {
                        tryCount--;
                        if (tryCount == 0)
                            throw;
                        else
                            continue;
                    }
                    break;
                } while (tryCount > 0);

                try
                {
                    result = smartCard.getSignatureCertificates().Select(x => new Certificate(new ECertificate(x), this.Index));
                }
                finally
                {
                    // The session is closed even when reading certificates throws, so each read
                    // opens its own new session.
                    smartCard.closeSession();
                }
                return result;
            }
        }

        public Certificate GetSignatureCertificate(string certSerial)
        {
            // Each call reopens a session and reads every certificate, and returns null when no
            // serial number matches exactly.
            return SignatureCertificates.FirstOrDefault(x => x.CertificateSerialNumber == certSerial);
        }
        [Obsolete("Dispose() metodunu kullan")]
        public void CleanSmartCard()
        {
            try
            {
                smartCard.closeSession();
            }
            catch(Exception) { }
            smartCard = null;
        }
        internal void SetSmartCard(CardType cardType)
        {
            this.smartCard = new P11SmartCard(cardType);
        }
        public static IEnumerable<Terminal> GetTerminals(bool isHsm = false)
        {
            // Either flag routes the call to the HSM slot list, which throws if no HSM type has
            // been set.
            if (isHsm || AlwaysUseHSM)
                return GetHsmSlots();
            string[] terminals = SmartOp.getCardTerminals();

            var result = new List<Terminal>();
            for (int i = 0; i < terminals.Length; i++)
                try
                {
                    // Each reader name is parsed into a slot index and a card type; a name that
                    // cannot be resolved is skipped silently, so the result may be shorter than
                    // the reader list or empty.
                    var slotInfo = SmartOp.getSlotAndCardType(terminals[i]);
                    var terminal = new Terminal(slotInfo.getmObj1(), slotInfo.getmObj2());
                    result.Add(terminal);
                }
                catch (Exception) { }
            return result;
        }
        
        public static bool AlwaysUseHSM { get; set; }

        public static void SetHsmCardType(string name, string libraryName)
        {
            var hsmCardType = new CardTypeConfig(name, libraryName, null, null, null);

            // The config is registered only when the library is not already known, and
            // registration errors are swallowed. The second lookup decides the outcome, so a
            // library that cannot be resolved leaves the previous HSM type in place.
            if(CardType.getCardType(libraryName) == CardType.UNKNOWN)
                try
                {
                    CardType.applyCardTypeConfig(new List<CardTypeConfig> { hsmCardType });
                }
                catch { }

            var cardType = CardType.getCardType(libraryName);
            if (cardType != CardType.UNKNOWN)
                HsmCardType = cardType;
        }
        /// <summary>
        /// HSM Kart tipi döndürür
        /// </summary>
        public static CardType GetHsmCardType()
        {
            if (HsmCardType != CardType.UNKNOWN)
                return HsmCardType;

            return null;
        }
        /// <summary>
        /// HSM slotları yoksa exception fırlatır
        /// </summary>
        public static IEnumerable<Terminal> GetHsmSlots()
        {
            if (HsmCardType == null) throw new NotImplementedException("HSM tipi belirlenmemiş! Öncelikle Terminal.SetHSMCardType aracılığı ile HSM tipi belirleyiniz.");
            // ToArray builds one Terminal per slot id right away, and all of them share the same
            // HSM card type.
            return new SmartCard(HsmCardType).getSlotList().Select(x => new Terminal(x, HsmCardType)).ToArray();
        }

        public static Terminal GetTerminalByIndex(long terminalIndex, bool isHsm = false)
        {
            // Lists every terminal of the chosen kind and returns null when none has the given
            // index.
            return GetTerminals(isHsm).Where(x => x.Index == terminalIndex).FirstOrDefault();
        }

        public void Dispose()
        {
            try
            {
                // smartCard is set to null in finally even when closing fails, so a second Dispose
                // skips the close.
                if (SmartCard != null)
                    smartCard.closeSession();
            }
            finally { smartCard = null; }
        }
    }
}
