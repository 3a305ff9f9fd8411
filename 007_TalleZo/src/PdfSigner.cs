/*
 * Signs PDFs in two phases around an external signing step. CreateEmptySignature adds a visible
 * izimza_N signature field with a reserved, empty contents slot and returns the SHA-256 digest of
 * the bytes that the slot's signature must cover. Sign turns that digest into signature bytes with
 * the certificate on the given terminal, and CreateSignedPdf writes them into the slot of the
 * newest izimza_ field. SignPdf chains these three calls, while SignPdfUnmerged stops after Sign
 * and packs the pieces separately. AddTimestamp and AddLtv post-process a signed PDF as
 * incremental updates, so existing signatures keep their byte ranges.
 */
using Com.Objsys.Asn1.Runtime;
using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.text.pdf.security;
using Org.BouncyCastle.Ocsp;
using Org.BouncyCastle.X509;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.util;
using tr.gov.galrebex.renvevik.esya.api.asn.cms;
using tr.gov.galrebex.renvevik.esya.api.cmssignature;
using tr.gov.galrebex.renvevik.esya.api.cmssignature.attribute;
using tr.gov.galrebex.renvevik.esya.api.cmssignature.signature;
using tr.gov.galrebex.renvevik.esya.api.crypto.alg;
using tr.gov.galrebex.renvevik.esya.api.crypto.util;
using tr.gov.galrebex.renvevik.esya.api.infra.tsclient;
using tr.gov.galrebex.renvevik.esya.api.smartcard.pkcs11;
using OcspClientBouncyCastle = iTextSharp.text.pdf.security.OcspClientBouncyCastle;

namespace TalleZo
{
    public class PdfSigner
    {
        /// <summary>
        /// Counts AcroForm fields whose names start with izimza_, the prefix this class gives its
        /// own signature fields; the null-conditional chain yields 0 for a PDF without a form, and
        /// other signature fields are not counted.
        /// </summary>
        private int GetExistSignatureCount(PdfReader reader)
        {
            return reader.AcroFields?.Fields?.Where(f => f.Key.StartsWith("izimza_"))?.Count() ?? 0;
        }
        /// <summary>
        /// Writes the prepared PDF into a fresh MemoryStream, which the returned result then
        /// exposes as EmptySignaturePdfStream.
        /// </summary>
        public EmptySignatureResult CreateEmptySignature(Stream unsignedPdf,
                                      string signerName = null,
                                      bool addESignedText = false, Rectangle location = null)
        {
            MemoryStream tmpStream = new MemoryStream();
            return CreateEmptySignature(unsignedPdf, tmpStream, signerName, addESignedText, location);
        }
        public EmptySignatureResult CreateEmptySignature(Stream unsignedPdf,
                                               Stream targetStream,
                                               string signerName = null,
                                               bool addESignedText = false, Rectangle location = null, int page = 1, byte[] signatureImage = null)
        {
            Licence.CheckLicence(Licence.LicenceModules.PAdES);

            EmptySignatureResult result = null;
            PdfSignatureAppearance appearance = null;
            using (PdfReader pdfReader = new PdfReader(unsignedPdf))
            {
                int existSignatureCount = GetExistSignatureCount(pdfReader);
                // The new field is numbered by the count so far: with izimza_0 and izimza_1
                // present it becomes izimza_2. CreateSignedPdf relies on this numbering to find it
                // again.
                string signatureName = $"izimza_{existSignatureCount}";
                bool appendMode = true;

                // Append mode writes an incremental update so earlier signatures stay valid; the
                // whole document is rewritten only when the reader had to rebuild a broken
                // cross-reference table and no signature exists yet.
                if (pdfReader.IsRebuilt() && !pdfReader.AcroFields.GetSignatureNames().Any())
                {
                    appendMode = false;
                }
                using (PdfStamper pdfStamper = PdfStamper.CreateSignature(pdfReader,
                                                            targetStream,
                                                            '\0',
                                                            null, appendMode))
                {
                    // The notice is stamped only with the first izimza_ signature, on every page,
                    // centred horizontally at y = 60 + 8 = 68 points; font style 3 is bold italic.
                    if (addESignedText && existSignatureCount == 0)
                    {
                        string str = "* Bu belge 5070 sayili elektronik imza kanunu kapsaminda E-IMZA ile imzalanmistir. *";
                        for (int z = 1; z <= pdfReader.NumberOfPages; z++)
                        {
                            int X = Convert.ToInt32(pdfReader.GetPageSize(z).Width / 2);
                            int Y = 60;
                            ColumnText.ShowTextAligned(pdfStamper.GetOverContent(z),
                                Element.ALIGN_CENTER,
                                new Phrase(str, new Font(Font.FontFamily.HELVETICA, 8, 3, BaseColor.RED)),
                                X,
                                Y + 8,
                                0);
                        }
                    }

                    appearance = pdfStamper.SignatureAppearance;

                    string signer = signerName;

                    // Replaces Turkish letters with ASCII ones before the name goes into the
                    // Helvetica appearance text, e.g. "ğüş" becomes "gus"; letters not in the map,
                    // such as ö and ç, pass through, and a null name stays null.
                    Dictionary<char, char> dict = new Dictionary<char, char>();

                    dict.Add('ü', 'u');
                    dict.Add('Ü', 'U');
                    dict.Add('ı', 'i');
                    dict.Add('İ', 'I');
                    dict.Add('ğ', 'g');
                    dict.Add('Ğ', 'G');
                    dict.Add('ş', 's');
                    dict.Add('Ş', 'S');

                    foreach (var item in dict)
                    {
                        signer = signer?.Replace(item.Key, item.Value);
                    }

                    appearance.Layer2Font = new Font(Font.FontFamily.HELVETICA, 7, 1, BaseColor.RED);
                    appearance.Layer2Text = signer;
                    appearance.Location = AppSettings.PDFSigner.SignLocation;
                    if (signatureImage != null)
                    {
                        appearance.SignatureGraphic = iTextSharp.text.Image.GetInstance(signatureImage, true);
                    }

                    // Image only gives GRAPHIC, image plus name gives GRAPHIC_AND_DESCRIPTION, and
                    // anything without an image falls back to DESCRIPTION, even when the name is
                    // empty.
                    if (String.IsNullOrEmpty(signer) && signatureImage != null)
                    {
                        appearance.SignatureRenderingMode = PdfSignatureAppearance.RenderingMode.GRAPHIC;
                    }
                    else if (!String.IsNullOrEmpty(signer) && signatureImage != null)
                    {
                        appearance.SignatureRenderingMode = PdfSignatureAppearance.RenderingMode.GRAPHIC_AND_DESCRIPTION;
                    }
                    else
                    {
                        appearance.SignatureRenderingMode = PdfSignatureAppearance.RenderingMode.DESCRIPTION;
                    }

                    // Default boxes are 100 wide and 20 high, five per row, filled right to left,
                    // each row 20 points lower: count 0 gives x = 450, y = 40; count 4 gives x =
                    // 50; count 7 (quotient 1, remainder 2) gives x = 250, y = 20.
                    if (location == null)
                    {
                        int iWidth = 100;
                        int remaining = 0;
                        int quotient = Math.DivRem(existSignatureCount, 5, out remaining);
                        location = new Rectangle(new RectangleJ((50 + ((4 - remaining) * iWidth)), (40 - (quotient * 20)), iWidth, 20));
                    }
                    appearance.SetVisibleSignature(location, page, signatureName);

                    // The blank container reserves 4096 * 64 = 262144 bytes for the detached
                    // PKCS#7 contents and SignExternalContainer closes the appearance with that
                    // slot empty, so the final signature must fit within it.
                    IExternalSignatureContainer external = new ExternalBlankSignatureContainer(PdfName.ADOBE_PPKLITE, PdfName.ADBE_PKCS7_DETACHED);
                    MakeSignature.SignExternalContainer(appearance, external, 4096 * 64);


                    // The range stream is every byte of the prepared PDF except the reserved slot;
                    // its SHA-256 digest is what gets signed, and it matches only the exact bytes
                    // now in targetStream.
                    using (Stream st = appearance.GetRangeStream())
                    {
                        result = new EmptySignatureResult(tr.gov.galrebex.renvevik.esya.api.crypto.util.DigestUtil.digestStream(DigestAlg.SHA256, st), targetStream);
                    }

                    return result;
                }
            }
        }

        /// <summary>
        /// Adds a document timestamp with a client built from tsa, or from the configured settings
        /// when tsa is null; the source is rewound first because a caller may have just written it.
        /// </summary>
        public static void AddTimestamp(Stream src, Stream target, TSSettings tsa)
        {
            src.Position = 0;
            using (PdfReader pdfReader = new PdfReader(src))
            {
                if (tsa == null)
                {
                    tsa = AppSettings.TimeStamp.GetTSSettings();
                }
                IzTsClient tsClient = new IzTsClient(tsa);
                using (PdfStamper pdfStamper = PdfStamper.CreateSignature(pdfReader,
                                            target,
                                            '\0', null, true))
                {
                    // "zd-" plus the GUID as 32 hex digits without hyphens gives each timestamp a
                    // distinct field name.
                    LtvTimestamp.Timestamp(pdfStamper.SignatureAppearance, tsClient, $"zd-{Guid.NewGuid():N}");
                }
            }
        }

        /// <summary>
        /// Same as the overload above but with iText's BouncyCastle TSA client; TLS 1.2 is set
        /// process-wide on ServicePointManager before the TSA is contacted.
        /// </summary>
        public static void AddTimestamp(Stream src, Stream target, TSAClientBouncyCastle tsa = null)
        {
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
            src.Position = 0;
            using (PdfReader pdfReader = new PdfReader(src))
            {
                if (tsa == null)
                {
                    tsa = AppSettings.TimeStamp.GetBouncyTimestampConfig();
                }
                using (PdfStamper pdfStamper = PdfStamper.CreateSignature(pdfReader,
                                            target,
                                            '\0', null, true))
                {
                    LtvTimestamp.Timestamp(pdfStamper.SignatureAppearance, tsa, $"zd-{Guid.NewGuid():N}");
                }
            }
        }
        /// <summary>
        /// Returns the timestamped PDF as a new MemoryStream at position 0, copied from the bytes
        /// written to outStream.
        /// </summary>
        public static MemoryStream AddTimestamp(Stream src, TSAClientBouncyCastle tsa = null)
        {
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
            src.Position = 0;
            MemoryStream outStream = new MemoryStream();
            PdfReader pdfReader = new PdfReader(src);
            if (tsa == null)
            {
                tsa = AppSettings.TimeStamp.GetBouncyTimestampConfig();
            }
            PdfStamper pdfStamper = PdfStamper.CreateSignature(pdfReader,
                                        outStream,
                                        '\0', null, true);
            LtvTimestamp.Timestamp(pdfStamper.SignatureAppearance, tsa, $"zd-{Guid.NewGuid():N}");
            return new MemoryStream(outStream.ToArray());

        }
        /// <summary>
        /// For every signature field, verifies the signature to get its certificate chain and
        /// queues OCSP and CRL data for the whole chain; Merge then writes the collected data in
        /// one pass before the append-mode stamper is closed.
        /// </summary>
        public static MemoryStream AddLtv(Stream src)
        {
            MemoryStream outStream = new MemoryStream();
            PdfReader reader = new PdfReader(src);
            PdfStamper stp = new PdfStamper(reader, outStream, '\0', true);

            foreach (string name in stp.AcroFields.GetSignatureNames())
            {
                PdfPKCS7 pkcs7 = stp.AcroFields.VerifySignature(name);
                OcspClientBouncyCastle ocspClient = new OcspClientBouncyCastle(new OcspVerifier(new LtvVerifier(reader), null));
                CrlClientOnline crlClient = new CrlClientOnline(pkcs7.SignCertificateChain);

                stp.LtvVerification.AddVerification(
                        name,
                        ocspClient,
                        crlClient,
                        LtvVerification.CertificateOption.WHOLE_CHAIN,
                        LtvVerification.Level.OCSP_CRL,
                        LtvVerification.CertificateInclusion.YES);
            }
            stp.LtvVerification.Merge();
            stp.Close();
            reader.Close();
            return new MemoryStream(outStream.ToArray());

        }
        /// <summary>
        /// The newest izimza_ field is the one CreateEmptySignature added, hence count minus one:
        /// fields izimza_0 to izimza_2 give 3 and target izimza_2. SignDeferred puts signedBytes
        /// into that field's reserved slot without touching the covered bytes, so they must sign
        /// the digest made for this very PDF.
        /// </summary>
        public MemoryStream CreateSignedPdf(byte[] signedBytes,
            Stream emptySignaturePdf)
        {
            MemoryStream targetStream = new MemoryStream();

            using (PdfReader pdfReader = new PdfReader(emptySignaturePdf))
            {
                int existSignatureCount = GetExistSignatureCount(pdfReader) - 1;
                string signatureName = $"izimza_{existSignatureCount}";
                IExternalSignatureContainer external = new PdfSignContainer(signedBytes);
                MakeSignature.SignDeferred(pdfReader, signatureName, targetStream, external);
            }

            return new MemoryStream(targetStream.ToArray());
        }
        /// <summary>
        /// Same as above but writes straight into the caller's output stream instead of returning a
        /// copy.
        /// </summary>
        public void CreateSignedPdf(byte[] signedBytes,
            Stream emptySignaturePdf, Stream output)
        {
            using (PdfReader pdfReader = new PdfReader(emptySignaturePdf))
            {
                int existSignatureCount = GetExistSignatureCount(pdfReader) - 1;
                string signatureName = $"izimza_{existSignatureCount}";
                IExternalSignatureContainer external = new PdfSignContainer(signedBytes);
                MakeSignature.SignDeferred(pdfReader, signatureName, output, external);
            }

        }

        /// <summary>
        /// Signs only the precomputed digest, not the PDF. The policy file is loaded on every call,
        /// the certificate is validated against it before signing, and the BES-type result is what
        /// CreateSignedPdf expects.
        /// </summary>
        public byte[] Sign(EmptySignatureResult dataToSign,
            string password,
            string certificateSerial, long terminalIndex = 0)
        {
            Licence.CheckLicence(Licence.LicenceModules.PAdES);
            var policy = new SignerPolicy(new Requirements.PolicyFile().FileFullName);
            ESignParams signParams = new ESignParams(policy, null);
            signParams.ValidateCertificateBeforeSigning = true;
            signParams.Params[EParameters.P_CERT_VALIDATION_POLICY] = policy.Policy;
            ESigner eSigner = new ESigner(new ContentFileDigest(dataToSign.DigestData), signParams, DigestAlgorithms.SHA256);

            return eSigner.Sign(password, terminalIndex, certificateSerial, false, ESignatureTypes.TYPE_BES);
        }
        public static MemoryStream SignPdfUnmerged(Stream unsignedPdfStream, long terminalIndex, string certificateSerialNumber, string password)
        {
            // Terminal and certificate are looked up before any PDF work, so a missing terminal or
            // serial fails early with its own exception.
            Terminal terminal = Terminal.GetTerminalByIndex(terminalIndex, false);
            if (terminal == null)
            {
                throw new TerminalNotFoundException($"{terminalIndex} index değerinde terminal bulunamadı.");
            }
            Certificate cert = terminal.GetSignatureCertificate(certificateSerialNumber);
            if (cert == null)
            {
                throw new CertificateNotFoundException("Sertifika bulunamadı.");
            }
            UnmergedPdf unmergedPdf = null;

            MemoryStream outputStream = new MemoryStream();
            unsignedPdfStream.CopyTo(outputStream);
            // CopyTo leaves the input at its end; the rewind is needed because
            // CreateEmptySignature reads it from the current position.
            unsignedPdfStream.Seek(0, SeekOrigin.Begin);

            PdfSigner pdfSigner = new PdfSigner();

            EmptySignatureResult result = pdfSigner.CreateEmptySignature(unsignedPdfStream, cert.OwnerName, false, null);
            byte[] signedData = pdfSigner.Sign(result, password, certificateSerialNumber, terminalIndex);
            // The cast holds because the four-argument CreateEmptySignature always writes into a
            // MemoryStream; UnmergedPdf gets signature, digest and prepared PDF bytes separately
            // instead of merged.
            unmergedPdf = UnmergedPdf.Create(signedData, result.DigestData, ((MemoryStream)result.EmptySignaturePdfStream).ToArray());

            return new MemoryStream(unmergedPdf.UnmergedPdfData);
        }
        public static MemoryStream SignPdf(Stream unsignedPdfStream,
                                               long terminalIndex,
                                               string certificateSerialNumber,
                                               string password,
                                               bool addESignedText = false,
                                               Rectangle location = null, int page = 1)
        {
            Licence.CheckLicence(Licence.LicenceModules.PAdES);
            Terminal terminal = Terminal.GetTerminalByIndex(terminalIndex, false);
            if (terminal == null)
            {
                throw new TerminalNotFoundException($"{terminalIndex} index değerinde terminal bulunamadı.");
            }
            Certificate cert = terminal.GetSignatureCertificate(certificateSerialNumber);
            if (cert == null)
            {
                throw new CertificateNotFoundException("Sertifika bulunamadı.");
            }
            unsignedPdfStream.Position = 0;
            PdfSigner pdfSigner = new PdfSigner();
            EmptySignatureResult result = null;
            using (MemoryStream targetStream = new MemoryStream())
            {
                result = pdfSigner.CreateEmptySignature(unsignedPdfStream, targetStream, cert.OwnerName, addESignedText, location, page);
                byte[] signedData = pdfSigner.Sign(result, password, certificateSerialNumber, terminalIndex);
                // A MemoryStream over the copied bytes starts at position 0, unlike targetStream,
                // which sits at its end after writing, so CreateSignedPdf can read it from the
                // start.
                MemoryStream emptySignaturePdf = new MemoryStream(((MemoryStream)result.EmptySignaturePdfStream).ToArray());
                return pdfSigner.CreateSignedPdf(signedData, emptySignaturePdf);
            }


        }
    }
}
