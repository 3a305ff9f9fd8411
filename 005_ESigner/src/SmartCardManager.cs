/*
 * Keeps one shared SmartCardManager that lists readable cards, the signing certificates on each,
 * and an open PKCS#11 session on the selected card. The private constructor reads every terminal,
 * opening a session only long enough to collect certificates that are qualified or for which
 * isMaliMuhurCertificate is true. GetInstance returns the cached manager or rebuilds it when a
 * reader was added, the card was removed or the token serial differs, and it selects a card when
 * the index changes. GetSigner and Logout use the session that selection opened, and Destroy
 * closes it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using iaik.pkcs.pkcs11.wrapper;
using log4net;
using tr.gov.galrebex.renvevik.esya.api.asn.x509;
using tr.gov.galrebex.renvevik.esya.api.common.crypto;
using tr.gov.galrebex.renvevik.esya.api.common.util;
using tr.gov.galrebex.renvevik.esya.api.common.util.bag;
using tr.gov.galrebex.renvevik.esya.api.crypto.alg;
using tr.gov.galrebex.renvevik.esya.api.signature.util;
using tr.gov.galrebex.renvevik.esya.api.smartcard.pkcs11;
using tr.gov.galrebex.renvevik.esya.api.smartcard.util;
using cardType = tr.gov.galrebex.renvevik.esya.api.smartcard.pkcs11.CardType;

namespace ESigner
{
    public class SmartCardManager
    {
        #region Logger
        private static readonly ILog Logger =
            LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        #endregion


        #region Variables
        /// <summary>
        /// The shared instance; GetInstance, Destroy and Reset replace or clear it.
        /// </summary>
        private static SmartCardManager _scManager;
        /// <summary>
        /// Number of terminals present at construction, counting ones skipped because their card
        /// couldn't be read; GetInstance compares it with the current count to notice an added
        /// reader.
        /// </summary>
        private readonly int _slotCount;
        private string _serialNumber;
        private SmartCard _baseSmartCard;
        /// <summary>
        /// Signer built by GetSigner, reused while the algorithm matches and cleared by Logout.
        /// </summary>
        protected BaseSigner Signer;
        /// <summary>
        /// Only terminals whose slot and card type were read end up here, so a reader index points
        /// into this array and not into the terminal list.
        /// </summary>
        private readonly SmartCardInfo[] _smartCards;
        private SmartCardInfo _smartCard;
        #endregion


        #region Public Functions
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static SmartCardManager GetInstance(int readerIndex)
        {
            // An index of -1 forces a fresh manager. A fresh manager is returned before any card
            // is selected, because _readerIndex starts at -1. A card is selected on a later call
            // whose index differs from the selected one.
            if (_scManager == null || readerIndex == -1)
            {
                _scManager = new SmartCardManager();
                return _scManager;
            }
            // Only a rise in the terminal count causes a rebuild here. The recursive
            // GetInstance(-1) calls below re-enter this synchronized method on the same thread,
            // which the monitor allows.
            try
            {
                // Kart takiliydi ikinci kez takilirsa sifirlanmasi isin gerekli
                if (_scManager.GetSlotCount() < SmartOp.getCardTerminals().Length)
                {
                    Logger.Debug("New card pluged in to system");
                    _scManager = null;
                    return GetInstance(-1);
                }

                //kart okuyucu degismis ise
                if (readerIndex != _scManager.GetReaderIndex())
                {
                    var serial = "";
                    try
                    {
                        // SelectSmartCard closes any earlier session, opens one on the new slot
                        // and stores the slot's serial; the serial is then read again from that
                        // slot and compared. An index past the end of _smartCards throws
                        // IndexOutOfRangeException, which is not caught here.
                        _scManager.SelectSmartCard(readerIndex);
                        serial = StringUtil.ToString(_scManager.GetBasicSmartCard().
                            getTokenSerialNo(_scManager._smartCards[readerIndex].Slot));
                    }
                    catch (SmartCardException)
                    {
                        Logger.Debug("Card removed");
                        _scManager = null;
                        return GetInstance(-1);
                    }

                    if (!_scManager.GetSelectedSerialNumber().Equals(serial))
                    {
                        Logger.Debug("Serial number changed. New card is placed to system");
                        _scManager = null;
                        return GetInstance(-1);
                    }
                }

                return _scManager;
            }
            catch (SmartCardException)
            {
                _scManager = null;
                throw;
            }
            finally
            {
                // Runs after every outcome of the try block and releases any context that
                // ESSmart.Init established; ESSmart.Destroy does nothing when no context is held.
                // The new-instance return above lies outside the try and skips this.
                ESSmart.Destroy();
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public BaseSigner GetSigner(string aCardPin, ECertificate aCert, string algoritm)
        {
            // The cache check looks only at the algorithm: "SHA-256" becomes "SHA256" and must
            // appear in the cached signer's algorithm string. A cached Signer is therefore
            // returned for any aCert until Logout clears it.
            if (Signer != null && Signer.getSignatureAlgorithmStr().Contains(algoritm.Replace("-", "")))
                return Signer;

            // Needs a card already selected through GetInstance, because sessionId and _smartCard
            // come from SelectSmartCard; the PIN logs in on that session.
            _baseSmartCard.login(sessionId, aCardPin);

            // Yeni akilli kartlar serial No + labelname yerine serialnumber ile eslestirme yapmaktadir
            Signer = new SCSignerWithCertSerialNo(_baseSmartCard, sessionId, _smartCard.Slot,
                aCert.getSerialNumber().GetData(), algoritm);
            return Signer;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public static PfxSigner GetPfxSigner(string pfxFile, string pfxPass, string algoritm)
        {
            PfxSigner signer = null;
            //Initialize signer with PFX contents
            if (algoritm.Equals(DigestAlg.SHA224.getName()))
            {
                signer = new PfxSigner(SignatureAlg.RSA_SHA224.getName(), pfxFile, pfxPass);
            }
            else if (algoritm.Equals(DigestAlg.SHA256.getName()))
            {
                signer = new PfxSigner(SignatureAlg.RSA_SHA256.getName(), pfxFile, pfxPass);
            }
            else if (algoritm.Equals(DigestAlg.SHA384.getName()))
            {
                signer = new PfxSigner(SignatureAlg.RSA_SHA384.getName(), pfxFile, pfxPass);
            }
            else if (algoritm.Equals(DigestAlg.SHA512.getName()))
            {
                signer = new PfxSigner(SignatureAlg.RSA_SHA512.getName(), pfxFile, pfxPass);
            }
            return signer;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void Logout()
        {
            try
            {
                // Any logout failure is swallowed, and Signer is always cleared, so the next
                // GetSigner logs in again.
                _baseSmartCard.logout(sessionId);
            }
            catch (Exception)
            {
                //ignored, we dont care
            }
            finally
            {
                Signer = null;
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public ECertificate GetSignatureCertificate(int index)
        {
            return _smartCard.GetCertificate(index);
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public ECertificate[] SelectSmartCard()
        {
            return _smartCard.GetCertificates();
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        private void SelectSmartCard(int index)
        {
            // The old session is closed only when a card was selected before; a newly built
            // manager holds no open session, because the constructor closes every session it
            // opens.
            if (_baseSmartCard != null && _smartCard != null)
            {
                _baseSmartCard.closeSession(sessionId);
            }
            _smartCard = _smartCards[index];
            _baseSmartCard = new SmartCard(_smartCard.Type);
            sessionId = _baseSmartCard.openSession(_smartCard.Slot);
            _serialNumber = tr.gov.galrebex.renvevik.esya.api.common.util.StringUtil.ToString(
                        _baseSmartCard.getTokenSerialNo(_smartCard.Slot));
            _readerIndex = index;
        }
        #endregion

        #region Internal Functions
        private string GetSelectedSerialNumber()
        {
            return _serialNumber;
        }

        private int GetSlotCount()
        {
            return _slotCount;
        }

        private int GetReaderIndex()
        {
            return _readerIndex;
        }

        public SmartCard GetBasicSmartCard()
        {
            return _baseSmartCard;
        }

        public SmartCardInfo[] GetSmartCards()
        {
            return _smartCards;
        }
        #endregion


        #region Private Variables
        private int _readerIndex = -1;
        private long sessionId = -1;
        #endregion


        #region Constructor
        private SmartCardManager()
        {
            try
            {
                Logger.Debug("New SmartCardManager will be created");
                string[] terminalList = null;
                try
                {
                    // An exception here is only logged and leaves terminalList null, which is then
                    // reported the same way as having no readers.
                    terminalList = SmartOp.getCardTerminals();
                }
                catch (Exception e)
                {
                    Logger.Debug(e.StackTrace);
                }

                if (terminalList == null || terminalList.Length == 0)
                {
                    throw new SmartCardException("Bilgisayarınıza takılı akıllı kart okuyucu bulunamadı");
                }
                Logger.Debug("Kart okuyucu sayısı: " + terminalList.Length);
                List<SmartCardInfo> list = new List<SmartCardInfo>();
                foreach (string terminal in terminalList)
                {
                    try
                    {
                        Logger.Debug("Terminal: " + terminal);
                        var sci = new SmartCardInfo();
                        sci.TerminalName = terminal;
                        Pair<long, cardType> pair = null;
                        try
                        {
                            // A terminal whose slot or card type can't be read is logged and
                            // skipped; continue still runs the finally below, where _baseSmartCard
                            // is null at that point.
                            pair = SmartOp.getSlotAndCardType(terminal);
                            Logger.Debug("Terminal: " + terminal +
                                         " Slot: " + Convert.ToString(pair.getmObj1()) +
                                         " Type: " + pair.getmObj2().getName());
                            sci.Slot = pair.getmObj1();
                            sci.Type = pair.getmObj2();
                        }
                        catch (Exception e)
                        {
                            Logger.Error("Terminal bilgisi okunurken hata oluştu, Terminal: " + terminal, e);
                            continue;
                        }

                        _baseSmartCard = new SmartCard(pair.getmObj2());
                        try
                        {
                            // A failed openSession ends the whole construction with a plain
                            // Exception, which the PKCS11Exception and IOException handlers below
                            // don't catch.
                            sessionId = _baseSmartCard.openSession(pair.getmObj1());
                        }
                        catch (Exception e)
                        {
                            _baseSmartCard = null;
                            Logger.Error("Akıllı kart okunurken hata oluştu," +
                                         "Terminal: " + terminal +
                                         " Slot: " + Convert.ToString(pair.getmObj1()) +
                                         " Type: " + pair.getmObj2().getName(), e);

                            throw new Exception("Akıllı kart okunurken hata oluştu. Lütfen kartınızı çkarıp yeniden takıp, bir süre bekledikten sonra tekrar deneyiniz");
                        }
                        var certificates = _baseSmartCard.getSignatureCertificates(sessionId);

                        foreach (byte[] certificate in certificates)
                        {
                            ECertificate cert = new ECertificate(certificate);
                            // Certificates that are neither qualified nor flagged by
                            // isMaliMuhurCertificate are dropped, so a card can produce an entry
                            // with no certificates.
                            if (cert.isQualifiedCertificate())
                            {
                                sci.AddCertificate(cert);
                            }
                            else if (cert.isMaliMuhurCertificate())
                            {
                                sci.AddCertificate(cert);
                            }
                        }

                        list.Add(sci);
                    }
                    finally
                    {
                        if (_baseSmartCard != null)
                        {
                            // Closing here leaves no session open after construction; the session
                            // used for signing is opened later by SelectSmartCard.
                            _baseSmartCard.closeSession(sessionId);
                            _baseSmartCard = null;
                        }
                    }
                }

                _slotCount = terminalList.Length;
                _smartCards = list.ToArray();
            }
            catch (PKCS11Exception e)
            {
                throw new SmartCardException("Pkcs11 exception", e);
            }
            catch (System.IO.IOException e)
            {
                throw new SmartCardException("Smart Card IO exception", e);
            }
            finally
            {
                ESSmart.Destroy();
            }
        }
        #endregion


        #region Destructor
        public void Destroy()
        {
            // Closes the selected session, ignoring errors, and clears the shared instance so that
            // the next GetInstance builds a new manager.
            if (_baseSmartCard != null)
            {
                try
                {
                    _baseSmartCard.closeSession(sessionId);
                }
                catch (Exception)
                {
                    //ignored, we dont care
                }
                finally
                {
                    _baseSmartCard = null;
                }
            }
            _scManager = null;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public static void Reset()
        {
            // Clears the shared instance without closing its session, unlike Destroy.
            _scManager = null;
        }
        #endregion
    }
}
