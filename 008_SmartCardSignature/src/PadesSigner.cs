/*
 * Signs a PDF held in memory with a detached CMS signature through iTextSharp. The card's
 * BaseSigner does the private-key operation through SmartCardSignatureHelper. The certificate
 * chain is built with .NET's X509Chain and embedded; no CRL, OCSP response or time stamp is added.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using iTextSharp.text.pdf;
using iTextSharp.text.pdf.security;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using tr.gov.galrebex.renvevik.esya.api.asn.x509;
using tr.gov.galrebex.renvevik.esya.api.common.crypto;

namespace SmartCardSignature
{
    public class PadesSigner : IDocumentSigner
    {
        private byte[] pdfDoc;
        public string SignatureValue { get; set; }

        public PadesSigner(byte[] pdf)
        {
            this.pdfDoc = pdf;
        }

        public void Dispose()
        {
            //nothing
        }


        public byte[] CreateSign(ECertificate cert, BaseSigner baseSigner)
        {
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            ICollection<ICrlClient> crlClient = null;
            IOcspClient ocspClient = null;
            ITsaClient tsaClient = null;

            var externalSignature = new SmartCardSignatureHelper(cert.asX509Certificate2(), baseSigner, "SHA-256");

            var chain = new X509Chain();
            // NoCheck makes Build skip revocation lookups. Each chain element, leaf first, is
            // converted to a BouncyCastle certificate for iText.
            chain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
            chain.Build(cert.asX509Certificate2());
            var chains = new List<Org.BouncyCastle.X509.X509Certificate>();
            foreach (var chainElement in chain.ChainElements)
            {
                chains.Add(DotNetUtilities.FromX509Certificate(chainElement.Certificate));
            }

            var ms = new MemoryStream();

            var reader = new PdfReader(pdfDoc);
            // '\0' keeps the PDF version and null means no temp file, so all output goes to ms.
            // The final true opens the stamper in append mode, so earlier revisions and signatures
            // stay intact.
            var stamper = PdfStamper.CreateSignature(reader, ms, '\0', null, true);
            var appearance = stamper.SignatureAppearance;
            // An estimated size of 0 lets iText compute the space it reserves for the signature.
            MakeSignature.SignDetached(appearance, externalSignature, chains, crlClient, ocspClient, tsaClient, 0, CryptoStandard.Cms);

            stamper.Close();
            // The bytes are taken after Close so that everything the stamper wrote is included.
            var signedFile = ms.ToArray();


            return signedFile;
        }
    }
}
