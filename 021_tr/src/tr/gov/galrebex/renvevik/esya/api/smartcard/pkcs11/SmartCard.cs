/*
 * Wraps Pkcs11Interop calls for one CardType and keeps each opened session, together with its
 * slot, in a map keyed by session handle. The first openSession keeps a Pkcs11Module reference in
 * mModule and closeSession gives it back once the map is empty, while slot queries take and
 * release a reference around each call through withModule. Methods that take a session handle look
 * it up in the map and fail with CKR_SESSION_HANDLE_INVALID for one they do not know. Certificates
 * are found by class and X.509 type, parsed with BouncyCastle, and matched to private keys through
 * CKA_ID.
 */
using System;
using System.Collections.Generic;
using System.Text;
using iaik.pkcs.pkcs11.wrapper;
using Net.Pkcs11Interop.Common;
using Net.Pkcs11Interop.HighLevelAPI;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.X509;

namespace tr.gov.galrebex.renvevik.esya.api.smartcard.pkcs11
{
    /// <summary>
    /// The cards of one card type, reached through its PKCS#11 module with explicit slot and session handles. The
    /// module stays loaded while this object has a session open; calls without a session load it for the call.
    /// A failed PKCS#11 call throws PKCS11Exception, a refused PIN LoginException.
    /// </summary>
    public class SmartCard
    {
        /// <summary>
        /// Decides which module file Pkcs11Module.acquire loads for every call of this object.
        /// </summary>
        private readonly CardType mCardType;
        /// <summary>
        /// Held from the first openSession until closeSession leaves the session map empty; null
        /// otherwise.
        /// </summary>
        private Pkcs11Module mModule;
        /// <summary>
        /// The key is the session handle cast to long; the slot is kept next to the session so that
        /// login can read the token flags.
        /// </summary>
        private readonly Dictionary<long, KeyValuePair<ISlot, ISession>> mSessions = new Dictionary<long, KeyValuePair<ISlot, ISession>>();

        public SmartCard(CardType aCardType)
        {
            mCardType = aCardType;
        }

        public long[] getSlotList()
        {
            return slotIds(false);
        }

        public long[] getTokenPresentSlotList()
        {
            return slotIds(true);
        }

        public SlotInfo getSlotInfo(long aSlotId)
        {
            // The module reference is held only for this call, and getSlot searches every slot,
            // with or without a token.
            return withModule(module => new SlotInfo(Pkcs11Module.call(() => module.getSlot(aSlotId).GetSlotInfo()).SlotDescription));
        }

        /// <summary>
        /// The token's serial number (the ASCII characters of CK_TOKEN_INFO's serialNumber, padding dropped).
        /// </summary>
        public byte[] getTokenSerialNo(long aSlotId)
        {
            // CK_TOKEN_INFO pads serialNumber with spaces, so "1234ABCD" padded to 16 characters
            // comes back as 8 bytes.
            return withModule(module => Encoding.ASCII.GetBytes(Pkcs11Module.call(() => module.getSlot(aSlotId).GetTokenInfo()).SerialNumber.Trim()));
        }

        public long openSession(long aSlotId)
        {
            // acquire adds one user to the module; the reference is either kept in mModule or
            // released in the finally block.
            Pkcs11Module module = Pkcs11Module.acquire(mCardType);
            try
            {
                // If getSlot or OpenSession throws, the finally block releases the reference,
                // which can unload the module when no one else holds it.
                ISlot slot = module.getSlot(aSlotId);
                ISession session = Pkcs11Module.call(() => slot.OpenSession(SessionType.ReadOnly));
                lock (mSessions)
                {
                    mSessions[(long)session.SessionId] = new KeyValuePair<ISlot, ISession>(slot, session);
                    // Nulling the local keeps the finally block from releasing the reference that
                    // mModule now owns.
                    if (mModule == null)
                    {
                        mModule = module;
                        module = null;
                    }
                }
                return (long)session.SessionId;
            }
            finally
            {
                // This object holds one reference for all its sessions.
                if (module != null)
                    module.release();
            }
        }

        public void closeSession(long aSessionId)
        {
            // An unknown handle throws here, before the map or the module changes.
            ISession session = getSession(aSessionId).Value;
            // Removed before closing, so the handle is forgotten even if CloseSession fails, and
            // the module can still be released.
            lock (mSessions)
                mSessions.Remove(aSessionId);
            try
            {
                Pkcs11Module.call(() => session.CloseSession());
            }
            finally
            {
                lock (mSessions)
                {
                    // Runs even when CloseSession throws; the module is given back only once no
                    // session of this object remains.
                    if (mSessions.Count == 0 && mModule != null)
                    {
                        mModule.release();
                        mModule = null;
                    }
                }
            }
        }

        public void login(long aSessionId, string aPIN)
        {
            KeyValuePair<ISlot, ISession> session = getSession(aSessionId);
            try
            {
                // Not wrapped in Pkcs11Module.call, so the raw return value can be inspected
                // below.
                session.Value.Login(CKU.CKU_USER, aPIN);
            }
            catch (Pkcs11Exception e)
            {
                // Return values other than these four PIN codes become a plain PKCS11Exception.
                if (e.RV != CKR.CKR_PIN_INCORRECT && e.RV != CKR.CKR_PIN_INVALID && e.RV != CKR.CKR_PIN_LEN_RANGE && e.RV != CKR.CKR_PIN_LOCKED)
                    throw new PKCS11Exception((long)e.RV);
                // If reading the token info fails, its PKCS11Exception is thrown in place of the
                // LoginException.
                ITokenFlags flags = Pkcs11Module.call(() => session.Key.GetTokenInfo()).TokenFlags;
                // The message is the enum name, for example "CKR_PIN_INCORRECT"; the PIN counts as
                // locked either by the token flag or by a CKR_PIN_LOCKED return.
                throw new LoginException(e.RV.ToString(), flags.UserPinFinalTry, flags.UserPinLocked || e.RV == CKR.CKR_PIN_LOCKED,
                    new PKCS11Exception((long)e.RV));
            }
        }

        public void logout(long aSessionId)
        {
            ISession session = getSession(aSessionId).Value;
            Pkcs11Module.call(() => session.Logout());
        }

        /// <summary>
        /// DER of the X.509 certificates on the token meant for signing: key usage digitalSignature or
        /// nonRepudiation, or no key usage at all.
        /// </summary>
        public List<byte[]> getSignatureCertificates(long aSessionId)
        {
            return readCertificates(aSessionId, true);
        }

        /// <summary>
        /// DER of the X.509 certificates on the token meant for encryption: key usage keyEncipherment,
        /// dataEncipherment or keyAgreement, or no key usage at all.
        /// </summary>
        internal List<byte[]> getEncryptionCertificates(long aSessionId)
        {
            return readCertificates(aSessionId, false);
        }

        /// <summary>
        /// Signs aInput with the private key that has the CKA_ID of the certificate with this serial number.
        /// </summary>
        internal byte[] signWithCertificateKey(long aSessionId, byte[] aCertSerialNo, CKM aMechanism, byte[] aInput)
        {
            ISession session = getSession(aSessionId).Value;
            foreach (IObjectHandle handle in findCertificates(session))
            {
                X509Certificate cert = new X509CertificateParser().ReadCertificate(attribute(session, handle, CKA.CKA_VALUE));
                // BigInteger(byte[]) reads signed big-endian bytes: 00 8F gives 143, while 8F
                // alone gives -113, which would not match a certificate serial of 143.
                if (!cert.SerialNumber.Equals(new BigInteger(aCertSerialNo)))
                    continue;

                List<IObjectAttribute> keyTemplate = new List<IObjectAttribute>
                {
                    Pkcs11Module.Factories.ObjectAttributeFactory.Create(CKA.CKA_CLASS, CKO.CKO_PRIVATE_KEY),
                    Pkcs11Module.Factories.ObjectAttributeFactory.Create(CKA.CKA_ID, attribute(session, handle, CKA.CKA_ID))
                };
                // The private key is the one whose CKA_ID equals the certificate's; when several
                // match, the first is used.
                List<IObjectHandle> keys = Pkcs11Module.call(() => session.FindAllObjects(keyTemplate));
                // With no key for the first certificate that matches, the search stops and the
                // exception below is thrown, even if a later certificate has the same serial.
                if (keys.Count == 0)
                    break;
                IMechanism mechanism = Pkcs11Module.Factories.MechanismFactory.Create(aMechanism);
                // The mechanism has no parameters, and aInput is passed to the card unchanged.
                return Pkcs11Module.call(() => session.Sign(mechanism, keys[0], aInput));
            }
            throw new SmartCardException("No private key on the card for the certificate with serial number " + new BigInteger(aCertSerialNo));
        }

        private List<byte[]> readCertificates(long aSessionId, bool aSignature)
        {
            ISession session = getSession(aSessionId).Value;
            List<byte[]> result = new List<byte[]>();
            foreach (IObjectHandle handle in findCertificates(session))
            {
                byte[] encoded = attribute(session, handle, CKA.CKA_VALUE);
                bool[] keyUsage = new X509CertificateParser().ReadCertificate(encoded).GetKeyUsage();
                // Key-usage bits: 0 digitalSignature, 1 nonRepudiation, 2 keyEncipherment, 3
                // dataEncipherment, 4 keyAgreement; a certificate without the extension lands in
                // both lists.
                bool wanted = aSignature
                    ? keyUsage == null || keyUsage[0] || keyUsage[1]
                    : keyUsage == null || keyUsage[2] || keyUsage[3] || keyUsage[4];
                if (wanted)
                    result.Add(encoded);
            }
            // By their encoded bytes: the token's object order can change when the module is loaded again.
            result.Sort((a, b) => string.CompareOrdinal(BitConverter.ToString(a), BitConverter.ToString(b)));
            // The sort above follows byte order: BitConverter gives uppercase hex pairs joined by
            // hyphens, digits sort before letters, and an array that is a prefix of another comes
            // first.
            return result;
        }

        private static List<IObjectHandle> findCertificates(ISession aSession)
        {
            // Only X.509 certificate objects match; certificates of other types are skipped.
            List<IObjectAttribute> template = new List<IObjectAttribute>
            {
                Pkcs11Module.Factories.ObjectAttributeFactory.Create(CKA.CKA_CLASS, CKO.CKO_CERTIFICATE),
                Pkcs11Module.Factories.ObjectAttributeFactory.Create(CKA.CKA_CERTIFICATE_TYPE, CKC.CKC_X_509)
            };
            return Pkcs11Module.call(() => aSession.FindAllObjects(template));
        }

        private static byte[] attribute(ISession aSession, IObjectHandle aHandle, CKA aAttribute)
        {
            // Asks for one attribute and returns its value as bytes; for CKA_VALUE of a
            // certificate, that is its DER.
            return Pkcs11Module.call(() => aSession.GetAttributeValue(aHandle, new List<CKA> { aAttribute }))[0].GetValueAsByteArray();
        }

        private KeyValuePair<ISlot, ISession> getSession(long aSessionId)
        {
            lock (mSessions)
            {
                KeyValuePair<ISlot, ISession> session;
                // Covers handles that were never opened by this object as well as ones already
                // closed.
                if (!mSessions.TryGetValue(aSessionId, out session))
                    throw new PKCS11Exception((long)CKR.CKR_SESSION_HANDLE_INVALID);
                return session;
            }
        }

        private long[] slotIds(bool aTokenPresent)
        {
            return withModule(module => module.getSlots(aTokenPresent).ConvertAll(slot => (long)slot.SlotId).ToArray());
        }

        private T withModule<T>(Func<Pkcs11Module, T> aCall)
        {
            // Loads the module if no one holds it; the release in finally unloads it again when
            // this was the only user, so such calls see the tokens as they are at that moment.
            Pkcs11Module module = Pkcs11Module.acquire(mCardType);
            try
            {
                return aCall(module);
            }
            finally
            {
                module.release();
            }
        }
    }
}
