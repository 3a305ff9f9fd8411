/*
 * Validates every signature in a PDF and merges the outcomes into one result.
 * ValidatePadesSignatures copies the input into memory, opens it with iTextSharp and handles each
 * signature field by kind: document time-stamps are checked with BouncyCastle, and all other
 * signatures go through a fresh ESignValidator. For both kinds, the signed bytes are rebuilt from
 * the original stream using the dictionary's /ByteRange and hashed again. The original stream is
 * rewound before each signature because that byte reader starts from the current position.
 * PadesValidateResult then flattens the per-signature results.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using iTextSharp.text.pdf;
using iTextSharp.text;
using Org.BouncyCastle.X509;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.Tsp;
using iTextSharp.text.pdf.security;
using System.Runtime;
using tr.gov.galrebex.renvevik.esya.api.crypto.alg;
using tr.gov.galrebex.renvevik.esya.api.signature;
using System.Collections;

namespace TalleZo.Validators
{
    internal class PadesByteRangeInfo
    {
        /// <summary>
        /// Takes the four /ByteRange numbers in order. Index 3 is kept as a length, so EndIndex
        /// becomes element 2 plus element 3.
        /// </summary>
        public PadesByteRangeInfo(long[] rangeArray)
        {
            StartIndex = rangeArray[0];
            SignatureStart = rangeArray[1];
            SignatureEnd = rangeArray[2];
            ReadAfterSignature = rangeArray[3];
        }

        public long StartIndex { get; }

        public long SignatureStart { get; }

        public long SignatureEnd { get; }

        public long ReadAfterSignature { get; }

        public long EndIndex => SignatureEnd + ReadAfterSignature;
    }
    
    public class PadesValidateResult : ESignValidateResult
    {
        public PadesValidateResult(IEnumerable<ESignValidateResult> resulstForMerge)
        {
            // SelectMany is deferred, so the merged sequence is enumerated again each time
            // SignatureValidationResults or IsValid is read.
            listResult = resulstForMerge.SelectMany(x => x.SignatureValidationResults);
        }

        public override IEnumerable<SignatureValidationInfo> SignatureValidationResults => listResult;
      
        /// <summary>
        /// All returns true on an empty sequence, so a PDF without signature fields counts as
        /// valid.
        /// </summary>
        public override bool IsValid => listResult.All(x => x.Result == SignatureValidationInfo.ValidationResultType.Valid);
    }

    public class PadesValidator : ESignValidator
    {
        protected override ESignValidateResult Validate(Stream stream)
        {
            return ValidatePadesSignatures(stream);
        }

        AcroFields GetAcroFields(PdfReader pdfReader)
        {
            return pdfReader.AcroFields;
        }

        List<string> GetSignatureNames(AcroFields acroFields)
        {
            return acroFields.GetSignatureNames().ToList();
        }

        PdfDictionary GetSignatureDictionary(AcroFields acroFields, string signatureName)
        {
            return acroFields.GetSignatureDictionary(signatureName);
        }

        PdfPKCS7 GetPkcs7(AcroFields acroFields, string signatureName)
        {
            return acroFields.VerifySignature(signatureName);
        }

        byte[] GetSignatureBytes(PdfDictionary signatureDictionary)
        {
            // Takes the raw bytes of the /Contents string, which hold the encoded CMS or
            // time-stamp token.
            return signatureDictionary.GetAsString(PdfName.CONTENTS).GetOriginalBytes();
        }

        string GetSignatureDigestAlgorithm(PdfPKCS7 signaturePkcs7)
        {
            // The PKCS#7 object exposes the digest as an OID, but DigestUtilities needs an
            // algorithm name.
            return DigestUtilities.GetAlgorithmName(new DerObjectIdentifier(signaturePkcs7.DigestAlgorithmOid));
        }

        PadesByteRangeInfo GetSignatureByteRangeInfo(PdfDictionary signatureDictionary)
        {
            var byteRanges = signatureDictionary.GetAsArray(PdfName.BYTERANGE);
            return new PadesByteRangeInfo(byteRanges.AsLongArray());
        }

        /// <summary>
        /// Reads one byte at a time and counts bytes from 1. It drops bytes whose count falls in
        /// (SignatureStart, SignatureEnd] and stops once the count passes EndIndex. For a range of
        /// [0, 100, 200, 50], bytes 1 to 100 are kept, 101 to 200 are skipped and 201 to 250 are
        /// kept, so 150 bytes are returned.
        /// </summary>
        byte[] GetBytesForRecalculateHash(Stream stream, PadesByteRangeInfo rangeInfo)
        {
            using (var memoryStream = new MemoryStream())
            {
                var buffer = new byte[1];
                int fileWrittenSize = 0;
                int read;
                while ((read = stream.Read(buffer, (int)rangeInfo.StartIndex, buffer.Length)) > 0)
                {
                    fileWrittenSize += read;

                    if (fileWrittenSize > rangeInfo.SignatureStart && fileWrittenSize <= rangeInfo.SignatureEnd)
                        continue;
                    if (fileWrittenSize > rangeInfo.EndIndex)
                    {
                        break;
                    }
                    memoryStream.Write(buffer, 0, buffer.Length);
                }

                return memoryStream.ToArray();
            }
        }

        byte[] ReCalculateSignedDigest(Stream stream, PdfDictionary signatureDictionary, PdfPKCS7 signautrePkcs7)
        {
            var signatureRanges = GetSignatureByteRangeInfo(signatureDictionary);
            var bytesForRecalculateHash = GetBytesForRecalculateHash(stream, signatureRanges);

            // This digest is over the document bytes that the signature covers. The signature
            // check compares it with the signed digest.
            return DigestUtilities.CalculateDigest(GetSignatureDigestAlgorithm(signautrePkcs7), bytesForRecalculateHash);

        }

        /// <summary>
        /// Returns an Incomplete result, not an exception, when the signature library throws. This
        /// lets a single bad signature sit next to the others in the merged result.
        /// </summary>
        ESignValidateResult ValidateSignelSignature(Stream pdfStream, AcroFields acroFields, string signatureName, PdfPKCS7 pkcs7)
        {
            var signatureDictionary = GetSignatureDictionary(acroFields, signatureName);
            var signatureBytes = GetSignatureBytes(signatureDictionary);
            var reCalculatedDigest = ReCalculateSignedDigest(pdfStream, signatureDictionary, pkcs7);

             ESignValidator eSignValidator = new ESignValidator();
            // The recalculated digest is passed in as the content. The validator can then check
            // the detached CMS in /Contents against the PDF bytes it covers.
            eSignValidator.SetContextData(new PdfValidationDigestContent(reCalculatedDigest));

            ESignValidateResult singleSignatureresult = null;
            try
            {
                
                singleSignatureresult = eSignValidator.ValidateFile(signatureBytes);
            }
            catch (Exception ex)
            {
                StringBuilder errorBuilder = new StringBuilder();
                while (ex != null)
                {
                    // The library's generic wrapper message is skipped, so the result keeps only
                    // the informative messages from the exception chain.
                    if(ex.Message != "Exception of type 'tr.gov.galrebex.renvevik.esya.api.signature.SignatureException' was thrown.")
                    errorBuilder.AppendLine(ex.Message);

                    ex = ex.InnerException;
                }

                singleSignatureresult = new ESignValidateResult()
                {
                    SignatureValidationResults=  new SignatureValidationInfo[] {
                        new SignatureValidationInfo(){
                            // The first certificate of the PKCS#7 is used here. If there is none,
                            // null is passed to the Certificate constructor.
                            Certificate = new Certificate(pkcs7.Certificates.FirstOrDefault()?.GetEncoded()),
                            Result=  SignatureValidationInfo.ValidationResultType.Incomplete,
                            Message = errorBuilder.ToString()
                        }}
                };
            }
            return singleSignatureresult;
        }

        /// <summary>
        /// A document time-stamp signs its own TSTInfo: it is valid when that signature holds and the
        /// TSTInfo's imprint is the digest of the byte range.
        /// </summary>
        ESignValidateResult ValidateDocumentTimestamp(Stream pdfStream, AcroFields acroFields, string signatureName, PdfPKCS7 pkcs7)
        {
            var signatureDictionary = GetSignatureDictionary(acroFields, signatureName);
            // Only the first ASN.1 object is read and then encoded again. Any bytes that follow it
            // in /Contents are therefore left out of the token.
            var token = new TimeStampToken(new CmsSignedData(new Asn1InputStream(GetSignatureBytes(signatureDictionary)).ReadObject().GetEncoded()));
            // This is outside the try block. An empty chain throws here and reaches the caller
            // instead of producing an Invalid result.
            var certificate = pkcs7.SignCertificateChain.First();
            string message = null;
            try
            {
                token.Validate(certificate);
                // The hash uses the algorithm named in the token's message imprint, not the digest
                // algorithm of the PKCS#7.
                var rangeDigest = DigestUtilities.CalculateDigest(token.TimeStampInfo.MessageImprintAlgOid, GetBytesForRecalculateHash(pdfStream, GetSignatureByteRangeInfo(signatureDictionary)));
                if (!rangeDigest.SequenceEqual(token.TimeStampInfo.GetMessageImprintDigest()))
                    message = "Zaman damgasının özeti belgeyle tutmuyor.";
            }
            catch (Exception ex)
            {
                message = ex.Message;
            }
            return new ESignValidateResult()
            {
                SignatureValidationResults = new SignatureValidationInfo[] {
                    new SignatureValidationInfo(){
                        Certificate = new Certificate(certificate.GetEncoded()),
                        Result = message == null ? SignatureValidationInfo.ValidationResultType.Valid : SignatureValidationInfo.ValidationResultType.Invalid,
                        Message = message ?? string.Empty
                    }}
            };
        }

        ESignValidateResult ValidatePadesSignatures(Stream pdfStream)
        {
            ESignValidateResult result = null;
            List<ESignValidateResult> singleSignatureresults = new List<ESignValidateResult>();
            PdfReader pdfReader = null;
            MemoryStream ms = null;

            try
            {

                // PdfReader reads a separate in-memory copy. The caller's stream stays free for
                // the byte-range reads that come after.
                ms = new MemoryStream();
                pdfStream.CopyTo(ms);
                ms.Position = 0;


                pdfReader = new PdfReader(ms);
                var acAcroFields = GetAcroFields(pdfReader);
                var allSignatureNames = GetSignatureNames(acAcroFields);

                foreach (var singleSignatureName in allSignatureNames)
                {

                    var signaturePkcs7 = GetPkcs7(acAcroFields, singleSignatureName);

                    // Document time-stamps hold a bare time-stamp token rather than a signer's CMS
                    // signature, so they take a separate check.
                    if (signaturePkcs7.IsTsp)
                    {
                        // GetBytesForRecalculateHash reads from the current position, and the
                        // CopyTo above left pdfStream at its end. The input stream must therefore
                        // be seekable.
                        pdfStream.Position = 0;
                       
                        var singManResult = ValidateDocumentTimestamp(pdfStream, acAcroFields, singleSignatureName, signaturePkcs7);
                        singleSignatureresults.Add(singManResult);
                        
                    }
                    else { 

                        pdfStream.Position = 0;
                        var signManResult = ValidateSignelSignature(pdfStream, acAcroFields, singleSignatureName, signaturePkcs7);
                        singleSignatureresults.Add(signManResult);
                    }


                }

                result = new PadesValidateResult(singleSignatureresults);
            }
            catch (Exception e)
            {
                
                throw e;
            }
            finally {
                // The reader and the memory copy are closed on both success and failure. The
                // caller's stream is not closed here.
                if (pdfReader != null)
                    pdfReader.Close();
                if (ms != null)
                    ms.Close();
            }
                

            return result;

        }
    }
}
