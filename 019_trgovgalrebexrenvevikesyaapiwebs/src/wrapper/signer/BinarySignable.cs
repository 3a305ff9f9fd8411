/*
 * Holds the data for one signing request: the base64 hash to be signed, the text shown to the
 * signer, the signature type, the MIME type and the encoding. Every value except the hash URI is
 * fixed when the object is built.
 */
using System;

namespace tr.gov.galrebex.renvevik.esya.api.webservice.mssclient.wrapper.signer
{
    public class BinarySignable : ISignable
    {
        private readonly SignatureType mSignatureType = SignatureType.PKCS7;
        private readonly string mEncoding = ao.ap.aK();
        private readonly string mValueToBeSigned;
        private readonly string mValueToBeDisplayed;
        private readonly string mMimeType = ao.ap.aj();
        /// <summary>
        /// Starts as null and stays null until setHashURI is called.
        /// </summary>
        private string mHashURI;

        /// <summary>
        /// Keeps the PKCS7 default when aSignatureType is null, and leaves the MIME type and
        /// encoding at their field defaults.
        /// </summary>
        public BinarySignable(String aBase64EncodedHashVal, String aDataToBeDisplayed,
                      SignatureType aSignatureType)
        {
            mValueToBeSigned = aBase64EncodedHashVal;
            mValueToBeDisplayed = aDataToBeDisplayed;

            if (aSignatureType != null)
            {
                mSignatureType = aSignatureType;
            }


        }

        /// <summary>
        /// Replaces all the defaults with the arguments without any null check, so a null type,
        /// MIME type or encoding is stored as given.
        /// </summary>
        public BinarySignable(String aBase64EncodedHashVal, String aDataToBeDisplayed,
                      SignatureType aSignatureType, String aMimeType, String aEncoding)
        {
            mValueToBeSigned = aBase64EncodedHashVal;
            mValueToBeDisplayed = aDataToBeDisplayed;
            mSignatureType = aSignatureType;
            mMimeType = aMimeType;
            mEncoding = aEncoding;
        }

        public string getValueToBeDisplayed()
        {
            return mValueToBeDisplayed;
        }

        public string getValueToBeSigned()
        {
            return mValueToBeSigned;
        }

        public string getEncoding()
        {
            return mEncoding;
        }

        public string getMimeType()
        {
            return mMimeType;
        }

        public SignatureType getSignatureType()
        {
            return mSignatureType;
        }

        public string getHashURI()
        {
            return mHashURI;
        }

        public void setHashURI(string hashURI)
        {
            mHashURI = hashURI;
        }

    }
}
