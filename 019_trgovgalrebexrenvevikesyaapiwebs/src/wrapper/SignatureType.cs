/*
 * Defines a fixed set of signature kinds. The private constructor means only the three static
 * instances exist, so callers can compare them by reference.
 */
using System;

namespace tr.gov.galrebex.renvevik.esya.api.webservice.mssclient.wrapper
{
    public class SignatureType
    {
        public static readonly SignatureType PKCS7 = new SignatureType(ao.ap.aE());
        public static readonly SignatureType XML = new SignatureType(ao.ap.ae());

        public static readonly SignatureType MULTIPLESIGNATURE = new SignatureType(ao.ap.aF());

        private readonly string   mSignatureUrl;

        /// <summary>
        /// The string stored here is the one that getSignatureUrl returns.
        /// </summary>
        private SignatureType(String aSignatureUrl)
        {
            mSignatureUrl = aSignatureUrl;
        }

        public string getSignatureUrl()
        {
            return mSignatureUrl;
        }

    }
}
