/*
 * Captures the bytes a CAdES BES signature would sign without signing them: sign stores the data
 * it is given in Digest and returns null. Each static helper builds a BaseSignedData and adds an
 * optional signing time. It then calls addSigner with a fresh DigestCalculator and the
 * certificate, and reads back the captured bytes.
 */
using System;
using System.Collections.Generic;
using tr.gov.galrebex.renvevik.esya.api.asn.x509;
using tr.gov.galrebex.renvevik.esya.api.cmssignature.attribute;
using tr.gov.galrebex.renvevik.esya.api.cmssignature.signature;
using tr.gov.galrebex.renvevik.esya.api.common.crypto;

namespace TalleZo
{
    public class DigestCalculator : BaseSigner
    {
        public string getSignatureAlgorithmStr()
        {
            return "RSA-with-" + DigestAlgorithms.SHA256;
        }

        public byte[] sign(byte[] aData)
        {
            // Overwritten on each call; Digest stays null if sign is never called.
            Digest = aData;
            return null;
        }

        public IAlgorithmParameterSpec getAlgorithmParameterSpec()
        {
            return null;
        }

        public byte[] Digest { get; private set; }


        public static byte[] GetDigestForCAdES(Content content, Certificate certificate, ESignParams eSignParams, DateTime? signingTime)
        {
            var bs = new BaseSignedData();
            bs.addContent(content.SignableContent, false);

            var optionalSignAttributes = new List<IAttribute>();
            if (signingTime != null)
            {
                optionalSignAttributes.Add(new SigningTimeAttr(signingTime));
            }

            DigestCalculator dc = new DigestCalculator();
            ESignAttributes es = new ESignAttributes();

            // Uses the BES type, the certificate from the wrapper and the caller's parameters; the
            // signing time attribute is present only when one was given.
            bs.addSigner(ESigner.GetESignatureTypeObject(ESignatureTypes.TYPE_BES), certificate.SignatureCertificate, dc, optionalSignAttributes, eSignParams.Params);

            bs.getContent(); //Empty FingerPoıt value
            // Null when addSigner did not call sign.
            return dc.Digest;

        }

        public static byte[] GetDigestForCAdESParallel(Content content, Certificate certificate, ESignParams eSignParams, DateTime? signingTime)
        {
            // The signed data is built from the raw content bytes, so passing a ContentFileDigest
            // throws NotImplementedException here.
            var bs = new BaseSignedData(content.SignableContent.getContentData());


            var optionalSignAttributes = new List<IAttribute>();
            if (signingTime != null)
            {
                optionalSignAttributes.Add(new SigningTimeAttr(signingTime));
            }

            DigestCalculator dc = new DigestCalculator();
            ESignAttributes es = new ESignAttributes();

            bs.addSigner(ESigner.GetESignatureTypeObject(ESignatureTypes.TYPE_BES), certificate.SignatureCertificate, dc, optionalSignAttributes, eSignParams.Params);

            bs.getContent(); //Empty FingerPoıt value
            return dc.Digest;

        }
    }
}
