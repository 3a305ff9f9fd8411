/*
 * Keeps one shared smart-card session for the selected reader and lends it out for certificate
 * selection and signing. getInstance returns the cached instance only while the reader name, the
 * slot count and the card serial still match; otherwise it builds a new one whose constructor
 * opens a PKCS#11 session on the selected terminal. Callers then take a certificate, picked
 * through a dialog when several match, and pass it with the PIN to getSigner. logout drops the
 * cached signer and ends the card login. The terminal and the instance are static, so reset or a
 * card change forces every caller onto a rebuilt session.
 */
using ZenleNo.Model;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using tr.gov.galrebex.renvevik.esya.api.asn.x509;
using tr.gov.galrebex.renvevik.esya.api.cmssignature.attribute;
using tr.gov.galrebex.renvevik.esya.api.common;
using tr.gov.galrebex.renvevik.esya.api.common.crypto;
using tr.gov.galrebex.renvevik.esya.api.common.util;
using tr.gov.galrebex.renvevik.esya.api.common.util.bag;
using tr.gov.galrebex.renvevik.esya.api.smartcard.gui;
using tr.gov.galrebex.renvevik.esya.api.smartcard.pkcs11;

namespace ZenleNo
{
    public class SmartCardManager
    {
        /// <summary>
        /// Terminal the cached instance was opened on; the constructor reads it, so getInstance
        /// must set it before building.
        /// </summary>
        private static Terminals selectedTerminal;
        private static SmartCardManager mSCManager = null;

        /// <summary>
        /// Synchronized on the type, so concurrent callers cannot build two sessions at once.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static SmartCardManager getInstance(Terminals terminal)
        {
            // Switching to a reader with a different name discards the cached session before any
            // other check.
            if (mSCManager != null && selectedTerminal.Name != terminal.Name)
                mSCManager = null;
            // Stored before construction because the private constructor opens the slot named
            // here.
            selectedTerminal = terminal;
            if (mSCManager == null)
            {
                mSCManager = new SmartCardManager();
                return mSCManager;
            }
            else
            {
                try
                {
                    // mSlotCount holds the terminal count recorded at construction; if more
                    // readers are attached now, e.g. 1 recorded and 2 found, the instance is
                    // rebuilt. Each retry nulls mSCManager first, so the recursive call takes the
                    // construction branch and returns the new instance.
                    if (mSCManager.getSlotCount() < SmartOp.getCardTerminals().Length)
                    {
                        mSCManager = null;
                        return getInstance(selectedTerminal);
                    }
                    String serialNo = null;
                    try
                    {
                        // Reading the serial doubles as a presence test: if the card was pulled,
                        // the call fails and a new session is attempted.
                        serialNo = tr.gov.galrebex.renvevik.esya.api.common.util.StringUtil.
                             ToString(mSCManager.getBasicSmartCard().getSerial());
                    }
                    catch (SmartCardException)
                    {
                        mSCManager = null;
                        return getInstance(selectedTerminal);
                    }

                    // A different card in the same reader shows up as a mismatch with the serial
                    // captured at construction.
                    if (!mSCManager.getSelectedSerialNumber().Equals(serialNo))
                    {
                        mSCManager = null;
                        return getInstance(selectedTerminal);
                    }
                    return mSCManager;
                }
                catch (SmartCardException)
                {
                    // A card error while validating leaves no cached instance behind, so the next
                    // call starts from scratch, and the error still reaches the caller.
                    mSCManager = null;
                    throw;
                }
            }
        }
        #region nonstatic
        /// <summary>
        /// Terminal count copied from Terminals.TotalCount; getInstance compares it with the live
        /// reader count.
        /// </summary>
        private int mSlotCount = 0;
        /// <summary>
        /// Card serial read when the session opened, used as the card's identity by getInstance.
        /// </summary>
        readonly private string mSerialNumber = null;

        //Ilklendirme burada
        private SmartCardManager()
        {
            try
            {
                // The pair gives the slot id (first) and card type (second); the type chooses the
                // PKCS#11 card implementation and the slot is where the session opens.
                Pair<Int64, CardType> pair = SmartOp.getSlotAndCardType(selectedTerminal.Name);
                bsc = new P11SmartCard(pair.getmObj2());
                bsc.openSession(pair.getmObj1());

                mSerialNumber = StringUtil.ToString(bsc.getSerial());
                mSlotCount = selectedTerminal.TotalCount;
            }
            catch (SmartCardException e)
            {
                // Card errors surface as a plain Exception carrying the card message, while
                // PKCS#11 and I/O failures below become SmartCardException with a fixed message.
                throw new Exception("Beklenmeyen hata. (" + e.Message + ")");
            }
            catch (iaik.pkcs.pkcs11.wrapper.PKCS11Exception)
            {
                throw new SmartCardException("Pkcs11 hatası.");
            }
            catch (IOException)
            {
                throw new SmartCardException("Akıllı kart dosya hatası.");
            }
        }

        #region class variables
        private ECertificate mSignatureCert;
        private ECertificate mEncryptionCert;

        /// <summary>
        /// Open card session; every certificate, login and signer call goes through it.
        /// </summary>
        protected IBaseSmartCard bsc;
        protected BaseSigner mSigner;
        #endregion

        #region pin methods
        public BaseSigner getSigner(String aCardPIN, ECertificate aCert)
        {
            // Only the first call logs in and builds an RSA-SHA256 signer; later calls return that
            // signer and ignore the PIN and certificate passed, until logout clears it.
            if (mSigner == null)
            {
                bsc.login(aCardPIN);
                mSigner = bsc.getSigner(aCert, Algorithms.SIGNATURE_RSA_SHA256);
            }
            return mSigner;
        }

        public void logout()
        {
            // Clearing the signer makes the next getSigner log in again with the PIN it is given.
            mSigner = null;
            bsc.logout();
        }
        #endregion

        #region sertifika methods
        [MethodImpl(MethodImplOptions.Synchronized)]
        public ECertificate getSignatureCertificate(bool checkIsQualified, bool checkBeingNonQualified)
        {
            // The first result is cached, so the qualification flags only matter on the first call
            // for this instance.
            if (mSignatureCert == null)
            {
                List<byte[]> certs = bsc.getSignatureCertificates();
                mSignatureCert = selectCertificate(checkIsQualified, checkBeingNonQualified, certs);
            }
            return mSignatureCert;
        }

        public ECertificate getEncryptionCertificate(bool checkIsQualified, bool checkBeingNonQualified)
        {
            // Cached like the signature certificate, but in its own field.
            if (mEncryptionCert == null)
            {
                List<byte[]> certs = bsc.getEncryptionCertificates();
                mEncryptionCert = selectCertificate(checkIsQualified, checkBeingNonQualified, certs);
            }
            return mEncryptionCert;
        }

        private ECertificate selectCertificate(bool checkIsQualified, bool checkBeingNonQualified, List<byte[]> aCerts)
        {
            // An empty card list is rejected before any filtering.
            if (aCerts != null && aCerts.Count == 0)
                throw new ESYAException("Kartta sertifika bulunmuyor");

            // Both flags together could never match a certificate, so that combination is refused.
            if (checkIsQualified & checkBeingNonQualified)
                throw new ESYAException("Bir sertifika ya nitelikli sertifikadir, ya niteliksiz sertifikadir. Hem nitelikli hem niteliksiz olamaz");

            List<ECertificate> certList = new List<ECertificate>();

            foreach (byte[] cert in aCerts)
            {
                ECertificate certificate = new ECertificate(cert);

                // Each certificate is kept per the flags: qualified only, non-qualified only, or
                // all when neither is set.
                if (checkIsQualified)
                {
                    if (certificate.isQualifiedCertificate())
                        certList.Add(certificate);

                }
                else if (checkBeingNonQualified)
                {
                    if (!certificate.isQualifiedCertificate())
                        certList.Add(certificate);
                }
                else
                {
                    certList.Add(certificate);
                }
            }

            ECertificate selectedCert = null;

            // With no filter and a non-empty card list, certList cannot be empty, so only the
            // filtered cases raise an error here.
            if (certList.Count == 0)
            {
                if (checkIsQualified)
                    throw new ESYAException("Kartta nitelikli sertifika bulunmuyor");
                else if (checkBeingNonQualified)
                    throw new ESYAException("Kartta niteliksiz sertifika bulunmuyor");
            }
            else if (certList.Count == 1)
            {
                selectedCert = certList[0];
            }
            else
            {
                // Names are built in certList order, so the dialog index maps straight back; e.g.
                // with three certificates, two of them qualified, and checkIsQualified set, two
                // common names are shown and choosing index 1 returns the second qualified one.
                string[] certList2 = new string[certList.Count];
                for (int i = 0; i < certList.Count; i++)
                {
                    certList2[i] = certList[i].getSubject().getCommonNameAttribute();
                }
                int index = SmartCardManager.askOption(null, null, certList2, "Sertifika Listesi", new String[] { "Tamam" });
                // Cancelling the dialog gives -1, and the method then returns null rather than
                // throwing.
                if (index < 0)
                    selectedCert = null;
                else
                    selectedCert = certList[index];
            }
            return selectedCert;
        }
        #endregion

        private String getSelectedSerialNumber()
        {
            return mSerialNumber;
        }

        private int getSlotCount()
        {
            return mSlotCount;
        }

        /// <summary>
        /// getInstance uses this to re-read the serial of the card currently in the slot.
        /// </summary>
        public IBaseSmartCard getBasicSmartCard()
        {
            return bsc;
        }

        /**
         * Bu classdan olusturulmus tum instancelari destroy eder, getInstance ile instance alan kodun
         * tekrar getInstance cagirip, instance yaratmasi gerekir.
         */
        public static void reset()
        {
            // Only the static reference is dropped; the old instance's session and cached signer
            // are not logged out here.
            mSCManager = null;
        }
        #endregion

        #region static

        /// <summary>
        /// Shows a SlotList dialog with the given icon, choices and title, and returns -1 unless it
        /// closes with OK, otherwise the chosen index.
        /// </summary>
        public static int askOption(Control aParent, Icon aIcon, String[] aSecenekList, String aBaslik, String[] aOptions)
        {
            SlotList slotList = new SlotList(null, aIcon, aSecenekList, aBaslik);
            DialogResult res = slotList.ShowDialog();
            if (DialogResult.OK != res)
                return -1;
            else return slotList.getSelectedIndex();
        }
        #endregion
    }
}
