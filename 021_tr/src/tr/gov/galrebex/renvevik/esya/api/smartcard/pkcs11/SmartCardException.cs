using System;

namespace tr.gov.galrebex.renvevik.esya.api.smartcard.pkcs11
{
    /// <summary>
    /// Failure of the smart-card layer that is not a PKCS#11 return value: no module configured for a card type,
    /// a module that can't be loaded, a terminal or key that isn't there.
    /// </summary>
    public class SmartCardException : Exception
    {
        public SmartCardException(string aMessage)
            : base(aMessage)
        { }

        public SmartCardException(string aMessage, Exception aCause)
            : base(aMessage, aCause)
        { }
    }
}
