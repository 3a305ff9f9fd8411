/*
 * Finds the signing certificate on a PKCS#11 smart card and signs with it. Static properties hold
 * the PIN, the licence path, the test or live choice, and the card and certificate that were
 * found; the other methods and the web service clients read them. SertifikaBul2 loads the licence
 * and takes the terminal and slot either from the first terminal (COM calls) or from the
 * TelroNex.EDefterClient settings. It then opens a session and records the card together with the
 * last signature or encryption certificate on it. Imzala later logs in on that card and signs raw
 * bytes, so SertifikaBul2 must run first. ImzasizVeriImzala instead builds CAdES-BES signed data
 * through SmartCardManager. selectCertificate filters a card's certificates by qualified status,
 * and MaliMuhurTipiToCardType maps the TMaliMuhurTipi setting to a CardType.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.IO;
using tr.gov.galrebex.renvevik.esya.api.cmssignature.attribute;
using tr.gov.galrebex.renvevik.esya.api.cmssignature.signature;
using tr.gov.galrebex.renvevik.esya.api.smartcard.pkcs11;
using tr.gov.galrebex.renvevik.esya.api.smartcard.pkcs11.exceptions;
using tr.gov.galrebex.renvevik.esya.api.cmssignature.example.util;
using tr.gov.galrebex.renvevik.esya.api.cmssignature.crypto;
using tr.gov.galrebex.renvevik.esya.api.cmssignature;
using tr.gov.galrebex.renvevik.esya.api.asn.x509;
using System.Security.Cryptography.X509Certificates;
using tr.gov.galrebex.renvevik.esya.api.common.crypto;
using tr.gov.galrebex.renvevik.esya.api.common.util.bag;
using tr.gov.galrebex.renvevik.esya.api.cades.example.testconstants;
using tr.gov.galrebex.renvevik.esya.api.cmssignature.validation;
using tr.gov.galrebex.renvevik.esya.api.cmssignature.validation.report;
using tr.gov.galrebex.renvevik.esya.api.cmssignature.validation.policy;
using tr.gov.galrebex.renvevik.esya.api.asn.esya;
using tr.gov.galrebex.renvevik.esya.api.common.crypto.Util;
using TelroNex;
using MaliMuhurHelper;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Security.Tests")]

namespace ZenlaNia
{
    #region ImzalamaIslemleri
    /// <summary>
    /// All state is static, so one signing context is shared by every caller in the process.
    /// </summary>
    internal static class ImzalamaIslemleri
    {
        /// <summary>
        /// Passed to the card login in Imzala and to SmartCardManager.getSigner in
        /// ImzasizVeriImzala and ImzaSertifikasi, so it must be set before any of them runs.
        /// </summary>
        internal static string SmartCardPin { get; set; }
        internal static string ImzalanacakVeri { get; set; }
        internal static string ImzalanananVeri { get; set; }
        internal static string GonderilecekDosyaAdi { get; set; }
        internal static string GonderilecekDosyaTamYoluveAdi { get; set; }
        internal static string AlinacakDosyaId { get; set; }
        internal static string AlinicakDosyaninYeri { get; set; }
        /// <summary>
        /// Path of the licence XML. SertifikaBul2 reads the whole file into memory and hands it to
        /// LicenseUtil.setLicenseXml on each call, unless LisansTestIcinGecildi is set.
        /// </summary>
        public static string LisansDosyasiAdi { get; set; }
        /// <summary>
        /// Read by the EDefterWSService constructor: exactly "Test" selects the EDefterWsTestUrl
        /// setting, and any other value, null included, selects EDefterWsCanliUrl.
        /// </summary>
        internal static string TestOrCanli { get; set; }
        /// <summary>
        /// Test-only (visible to Security.Tests alone): the jobs start behind the licence check, since the API
        /// refuses every licence file.
        /// </summary>
        internal static bool LisansTestIcinGecildi { get; set; }
        /// <summary>
        /// The card (its session left open) and the certificate that SertifikaBul2 found last: the WS-Security
        /// header's certificate, which Imzala signs with.
        /// </summary>
        internal static IBaseSmartCard BulunanKart { get; set; }
        internal static ECertificate BulunanSertifika { get; set; }

        /// <summary>
        /// Signs the bytes as given with RSA-SHA256, using the key of BulunanSertifika on
        /// BulunanKart. Both stay null until SertifikaBul2 has found a card. The PIN login is
        /// repeated on every call.
        /// </summary>
        internal static byte[] Imzala(byte[] data)
        {
            BulunanKart.login(ImzalamaIslemleri.SmartCardPin);
            return BulunanKart.getSigner(BulunanSertifika, Algorithms.SIGNATURE_RSA_SHA256).sign(data);
        }

        /// <summary>
        /// Wraps the bytes in CAdES-BES signed data with the content included and returns its
        /// encoding. The certificate comes from SmartCardImzaSertifikasi (first terminal, no
        /// qualified filter), while the signer comes from SmartCardManager with the PIN.
        /// Certificate validation before signing is switched off in the parameters.
        /// </summary>
        internal static byte[] ImzasizVeriImzala(byte[] veri)
        {
            string _data_str = Encoding.UTF8.GetString(veri);

            BaseSignedData _destekVerisi = new BaseSignedData();

            ISignable _veri = new SignableByteArray(veri);

            _destekVerisi.addContent(_veri);

            Dictionary<String, Object> param = new Dictionary<String, Object>();
            param.Add(EParameters.P_VALIDATE_CERTIFICATE_BEFORE_SIGNING, false);
            param.Add(EParameters.P_CERT_VALIDATION_POLICY, TestConstants.getPolicy());

            TestConstants.getCheckQCStatement();

            ECertificate _certificate = SmartCardImzaSertifikasi();



            tr.gov.galrebex.renvevik.esya.api.common.crypto.BaseSigner _imzalayan = SmartCardManager.getInstance().getSigner(ImzalamaIslemleri.SmartCardPin, _certificate);

            // A certificate validation failure is written to the console, the card is logged out
            // and the exception is rethrown.
            try
            {
                _destekVerisi.addSigner(ESignatureType.TYPE_BES, _certificate, _imzalayan, null, param);
            }
            catch (CertificateValidationException e)
            {
                Console.WriteLine(e.getCertStatusInfo().getDetailedMessage());
                SmartCardManager.getInstance().logout();
                throw;
            }
            // This logout matches the one in the catch block, so the card session ends whichever
            // way addSigner finishes.
            SmartCardManager.getInstance().logout();

            var result = _destekVerisi.getEncoded();
            var str_result = Encoding.UTF8.GetString(result);
            return result;
        }

        /// <summary>
        /// Returns the signature certificate as SmartCardManager selects it, after a getSigner call
        /// with the PIN and a logout; the signer object itself is discarded.
        /// </summary>
        internal static ECertificate ImzaSertifikasi()
        {
            Dictionary<String, Object> param = new Dictionary<String, Object>();
            param.Add(EParameters.P_VALIDATE_CERTIFICATE_BEFORE_SIGNING, false);
            param.Add(EParameters.P_CERT_VALIDATION_POLICY, TestConstants.getPolicy());

            TestConstants.getCheckQCStatement();

            ECertificate _certificate = SmartCardManager.getInstance().getSignatureCertificate(false, false);

            SmartCardManager.getInstance().getSigner(ImzalamaIslemleri.SmartCardPin, _certificate); //burdan sonra akıllı kartın pini isteniyor! Önemli!..

            SmartCardManager.getInstance().logout();

            return _certificate;
        }

        /// <summary>
        /// Opens a session on the card in the first listed terminal and returns the certificate
        /// that selectCertificate picks from its signature certificates, with no qualified filter.
        /// The session is not closed here. If the first terminal entry is null, the method returns
        /// null.
        /// </summary>
        internal static ECertificate SmartCardImzaSertifikasi()
        {
            ECertificate _certificate = null;

            string cardterminals = SmartOp.getCardTerminals()[0];
            if (cardterminals != null)
            {
                Pair<long, CardType> ret = SmartOp.getSlotAndCardType(cardterminals);
                IBaseSmartCard smartCard = new P11SmartCard(ret.getmObj2());
                smartCard.openSession(ret.getmObj1());
                _certificate = ImzalamaIslemleri.selectCertificate(false, false, smartCard.getSignatureCertificates());
            }

            return _certificate;
        }

        /// <summary>
        /// CreateClient in SeltatiaConnectServiceBase builds the WS-Security token for each client
        /// from this certificate. As a side effect, the card and certificate that Imzala uses are
        /// refreshed.
        /// </summary>
        internal static X509Certificate2 SmartCardX509Certificate2()
        {
            return SertifikaBul2(true, "SIGN");
        }

        /// <summary>
        /// Kullanıcıdan istenilere göre sertifika belirleme işlemleri yapar.
        /// Yarattığı certificate nesnesi imzalama işlemlerinde kullanılır.
        /// </summary>
        internal static ECertificate selectCertificate(bool checkIsQualified, bool checkBeingNonQualified, List<byte[]> aCerts)
        {

            // An empty list throws before any filtering is done.
            if (aCerts != null && aCerts.Count == 0)
            {
                throw new System.Exception("Kartta sertifika bulunmuyor");
            }
            // Asking for both qualified and non-qualified certificates is contradictory, so that
            // combination throws. With both flags false, every certificate is kept.
            if (checkIsQualified && checkBeingNonQualified)
            {
                throw new System.Exception("Bir sertifika ya nitelikli sertifikadir, ya niteliksiz sertifikadir. Hem nitelikli hem niteliksiz olamaz");
            }

            IList<ECertificate> certs = new List<ECertificate>();
            foreach (byte[] baCert in aCerts)
            {
                ECertificate eCert = new ECertificate(baCert);
                if (checkIsQualified)
                {
                    if (eCert.isQualifiedCertificate())
                    {
                        certs.Add(eCert);
                    };
                }
                else if (checkBeingNonQualified)
                {
                    if (!eCert.isQualifiedCertificate())
                    {
                        certs.Add(eCert);
                    }
                }
                else
                {
                    certs.Add(eCert);
                }
            }

            ECertificate selectedCertificate = null;
            if (certs.Count == 0)
            {
                // With a filter set and no match, the message says which kind of certificate was
                // missing.
                if (checkIsQualified)
                    throw new System.Exception("Kartta nitelikli sertifika bulunmuyor");
                if (checkBeingNonQualified)
                    throw new System.Exception("Kartta niteliksiz sertifika bulunmuyor");
            }
            else if (certs.Count == 1)
            {
                selectedCertificate = certs[0];
            }
            else
            {
                string[] subjects = new string[certs.Count];
                for (int i = 0; i < certs.Count; i++)
                {
                    subjects[i] = certs[i].getSubject().getCommonNameAttribute();
                }
                // With two or more candidates the choice is fixed at index 1, the second
                // certificate in card order; for example, three certificates A, B and C give B.
                int selectedIndex = 1;

                selectedCertificate = selectedIndex >= 0 ? certs[selectedIndex] : null;
            }
            return selectedCertificate;
        }

        /// <returns>MaliMuhurTipi'nin denk geldiği kart tipi</returns>
        internal static CardType MaliMuhurTipiToCardType(TMaliMuhurTipi AMaliMuhurTipi)
        {
            // Each listed TMaliMuhurTipi value maps to the CardType of the same name. Any other
            // value, such as mmtNone, reaches default and throws with the value's name in the
            // message.
            switch (AMaliMuhurTipi)
            {
                case TMaliMuhurTipi.mmtDalrara: return tr.gov.galrebex.renvevik.esya.api.smartcard.pkcs11.CardType.DALRARA;
                case TMaliMuhurTipi.mmtDalraraKK: return tr.gov.galrebex.renvevik.esya.api.smartcard.pkcs11.CardType.DALRARA_KK;
                case TMaliMuhurTipi.mmtCardos: return tr.gov.galrebex.renvevik.esya.api.smartcard.pkcs11.CardType.CARDOS;
                case TMaliMuhurTipi.mmtAladdin: return tr.gov.galrebex.renvevik.esya.api.smartcard.pkcs11.CardType.ALADDIN;
                case TMaliMuhurTipi.mmtDatakey: return tr.gov.galrebex.renvevik.esya.api.smartcard.pkcs11.CardType.DATAKEY;
                case TMaliMuhurTipi.mmtGemplus: return tr.gov.galrebex.renvevik.esya.api.smartcard.pkcs11.CardType.GEMPLUS;
                case TMaliMuhurTipi.mmtKeycorp: return tr.gov.galrebex.renvevik.esya.api.smartcard.pkcs11.CardType.KEYCORP;
                case TMaliMuhurTipi.mmtNCipher: return tr.gov.galrebex.renvevik.esya.api.smartcard.pkcs11.CardType.NCIPHER;
                case TMaliMuhurTipi.mmtSafesign: return tr.gov.galrebex.renvevik.esya.api.smartcard.pkcs11.CardType.SAFESIGN;
                case TMaliMuhurTipi.mmtSefirot: return tr.gov.galrebex.renvevik.esya.api.smartcard.pkcs11.CardType.SEFIROT;
                case TMaliMuhurTipi.mmtAepkeyper: return tr.gov.galrebex.renvevik.esya.api.smartcard.pkcs11.CardType.AEPKEYPER;
                case TMaliMuhurTipi.mmtUtimaco: return tr.gov.galrebex.renvevik.esya.api.smartcard.pkcs11.CardType.UTIMACO;
                case TMaliMuhurTipi.mmtTKart: return tr.gov.galrebex.renvevik.esya.api.smartcard.pkcs11.CardType.TKART;
                case TMaliMuhurTipi.mmtNetId: return tr.gov.galrebex.renvevik.esya.api.smartcard.pkcs11.CardType.NETID;
                default:
                    throw new System.Exception("Beklenmeyen mali mühür tipi: " + AMaliMuhurTipi.ToString());
            }
        }


        /// <summary>
        /// Akıllı karttaki sertifikayı bulur ve X509Certificate2 şeklinde geri döndürür
        /// </summary>
        internal static X509Certificate2 SertifikaBul2(bool karttanOku, string sertifikaTipi)
        {
            X509Certificate2 xCert = null;

            // karttaki sertifikayı bul
            if (!LisansTestIcinGecildi)
                tr.gov.galrebex.renvevik.esya.api.common.util.LicenseUtil.setLicenseXml(new MemoryStream(File.ReadAllBytes(LisansDosyasiAdi)));

            // A COM caller sets no TelroNex arguments (no terminal): it uses the card in the first terminal.
            // Otherwise the mapping runs before the terminal or slot branch, so mmtNone throws even
            // when the terminal path would be used.
            bool _comCagrisi = TelroNex.EDefterClient.Terminal == null;
            CardType _cardType = _comCagrisi ? null : MaliMuhurTipiToCardType((TMaliMuhurTipi)TelroNex.EDefterClient.MaliMuhurTipi);
            string _terminal = _comCagrisi ? SmartOp.getCardTerminals()[0] : TelroNex.EDefterClient.Terminal;
            long _slot = TelroNex.EDefterClient.Slot;
            // A COM call always takes the qualified path, which looks the slot and card type up
            // from the terminal; otherwise EDefterClient.Nitelikli decides.
            bool _nitelikil = _comCagrisi || TelroNex.EDefterClient.Nitelikli;

            // At least a terminal name or a slot of zero or more is needed. Otherwise null is
            // returned without opening a session.
            if ((_terminal.Length > 0) || (_slot >= 0))
            {
                Pair<long, CardType> ret;
                IBaseSmartCard smartCard;
                if (_nitelikil) //nitelikli bilgiler alınır
                {
                    ret = SmartOp.getSlotAndCardType(_terminal);

                    smartCard = new P11SmartCard(ret.getmObj2());
                    smartCard.openSession(ret.getmObj1());
                }
                else //niteliksiz bilgiler alınır
                {
                    // The non-qualified path uses the configured slot and the type mapped from
                    // MaliMuhurTipi and does not consult the terminal.
                    ret = new Pair<long, CardType>();
                    ret.setmObj1(_slot);
                    ret.setmObj2(_cardType);

                    smartCard = new P11SmartCard(ret.getmObj2());
                    smartCard.openSession(ret.getmObj1());
                }

                IList<byte[]> certs = null;

                // Only "ENC" and "SIGN" are accepted; SmartCardX509Certificate2 passes "SIGN".
                switch (sertifikaTipi)
                {
                    case "ENC": certs = smartCard.getEncryptionCertificates();
                        break;
                    case "SIGN": certs = smartCard.getSignatureCertificates();
                        break;
                    default:
                        throw new Exception("Sertifika tipi bilinmiyor: " + sertifikaTipi);
                }

                // Each certificate overwrites the previous one, so the last one on the card is
                // returned and stored. With none, xCert stays null and BulunanSertifika keeps its
                // earlier value.
                foreach (byte[] sertifikaByte in certs)
                {
                    ECertificate _cert = new ECertificate(sertifikaByte);

                    xCert = _cert.asX509Certificate2();
                    BulunanSertifika = _cert;
                }               
                // The card is stored with its session still open, even when it held no
                // certificate, so Imzala can log in on it later.
                BulunanKart = smartCard;
            }                       

            return xCert;
        }

        #endregion

    }
}
