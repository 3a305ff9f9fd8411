// Stands in for the IAIK PKCS#11 wrapper's PKCS11Exception, which callers catch around card calls; only what they
// use: an exception whose message is the name of the PKCS#11 return value (for example "CKR_PIN_INCORRECT").
// The smart-card layer (api.smartcard.pkcs11) throws it when a PKCS#11 call fails.
using System;
using Net.Pkcs11Interop.Common;

namespace iaik.pkcs.pkcs11.wrapper
{
    public class PKCS11Exception : Exception
    {
        public PKCS11Exception(long aErrorCode)
            : base(((CKR)aErrorCode).ToString())
        { }
    }
}
