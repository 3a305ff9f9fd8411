/*
 * Produces the bytes that a mobile signature would cover for a document known only by its hash,
 * without obtaining a real signature. The constructor wraps the base64 hash as digest-only content
 * in a BaseSignedData and creates a MobileSigner whose connector is a FingerPrintCalculatorBase.
 * GetFingerPrint then adds a BES signer, and the connector's sign override keeps the bytes it is
 * handed. GetFingerPrintHexString hashes those bytes once more with SHA-256 and returns hex for
 * display.
 */
using System;
using System.Collections.Generic;
using TalleZo;
using tr.gov.galrebex.renvevik.esya.api.asn.x509;
using tr.gov.galrebex.renvevik.esya.api.cmssignature.attribute;
using tr.gov.galrebex.renvevik.esya.api.cmssignature.signature;
using tr.gov.galrebex.renvevik.esya.api.crypto.alg;
using tr.gov.galrebex.renvevik.esya.api.infra.mobile;
using SignatureType = tr.gov.galrebex.renvevik.esya.api.cmssignature.signature.ESignatureType;

namespace ElveVio.Models.FingerPrintCalculator
{
    public class FingerPrintCalculator
    {
        BaseSignedData _bs;
        ECertificate _signerCert;
        MobileSigner _mobileSigner;
        Dictionary<string, Object> _params;
        bool _isP4;
        DateTime? _signingTime;
        private readonly FingerPrintCalculatorBase calculatorBase;

        public FingerPrintCalculator(PhoneNumberAndOperator phoneNumberAndOperator, string contentHashData, Dictionary<string, Object> params_, bool isP4, DateTime? signDateTime)
        {
            calculatorBase = new FingerPrintCalculatorBase(phoneNumberAndOperator.getPhoneNumber(), phoneNumberAndOperator.getOperator());
            // contentHashData must be base64, or Convert throws FormatException; the decoded bytes
            // are returned as the digest for whatever algorithm the signer requests.
            Content ısa = new ContentFileDigest(Convert.FromBase64String(contentHashData));

            _bs = new BaseSignedData();
            _bs.addContent(ısa.SignableContent, false);

            calculatorBase.setCertificateInitials(phoneNumberAndOperator);

            _mobileSigner = new MobileSigner(calculatorBase, phoneNumberAndOperator, _signerCert, "", SignatureAlg.RSA_SHA256.getName());
            _isP4 = isP4;
            _signingTime = signDateTime;
        }

        [Obsolete("Bunun yerine GetFingerPrintHexString() metodunu kullan, direkt olarak gösterilebilir fingerprint değerini elde edersin.")]
        public byte[] GetFingerPrint()
        {
            try
            {
                ESignAttributes attributes = null;
                // With neither option set, attributes stays null and addSigner receives null
                // through the ?. access.
                if (_isP4 || _signingTime != null)
                {
                    attributes = new ESignAttributes();
                    if (_isP4)
                    {
                        attributes.OptionalSignAttributes.Add(new SignaturePolicyIdentifierAttr(tr.gov.galrebex.renvevik.esya.api.asn.profile.TurkishESigProfile.P4_1));
                    }
                    if (_signingTime != null)
                    {
                        attributes.OptionalSignAttributes.Add(new SigningTimeAttr(_signingTime));
                    }

                }

                _bs.addSigner(SignatureType.TYPE_BES, _signerCert, _mobileSigner,attributes?.OptionalSignAttributes, _params);
            }
            catch (Exception)
            {
                // An exception raised after the connector has recorded the bytes is ignored and
                // those bytes are returned; if nothing was recorded, the original exception is
                // rethrown.
                if (calculatorBase.fingerPrintValue == null)
                    throw;
            }
            return calculatorBase.fingerPrintValue;
        }

        public string GetFingerPrintHexString()
        {
            // A null fingerprint makes the Content constructor throw ArgumentNullException; the
            // hex form of a SHA-256 digest is 64 characters.
            Content ısa = new Content(GetFingerPrint());
            return new System.Runtime.Remoting.Metadata.W3cXsd2001.SoapHexBinary(ısa.GetDigest(DigestAlgorithms.SHA256)).ToString();
        }

    }
}
