using System;
using System.Collections.Generic;
using System.IO;
using tr.gov.galrebex.renvevik.esya.api.cmssignature;
using tr.gov.galrebex.renvevik.esya.api.cmssignature.attribute;
using tr.gov.galrebex.renvevik.esya.api.cmssignature.signature;

namespace KamuSM
{
    /// <summary>
    /// CAdES-BES signatures with the card (content attached, signing time of the moment of signing).
    /// </summary>
    public static class BESSign
    {
        /// <summary>Signs the document at the address.</summary>
        public static byte[] SignDocument(string aDocumentUrl, string aPin)
        {
            return sign(Card.download(aDocumentUrl), aPin, false);
        }

        /// <summary>Signs the document at the address for registered e-mail (KEP): the certificate must pass the validation policy first.</summary>
        public static byte[] SignDocumentForKEP(string aDocumentUrl, string aPin)
        {
            return sign(Card.download(aDocumentUrl), aPin, true);
        }

        /// <summary>Signs a local file; with aValidateCertificate the certificate must pass the validation policy first.</summary>
        public static byte[] testSigningTimeAttrSign(string aFilePath, string aPin, bool aValidateCertificate)
        {
            return sign(File.ReadAllBytes(aFilePath), aPin, aValidateCertificate);
        }

        private static byte[] sign(byte[] aContent, string aPin, bool aValidateCertificate)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters[EParameters.P_VALIDATE_CERTIFICATE_BEFORE_SIGNING] = aValidateCertificate;
            if (aValidateCertificate)
                parameters[EParameters.P_CERT_VALIDATION_POLICY] = Card.policy();
            return Card.withSigner(aPin, (cert, signer) =>
            {
                BaseSignedData signedData = new BaseSignedData();
                signedData.addContent(new SignableByteArray(aContent));
                List<IAttribute> attributes = new List<IAttribute> { new SigningTimeAttr(DateTime.UtcNow) };
                signedData.addSigner(ESignatureType.TYPE_BES, cert, signer, attributes, parameters);
                return signedData.getEncoded();
            });
        }
    }
}
