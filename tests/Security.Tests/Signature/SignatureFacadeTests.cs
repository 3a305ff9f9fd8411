/*
 * Signs with a self-issued RSA certificate through the format-independent signature factory, in
 * PAdES and CAdES, and validates the results. The constructor stores the key in a PKCS#12 file for
 * PfxSigner, trusts the certificate through a validation policy, and points a signature config at
 * that policy. All of it lives in one temporary folder. xUnit builds a new instance for each test,
 * so each test has its own key and folder, removed by Dispose. PAdES output is also checked with
 * iTextSharp, independently of the facade.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using iTextSharp.text.pdf;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using tr.gov.galrebex.renvevik.esya.api.asn.x509;
using tr.gov.galrebex.renvevik.esya.api.common.util;
using tr.gov.galrebex.renvevik.esya.api.signature;
using tr.gov.galrebex.renvevik.esya.api.signature.config;
using tr.gov.galrebex.renvevik.esya.api.signature.util;
using Xunit;

namespace Security.Tests.Signature
{
    using Signature = tr.gov.galrebex.renvevik.esya.api.signature.Signature;

    /// <summary>
    /// The format-independent facade: PAdES and CAdES signatures made with a PKCS#12 key (PfxSigner)
    /// and checked against a policy that trusts the test's self-issued certificate.
    /// </summary>
    public class SignatureFacadeTests : IDisposable
    {
        /// <summary>
        /// A folder unique to this instance, holding the trusted certificate, the PKCS#12 file, the
        /// policy and the config.
        /// </summary>
        private readonly string mFolder = Path.Combine(Path.GetTempPath(), "facade-" + Guid.NewGuid().ToString("N"));
        private readonly X509Certificate mCert;
        private readonly PfxSigner mSigner;
        private readonly Config mConfig;

        public SignatureFacadeTests()
        {
            // Sets the signature library's licensed state for tests before any of its objects are
            // made.
            LicenseUtil.setLicensedForTests(true);
            Directory.CreateDirectory(Path.Combine(mFolder, "trusted"));
            RsaKeyPairGenerator kpg = new RsaKeyPairGenerator();
            kpg.Init(new KeyGenerationParameters(new SecureRandom(), 2048));
            AsymmetricCipherKeyPair pair = kpg.GenerateKeyPair();
            X509V3CertificateGenerator gen = new X509V3CertificateGenerator();
            X509Name name = new X509Name("CN=Facade Signer, O=Security tests");
            // Tick-based serial, so certificates made by separate instances differ.
            gen.SetSerialNumber(BigInteger.ValueOf(DateTime.UtcNow.Ticks));
            gen.SetIssuerDN(name);
            gen.SetSubjectDN(name);
            // The certificate is valid from a year before now to a year after, so validation at
            // any test time falls inside it.
            gen.SetNotBefore(DateTime.UtcNow.AddYears(-1));
            gen.SetNotAfter(DateTime.UtcNow.AddYears(1));
            gen.SetPublicKey(pair.Public);
            mCert = gen.Generate(new Asn1SignatureFactory("SHA256WITHRSA", pair.Private));
            // Writing the certificate into the trusted folder is what makes the policy accept it.
            File.WriteAllBytes(Path.Combine(mFolder, "trusted", "signer.cer"), mCert.GetEncoded());

            Pkcs12Store store = new Pkcs12StoreBuilder().Build();
            // The key entry's chain holds only the self-issued certificate.
            store.SetKeyEntry("signer", new AsymmetricKeyEntry(pair.Private), new[] { new X509CertificateEntry(mCert) });
            string pfx = Path.Combine(mFolder, "signer.pfx");
            using (FileStream fs = File.Create(pfx))
                store.Save(fs, "1234".ToCharArray(), new SecureRandom());
            mSigner = new PfxSigner("RSA-with-SHA256", pfx, "1234");

            // The policy names the trusted folder by its absolute path.
            File.WriteAllText(Path.Combine(mFolder, "certval-policy.xml"),
                "<validation-policy><trusted-certificates folder=\"" + Path.Combine(mFolder, "trusted") + "\"/></validation-policy>");
            // The config refers to the policy by the bare file name written beside it in the same
            // folder.
            File.WriteAllText(Path.Combine(mFolder, "esya-signature-config.xml"),
                "<esya-signature-config><validation policy-file=\"certval-policy.xml\"/></esya-signature-config>");
            mConfig = new Config(Path.Combine(mFolder, "esya-signature-config.xml"));
        }

        public void Dispose()
        {
            Directory.Delete(mFolder, true);
        }

        /// <summary>
        /// Each context is rooted at the test folder and uses the shared config. Data is attached
        /// only when a Signable is given, as the CAdES test does.
        /// </summary>
        private Context context(Signable aData = null)
        {
            Context c = new Context(new Uri(mFolder));
            c.setConfig(mConfig);
            if (aData != null)
                c.setData(aData);
            return c;
        }

        private byte[] signPdf(byte[] aPdf)
        {
            // The unsigned PDF is read as a PAdES container, and the new signature is added to it.
            SignatureContainer container = SignatureFactory.readContainer(SignatureFormat.PAdES, new MemoryStream(aPdf), context());
            Signature signature = container.createSignature(new ECertificate(mCert.GetEncoded()));
            // The signing time is set before sign so that it is part of the signed attributes.
            signature.setSigningTime(DateTime.Now);
            signature.sign(mSigner);
            MemoryStream output = new MemoryStream();
            // The container writes out the whole signed PDF.
            container.write(output);
            return output.ToArray();
        }

        [Fact]
        public void PadesSignatureIsVerifiedByTheSecondReaderAndTheFacade()
        {
            byte[] signed = signPdf(TestPdf.WithText("Imzalanacak belge"));

            PdfReader reader = new PdfReader(signed);
            string field = reader.AcroFields.GetSignatureNames().Single();
            PdfPkcs7 pkcs7 = reader.AcroFields.VerifySignature(field);
            Assert.True(pkcs7.Verify());
            // The certificate iTextSharp finds in the signature is the test's own.
            Assert.Equal(mCert, pkcs7.SigningCertificate);
            Assert.True(reader.AcroFields.SignatureCoversWholeDocument(field));

            // This readContainer gets no format and must recognise the PDF from its bytes.
            ContainerValidationResult result = SignatureFactory.readContainer(new MemoryStream(signed), context()).verifyAll();
            Assert.Equal(ContainerValidationResultType.ALL_VALID, result.getResultType());
        }

        [Fact]
        public void ChangedPdfFailsValidation()
        {
            byte[] signed = signPdf(TestPdf.WithText("Imzalanacak belge"));
            // A byte of the binary comment line after the header: still a readable PDF, but not the signed one.
            signed[Encoding.ASCII.GetString(signed, 0, 20).IndexOf('\n') + 2] ^= 0x01;

            ContainerValidationResult result = SignatureFactory.readContainer(new MemoryStream(signed), context()).verifyAll();
            Assert.Equal(ContainerValidationResultType.CONTAINS_INVALID, result.getResultType());
            // The one signature in the file is reported invalid.
            Assert.Equal(ResultType.INVALID, result.getSignatureValidationResults().Values.Single().getResultType());
        }

        [Fact]
        public void CadesSignatureMadeThroughTheFactoryValidates()
        {
            // The content is held in memory, with a file name and a MIME type.
            Signable data = new SignableBytes(Encoding.UTF8.GetBytes("imzalanacak belge"), "belge.txt", "text/plain");
            SignatureContainer container = SignatureFactory.createContainer(SignatureFormat.CAdES, context(data));
            container.createSignature(new ECertificate(mCert.GetEncoded())).sign(mSigner);
            MemoryStream cms = new MemoryStream();
            container.write(cms);

            // It is read back with a context holding the same Signable as at signing.
            ContainerValidationResult result = SignatureFactory.readContainer(new MemoryStream(cms.ToArray()), context(data)).verifyAll();
            Assert.Equal(ContainerValidationResultType.ALL_VALID, result.getResultType());
            SignatureValidationResult signatureResult = result.getSignatureValidationResults().Values.Single();
            // The certificate reported by validation is byte-for-byte the signer's certificate.
            Assert.Equal(mCert.GetEncoded(), signatureResult.getCertificateStatusInfo().getCertificate().getBytes());
        }
    }
}
