using System;

namespace tr.gov.galrebex.renvevik.esya.api.smartcard.pkcs11
{
    /// <summary>
    /// The token refused the PIN. The message is the PKCS#11 return value (for example "CKR_PIN_INCORRECT"); the two
    /// flags are the token's user-PIN flags read right after the refusal.
    /// </summary>
    public class LoginException : Exception
    {
        private readonly bool mFinalTry;
        private readonly bool mPinLocked;

        internal LoginException(string aMessage, bool aFinalTry, bool aPinLocked, Exception aCause)
            : base(aMessage, aCause)
        {
            mFinalTry = aFinalTry;
            mPinLocked = aPinLocked;
        }

        public bool isFinalTry()
        {
            return mFinalTry;
        }

        public bool isPinLocked()
        {
            return mPinLocked;
        }
    }
}
