/*
 * End-to-end tests that drive the signing library's own classes inside an isolated AppDomain. Each
 * [Fact] hands a static body to WithCard, which creates a token holding a fresh RSA key and
 * certificate, optionally starts a local timestamp server, builds a TalleZoDomain whose config
 * points at that server, and passes the certificate bytes and working folder to the body through
 * TalleZoDomain.Args. Most bodies start with Prepare, then build CAdES, XAdES or PAdES signatures
 * on the token and check them with BouncyCastle or the library's validators. An exception inside
 * the domain comes back to xUnit as an XunitException through TalleZoDomain.Run. The mobile,
 * licence and requirements tests build their domain directly, without a token.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Cms;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using Security.Tests.SmartCard;
using TalleZo;
using TalleZo.MobileSignature;
using TalleZo.MobileSignatureService;
using TalleZo.Requirements;
using TalleZo.Validators;
using tr.gov.galrebex.renvevik.esya.api.common.util;
using tr.gov.galrebex.renvevik.esya.api.crypto.alg;
using tr.gov.galrebex.renvevik.esya.api.signature;
using Xunit;
using Certificate = TalleZo.Certificate;
using XMLSignature = tr.gov.galrebex.renvevik.esya.api.xmlsignature.XMLSignature;
using XmlContext = tr.gov.galrebex.renvevik.esya.api.xmlsignature.Context;

namespace Security.Tests.TalleZo
{
    using ESigner = global::TalleZo.ESigner;

    /// <summary>
    /// 007_TalleZo through its own classes, each body in an AppDomain configured by 007's app.config: a SoftHSM2
    /// token stands in for the card, stubs/TimestampServer for the timestamp authority and
    /// stubs/MobileSignatureServer for the mobile-signature broker. Signatures are checked with BouncyCastle or
    /// the API's validators. The product licence is entered through the test-only Licence.SetLicensedForTests.
    /// </summary>
    [Collection(SoftHsmToken.Collection)]
    public class TalleZoTests
    {
        /// <summary>
        /// The same PIN is given to the token when it is created and to every signing call, so the
        /// card login succeeds.
        /// </summary>
        private const string Pin = "1234";
        /// <summary>
        /// UTF-8 bytes with non-ASCII characters; every CAdES check that verifies detached content
        /// compares against exactly these bytes.
        /// </summary>
        private static readonly byte[] Data = Encoding.UTF8.GetBytes("TalleZo imza içeriği");

        /// <summary>
        /// A port of 0 means no timestamp server: the domain keeps the default timestamp URL from
        /// the config file.
        /// </summary>
        private static void WithCard(CrossAppDomainDelegate aBody, int aTimestampPort = 0)
        {
            // The using blocks dispose in reverse order: the domain first, which deletes the
            // working folder, then the server, then the token. A null server is skipped by using.
            using (SoftHsmToken token = new SoftHsmToken("TalleZo Kart", Pin))
            using (TimestampServer.TimestampServer tsa = aTimestampPort == 0 ? null : new TimestampServer.TimestampServer(aTimestampPort))
            using (TalleZoDomain domain = new TalleZoDomain(aTimestampUrl: tsa?.Url ?? "http://127.0.0.1:8318/"))
            {
                // The key and certificate are added after the domain exists but before Run, so the
                // body finds them when it lists terminals.
                X509Certificate cert = token.AddKeyAndCertificate(SoftHsmToken.NewRsaKeyPair(), "CN=TalleZo Imzaci, C=TR",
                    KeyUsage.NonRepudiation | KeyUsage.DigitalSignature);
                // The bodies rely on this order: Args[0] is the certificate's DER encoding and
                // Args[1] is the working folder.
                domain.Run(aBody, cert.GetEncoded(), domain.WorkingDirectory);
            }
        }

        // In the test domain: licence for the tests, the files SetRequirements writes, the test certificate as
        // trusted root, and the card's terminal and certificate.
        private static Tuple<Terminal, Certificate, X509Certificate> Prepare()
        {
            // Bodies run in a fresh domain, so the licence flags and requirements must be set
            // there on every run; setting them in the test process would not reach the domain.
            Licence.SetLicensedForTests(true);
            LicenseUtil.setLicensedForTests(true);
            RequiremenetsHandler.SetRequirements(true);
            // Args can only be read from inside the domain, so Prepare must run from a body passed
            // to WithCard.
            X509Certificate cert = new X509CertificateParser().ReadCertificate((byte[])TalleZoDomain.Args[0]);
            File.WriteAllBytes(Path.Combine(new TrustedCertificadesFiles().FolderPath, "test-root.crt"), cert.GetEncoded());
            foreach (Terminal terminal in EasySigner.GetTerminals())
            {
                // Record.Exception returns null when listing does not throw, so a terminal whose
                // listing throws is skipped instead of failing the test. The listing is then
                // called a second time to take the first certificate.
                Certificate found = Record.Exception(() => EasySigner.GetCertificates(terminal.Index).ToList()) == null
                    ? EasySigner.GetCertificates(terminal.Index).FirstOrDefault() : null;
                if (found != null)
                    return Tuple.Create(terminal, found, cert);
            }
            // Reached when no terminal lists any certificate, including when GetTerminals returns
            // nothing.
            throw new InvalidOperationException("The token's terminal was not found.");
        }

        /// <summary>
        /// Pre-sign validation is off. TerminalsBody shows that only a trust-only policy accepts
        /// this certificate, so the default policy is not relied on while signing.
        /// </summary>
        private static ESigner NewSigner(Content aContent, ESignParams.TimestampSettings aTimestamp = null)
        {
            ESignParams parameters = new ESignParams(new SignerPolicy(), aTimestamp);
            parameters.ValidateCertificateBeforeSigning = false;
            return new ESigner(aContent, parameters, DigestAlgorithms.SHA256);
        }

        /// <summary>
        /// Pass null for attached CMS. Otherwise the content is supplied separately, and
        /// BouncyCastle recomputes its digest and checks it against the signed message-digest
        /// attribute.
        /// </summary>
        private static SignerInformation[] VerifyCms(byte[] aCms, byte[] aDetachedContent, X509Certificate aCert)
        {
            CmsSignedData signedData = aDetachedContent == null ? new CmsSignedData(aCms) : new CmsSignedData(new CmsProcessableByteArray(aDetachedContent), aCms);
            SignerInformation[] signers = signedData.GetSignerInfos().GetSigners().ToArray();
            Assert.NotEmpty(signers);
            // Only top-level signers are checked here; a test that needs its counter-signatures
            // verified checks them itself.
            foreach (SignerInformation signer in signers)
                Assert.True(signer.Verify(aCert));
            return signers;
        }

        [Fact]
        public void TerminalsCertificatesAndValidationAgainstAPolicy() => WithCard(TerminalsBody);

        private static void TerminalsBody()
        {
            var card = Prepare();
            // BigInteger.ToString gives the serial number in decimal, so the library's serial
            // string is expected in decimal form too.
            Assert.Equal(card.Item3.SerialNumber.ToString(), card.Item2.CertificateSerialNumber);
            Assert.Equal("TalleZo Imzaci", card.Item2.OwnerName);
            // The default policy written by SetRequirements trusts the eCerts folder; without revocation addresses
            // in the certificate, the policy below (trust only) is the one that passes.
            string folder = (string)TalleZoDomain.Args[1];
            string trusting = Path.Combine(folder, "trusting.xml"), empty = Path.Combine(folder, "empty.xml");
            File.WriteAllText(trusting, "<validation-policy><trusted-certificates folder=\"" + new TrustedCertificadesFiles().FolderPath + "\"/></validation-policy>");
            File.WriteAllText(empty, "<validation-policy/>");
            // The trusting policy names the folder Prepare wrote the certificate into, so the
            // check passes; the empty policy has nothing to trust and must fail.
            Assert.True(card.Item2.ValidateCertificate(new SignerPolicy(trusting)).IsValidationSuccess);
            Assert.False(card.Item2.ValidateCertificate(new SignerPolicy(empty)).IsValidationSuccess);
        }

        /// <summary>
        /// Port 18461 starts the timestamp server and, through WithCard, goes into the domain's
        /// config; the ES-T settings in the body name the same port.
        /// </summary>
        [Fact]
        public void CadesOnCardAttachedDetachedAndTimestamped() => WithCard(CadesBody, 18461);

        private static void CadesBody()
        {
            var card = Prepare();
            long slot = card.Item1.Index;
            string serial = card.Item2.CertificateSerialNumber;

            // The true flag gives attached content: VerifyCms is given null and GetContent returns
            // the original bytes.
            byte[] attached = NewSigner(Content.ContentFromByteArray(Data)).Sign(Pin, slot, serial, true);
            VerifyCms(attached, null, card.Item3);
            SignedContent signed = new SignedContent(attached);
            Assert.Equal(Data, signed.GetContent());
            // The signer certificate's raw DER is compared, not just its serial number or name.
            Assert.Equal(card.Item3.GetEncoded(), signed.AllSigners.Single().SignerCertificate.AsX509Certificate2().RawData);

            // Detached, then the content put back by SignedContent.
            byte[] detached = new SignedContent(attached).GetSignatureDataWithoutContent();
            // The detached copy still parses and reports that its content is external, so the
            // content must be supplied for verification.
            Assert.True(new SignedContent(detached).IsExternalContent);
            VerifyCms(detached, Data, card.Item3);
            // Putting the content back must yield CMS that verifies with no external content.
            VerifyCms(SignedContent.AttachExternalContent(Content.ContentFromByteArray(detached), Content.ContentFromByteArray(Data)), null, card.Item3);

            // ES-T: a signature timestamp from the stand-in authority.
            ESignParams.TimestampSettings ts = new ESignParams.TimestampSettings { HostUrl = "http://127.0.0.1:18461/", DigestAlgorithm = DigestAlgorithms.SHA256 };
            // Here the flag is false, so the ES-T signature is detached and is verified against
            // Data.
            byte[] est = NewSigner(Content.ContentFromByteArray(Data), ts).Sign(Pin, slot, serial, false, ESignatureTypes.TYPE_EST);
            SignerInformation signer = VerifyCms(est, Data, card.Item3).Single();
            // The attribute table returns null when the attribute is missing, so this asserts that
            // a signature timestamp token was added.
            Assert.NotNull(signer.UnsignedAttributes[PkcsObjectIdentifiers.IdAASignatureTimeStampToken]);
        }

        [Fact]
        public void SerialAndParallelSignatures() => WithCard(SerialParallelBody);

        private static void SerialParallelBody()
        {
            var card = Prepare();
            long slot = card.Item1.Index;
            string serial = card.Item2.CertificateSerialNumber;
            byte[] first = NewSigner(Content.ContentFromByteArray(Data)).Sign(Pin, slot, serial, true);

            // A parallel signature adds a second top-level signer beside the first, so VerifyCms
            // must find exactly two.
            byte[] parallel = NewSigner(Content.ContentFromByteArray(first)).SignParallel(Pin, slot, serial, ESignatureTypes.TYPE_BES);
            Assert.Equal(2, VerifyCms(parallel, null, card.Item3).Length);

            byte[] serialSigned = NewSigner(Content.ContentFromByteArray(first)).SignSerial(Pin, slot, serial, ESignatureTypes.TYPE_BES);
            // A serial signature leaves one top-level signer carrying one counter-signature, which
            // VerifyCms does not check and is verified on the next line.
            SignerInformation counter = VerifyCms(serialSigned, null, card.Item3).Single().GetCounterSignatures().GetSigners().Single();
            Assert.True(counter.Verify(card.Item3));
            Assert.True(new SignedContent(serialSigned).SignerList.Single().CounterSigners.Single().IsCounterSignature);

            // Data is raw content, not CMS, so signing it serially is rejected with
            // NotSignedDataException.
            Assert.Throws<global::TalleZo.NotSignedDataException>(() => NewSigner(Content.ContentFromByteArray(Data)).SignSerial(Pin, slot, serial, ESignatureTypes.TYPE_BES));
        }

        [Fact]
        public void SignOverADigestAndTwoStepWithAnExternalSigner() => WithCard(DigestBody);

        private static void DigestBody()
        {
            var card = Prepare();
            long slot = card.Item1.Index;
            string serial = card.Item2.CertificateSerialNumber;
            byte[] digest = DigestUtilities.CalculateDigest("SHA-256", Data);
            // Only the SHA-256 digest reaches the signer. Verifying against the full Data proves
            // the digest was used as the message-digest attribute.
            byte[] overDigest = NewSigner(Content.ContentFromDigest(digest)).Sign(Pin, slot, serial, false);
            VerifyCms(overDigest, Data, card.Item3);

            // Two steps: the bytes to be signed, their signature value made apart, then the signature from both.
            DateTime time = DateTime.UtcNow;
            ESignParams parameters = new ESignParams(new SignerPolicy());
            // The same time value is passed here and to the final Sign, so both steps build their
            // signed attributes from one signing time.
            byte[] toBeSigned = DigestCalculator.GetDigestForCAdES(Content.ContentFromByteArray(Data), card.Item2, parameters, time);
            ESigner signer = NewSigner(Content.ContentFromByteArray(Data));
            byte[] value = signer.GetSignatureValue(Pin, slot, serial, toBeSigned);
            // PseudoSigner supplies the value the card computed in the previous step instead of
            // signing again.
            byte[] twoStep = signer.Sign(new PseudoSigner(value), card.Item2, ESignatureTypes.TYPE_BES, false, time);
            VerifyCms(twoStep, Data, card.Item3);
        }

        [Fact]
        public void UpgradesToEsTOfTheFirstAndOfAllSignatures() => WithCard(UpgradeBody, 18462);

        private static void UpgradeBody()
        {
            var card = Prepare();
            byte[] bes = NewSigner(Content.ContentFromByteArray(Data)).Sign(Pin, card.Item1.Index, card.Item2.CertificateSerialNumber, true);
            // The output file goes in the working folder and is deleted with it when the domain is
            // disposed.
            string upgraded = Path.Combine((string)TalleZoDomain.Args[1], "upgraded.p7s");
            // The timestamp server comes from the ts.* settings of the app.config.
            Esigner.Upgrade(new MemoryStream(bes), SignatureFormats.CAdES, upgraded, ESignatureTypes.TYPE_EST);
            SignerInformation signer = VerifyCms(File.ReadAllBytes(upgraded), null, card.Item3).Single();
            Assert.NotNull(signer.UnsignedAttributes[PkcsObjectIdentifiers.IdAASignatureTimeStampToken]);

            // UpgradeAll: the signature and its counter signature each get a timestamp over their signature value.
            byte[] serial = NewSigner(Content.ContentFromByteArray(bes)).SignSerial(Pin, card.Item1.Index, card.Item2.CertificateSerialNumber, ESignatureTypes.TYPE_BES);
            // The CMS here is the BES signature with one counter-signature, so the upgraded stream
            // must still have one top-level signer.
            signer = VerifyCms(ESigner.UpgradeAll(new MemoryStream(serial), SignatureFormats.CAdES, SignatureTypes.ES_T).ToArray(), null, card.Item3).Single();
            foreach (SignerInformation upgradedSigner in new[] { signer, signer.GetCounterSignatures().GetSigners().Single() })
            {
                Assert.True(upgradedSigner.Verify(card.Item3));
                Asn1Encodable token = upgradedSigner.UnsignedAttributes[PkcsObjectIdentifiers.IdAASignatureTimeStampToken].AttrValues[0];
                // Each timestamp's message imprint must equal the SHA-256 of that signer's own
                // signature value. A timestamp placed on the wrong signer would carry the other
                // signer's digest and fail.
                Assert.Equal(DigestUtilities.CalculateDigest("SHA-256", upgradedSigner.GetSignature()),
                    new Org.BouncyCastle.Tsp.TimeStampToken(new CmsSignedData(token.GetEncoded())).TimeStampInfo.GetMessageImprintDigest());
            }
        }

        [Fact]
        public void XadesEnvelopedAndTwoStep() => WithCard(XadesBody);

        private static void XadesBody()
        {
            var card = Prepare();
            XmlDocument document = new XmlDocument();
            // The empty oa:Signature element is where the signature is placed.
            document.LoadXml("<oa:Belge xmlns:oa=\"urn:test:oa\"><oa:Tutar>12.50</oa:Tutar><oa:Signature/></oa:Belge>");
            XmlDocument signed = new XmlSigner().Sign(document, card.Item1.Index, card.Item2.CertificateSerialNumber, Pin);
            XmlContext context = XmlSigner.createContext();
            // The validation result is compared as XML text, so only its VALID marker is checked.
            Assert.Contains("type=\"VALID\"", XMLSignature.parse(signed, context).verify().toXml());

            XmlContext twoStepContext = XmlSigner.createContext();
            twoStepContext.Document = new XmlDocument();
            twoStepContext.Document.LoadXml("<oa:Belge xmlns:oa=\"urn:test:oa\"><oa:Signature/></oa:Belge>");
            XmlSigner xmlSigner = new XmlSigner();
            XMLSignature pending;
            // The first step returns the bytes to sign and, through pending, the unfinished
            // signature that AttachSignature completes.
            byte[] toBeSigned = xmlSigner.CalculateDigest(twoStepContext, card.Item2.SignatureCertificate, out pending);
            // The card signs toBeSigned through the CAdES signer's GetSignatureValue, the same
            // path DigestBody uses.
            byte[] value = NewSigner(Content.ContentFromByteArray(Data)).GetSignatureValue(Pin, card.Item1.Index, card.Item2.CertificateSerialNumber, toBeSigned);
            XmlDocument twoStep = xmlSigner.AttachSignature(twoStepContext, value, pending);
            Assert.Contains("type=\"VALID\"", XMLSignature.parse(twoStep, XmlSigner.createContext()).verify().toXml());
        }

        [Fact]
        public void XadesSerialSignaturesTwiceInOneProcess() => WithCard(XadesSerialBody, 18465);

        // Each counter-signature logs the card in: the second fails unless the first logged out and closed.
        private static void XadesSerialBody()
        {
            var card = Prepare();
            XmlDocument signed = new XmlDocument();
            signed.LoadXml("<oa:Belge xmlns:oa=\"urn:test:oa\"><oa:Signature/></oa:Belge>");
            signed = new XmlSigner().Sign(signed, card.Item1.Index, card.Item2.CertificateSerialNumber, Pin);
            // Two plain counter-signatures. With the time-stamped one below, that gives the three
            // counted later.
            for (int i = 0; i < 2; i++)
                signed = new XmlSigner().SignSerial(signed, card.Item1.Index, card.Item2.CertificateSerialNumber, Pin);
            // With upgrade and a time-stamp configuration the counter-signature is time-stamped.
            XmlDocument tsConfig = new XmlDocument { InnerXml = "<timestamp-server url=\"http://127.0.0.1:18465/\"/>" };
            signed = new XmlSigner().SignSerial(signed, card.Item1.Index, card.Item2.CertificateSerialNumber, Pin, "oa:Signature", true, new tr.gov.galrebex.renvevik.esya.api.xmlsignature.config.TimestampConfig(tsConfig.DocumentElement));
            XMLSignature parsed = XMLSignature.parse(signed, XmlSigner.createContext());
            // Three counter-signatures are expected in all, the last being the time-stamped one.
            Assert.Equal(3, parsed.AllCounterSignatures.Count);
            Assert.Equal(tr.gov.galrebex.renvevik.esya.api.xmlsignature.SignatureType.XadES_T, parsed.AllCounterSignatures.Last().SignatureType);
            Assert.StartsWith("<ValidationResult type=\"VALID\"", parsed.verify().toXml());
        }

        [Fact]
        public void GuaranteeThenSerialGuaranteeKeepEveryIdUnique() => WithCard(GuaranteeBody);

        // The guarantee signature takes its Id from cbc:URI but its parts keep the first free base; the
        // counter-signature must not take that base again.
        private static void GuaranteeBody()
        {
            var card = Prepare();
            XmlDocument ubl = new XmlDocument();
            ubl.LoadXml("<Invoice xmlns=\"urn:oasis:names:specification:ubl:schema:xsd:Invoice-2\" xmlns:cac=\"urn:oasis:names:specification:ubl:schema:xsd:CommonAggregateComponents-2\" xmlns:cbc=\"urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2\" xmlns:ext=\"urn:oasis:names:specification:ubl:schema:xsd:CommonExtensionComponents-2\">"
                + "<ext:UBLExtensions><ext:UBLExtension><ext:ExtensionContent/></ext:UBLExtension></ext:UBLExtensions><cbc:ID>T1</cbc:ID>"
                + "<cac:Signature><cac:DigitalSignatureAttachment><cac:ExternalReference><cbc:URI>#Signature_T1</cbc:URI></cac:ExternalReference></cac:DigitalSignatureAttachment></cac:Signature></Invoice>");
            XmlSigner signer = new XmlSigner();
            XmlDocument signed = signer.SignGuarantee(ubl, card.Item1.Index, card.Item2.CertificateSerialNumber, Pin);
            signed = signer.SignSerialGuarantee(signed, card.Item1.Index, card.Item2.CertificateSerialNumber, Pin, true);
            // Every Id attribute in the document is collected. For example, if both signatures
            // used the same base, two Ids would repeat, Distinct would count fewer, and the
            // assertion would fail.
            string[] ids = signed.SelectNodes("//@Id").Cast<XmlAttribute>().Select(a => a.Value).ToArray();
            Assert.Equal(ids.Length, ids.Distinct().Count());
            Assert.StartsWith("<ValidationResult type=\"VALID\"", XMLSignature.parse(signed, XmlSigner.createContext()).verify().toXml());
        }

        [Fact]
        public void RequirementsLoadTheLicenceTwiceInOneProcess()
        {
            // No card or timestamp server is needed; only the config file and working folder
            // matter here.
            using (TalleZoDomain domain = new TalleZoDomain())
                domain.Run(RequirementsTwiceBody);
        }

        private static void RequirementsTwiceBody()
        {
            Licence.SetLicensedForTests(true);
            LicenseUtil.setLicensedForTests(true);
            RequiremenetsHandler.SetRequirements(true);
            // The test passes only if the second SetRequirements in the same domain does not
            // throw.
            RequiremenetsHandler.SetRequirements(true);
        }

        [Fact]
        public void ValidatorJudgesCadesContainers() => WithCard(ValidationBody);

        private static void ValidationBody()
        {
            var card = Prepare();
            // Attached CAdES-BES from the card, judged by the library's validator rather than
            // BouncyCastle.
            byte[] signature = NewSigner(Content.ContentFromByteArray(Data)).Sign(Pin, card.Item1.Index, card.Item2.CertificateSerialNumber, true);
            ESignValidateResult result = new ESignValidator().ValidateFile(signature);
            // On failure, the message lists each signature's result to help diagnose it.
            Assert.True(result.IsValid, string.Join("; ", result.SignatureValidationResults.Select(r => r.ToString())));
            // Flipping bits in one byte near the end of the CMS must make the signature invalid.
            signature[signature.Length - 10] ^= 0x55;
            Assert.False(new ESignValidator().ValidateFile(signature).IsValid);
            ESignValidateResult invalid = new ESignValidator().ValidateFile(signature);
            // An aggregate result is valid only if every result in it is valid: one valid result
            // passes, and adding an invalid one fails it.
            Assert.True(new ESignValidateResult(new[] { result }).IsValid);
            Assert.False(new ESignValidateResult(new[] { result, invalid }).IsValid);
        }

        [Fact]
        public void PadesSignTimestampAndValidate() => WithCard(PadesBody, 18464);

        private static void PadesBody()
        {
            var card = Prepare();
            byte[] unsigned = TestPdf.WithText("TalleZo PAdES");

            // Field reserved, CMS over its digest made on the card, CMS embedded: in one call, with the 5070 notice.
            MemoryStream signedPdf = PdfSigner.SignPdf(new MemoryStream(unsigned), card.Item1.Index, card.Item2.CertificateSerialNumber, Pin, true);
            // The failure message joins each result's status and message.
            ESignValidateResult result = new PadesValidator().ValidateFile(signedPdf.ToArray());
            Assert.True(result.IsValid, string.Join("; ", result.SignatureValidationResults.Select(r => r.Result + " " + r.Message)));
            Assert.Equal("TalleZo Imzaci", result.SignatureValidationResults.Single().Certificate.OwnerName);

            // A document timestamp from the stand-in authority on top: valid over the new revision, not once one of its
            // bytes (covered by the timestamp alone) is changed.
            MemoryStream stamped = new MemoryStream();
            // The document timestamp is appended as an incremental revision after the signed
            // bytes.
            PdfSigner.AddTimestamp(signedPdf, stamped, new tr.gov.galrebex.renvevik.esya.api.infra.tsclient.TSSettings("http://127.0.0.1:18464/", 0, "", DigestAlg.SHA256));
            byte[] stampedBytes = stamped.ToArray();
            ESignValidateResult stampedResult = new PadesValidator().ValidateFile(stampedBytes);
            // Two results are expected: the card's signature and the document timestamp.
            Assert.Equal(2, stampedResult.SignatureValidationResults.Count());
            Assert.True(stampedResult.IsValid, string.Join("; ", stampedResult.SignatureValidationResults.Select(r => r.Result + " " + r.Message)));
            // Index signedPdf.Length is the first byte after the original file, the start of the
            // appended revision. Only the timestamp covers it, so changing it must invalidate the
            // file while the first signature's range is untouched.
            stampedBytes[signedPdf.Length] = (byte)' ';           // the line break that begins the new revision
            Assert.False(new PadesValidator().ValidateFile(stampedBytes).IsValid);

            // Unmerged package: the card's CMS, the digest it signs and the prepared PDF, embedded afterwards.
            UnmergedPdf package = new UnmergedPdf(PdfSigner.SignPdfUnmerged(new MemoryStream(unsigned), card.Item1.Index, card.Item2.CertificateSerialNumber, Pin));
            // The unmerged CMS carries no content, so it is checked by hand rather than through
            // VerifyCms.
            SignerInformation packaged = new CmsSignedData(package.CAdESSignature.ToArray()).GetSignerInfos().GetSigners().Single();
            // The message-digest attribute must equal the digest returned in the package.
            Assert.Equal(package.Digest.ToArray(), ((Asn1OctetString)packaged.SignedAttributes[CmsAttributes.MessageDigest].AttrValues[0]).GetOctets());
            Org.BouncyCastle.Crypto.ISigner check = SignerUtilities.GetSigner("SHA256WITHRSA");
            check.Init(false, card.Item3.GetPublicKey());
            byte[] signedAttributes = packaged.GetEncodedSignedAttributes();
            check.BlockUpdate(signedAttributes, 0, signedAttributes.Length);
            // The signature value is verified over the DER of the signed attributes with the
            // card's public key, which shows that the card signed these attributes.
            Assert.True(check.VerifySignature(packaged.GetSignature()));
            // Merging the CMS into the prepared PDF must give a file the PAdES validator accepts.
            MemoryStream merged = new PdfSigner().CreateSignedPdf(package.CAdESSignature.ToArray(), new MemoryStream(package.PdfData.ToArray()));
            Assert.True(new PadesValidator().ValidateFile(merged.ToArray()).IsValid);

            byte[] changed = signedPdf.ToArray();
            // Flipping the low bit of byte 11 changes data inside the signed range, so validation
            // must fail.
            changed[11] ^= 0x01;                                 // in the header's binary comment, inside the signed range
            Assert.False(new PadesValidator().ValidateFile(changed).IsValid);
        }

        [Fact]
        public void MobileSignaturesThroughTheBroker()
        {
            // The broker's port is passed as the domain's mobile port, so the config's mobile
            // address points at this broker. The body receives the broker's certificate for the
            // subscriber.
            using (MobileSignatureServer.MobileSignatureServer broker = new MobileSignatureServer.MobileSignatureServer(18463, "5551112233"))
            using (TalleZoDomain domain = new TalleZoDomain(18463))
                domain.Run(MobileBody, broker.GetCertificate("5551112233").GetEncoded());
        }

        private static void MobileBody()
        {
            // Only this licence flag is set: no token is used, so Prepare and the requirements are
            // not run.
            LicenseUtil.setLicensedForTests(true);
            X509Certificate cert = new X509CertificateParser().ReadCertificate((byte[])TalleZoDomain.Args[0]);

            // MobileSign: CAdES-BES whose hash the broker signs with the subscriber's key, carrying their certificate.
            byte[] signed = new MobileSign().Sign(Data, "5551112233", MobileSign.GsmOperator.RENVEZO, "imza");
            VerifyCms(signed, null, cert);
            // EnumerateMatches(null) returns every certificate, and Single asserts that the CMS
            // carries exactly one, equal to the broker's.
            Assert.Equal(cert, new CmsSignedData(signed).GetCertificates().EnumerateMatches(null).Single());

            // The fingerprint shown on the phone, in groups of four hex digits.
            string hash = Convert.ToBase64String(DigestUtilities.CalculateDigest("SHA-256", Data));
            string shown = (string)MobileSignatureFactory.CreateInsMobileSigner(MobileSign.GsmOperator.RENVEZO).GetFingerPrint("5551112233", MobileSign.GsmOperator.RENVEZO, hash);
            // Sixteen groups of four uppercase hex digits make 64 digits, that is 32 bytes.
            Assert.Matches("^[0-9A-F]{4}( [0-9A-F]{4}){15}$", shown);

            // Vodafone: fingerprint from the broker, then the broker's detached CMS over the content.
            IMobileSignerTest(hash, cert);

            // If Sign did not throw, unknown would be null and reading Message would throw, so the
            // test still fails.
            Exception unknown = Record.Exception(() => new MobileSign().Sign(Data, "5550000000", MobileSign.GsmOperator.RALROVAN, "imza"));
            Assert.Equal("Telefon numarası geçersiz veya mobil imza abonesi değil.", unknown.Message);
        }

        private static void IMobileSignerTest(string aHash, X509Certificate aCert)
        {
            var vodafone = MobileSignatureFactory.CreateInsMobileSigner(MobileSign.GsmOperator.VODAFONE);
            VodafoneFingerPrintResult fingerPrint = (VodafoneFingerPrintResult)vodafone.GetFingerPrint("5551112233", MobileSign.GsmOperator.VODAFONE, aHash);
            // The fingerprint result carries the subscriber certificate in Base64, which must
            // match the broker's certificate byte for byte.
            Assert.Equal(aCert.GetEncoded(), Convert.FromBase64String(fingerPrint.UserCert));
            // The request carries no content; Data reaches the broker only through the hash given
            // to GetFingerPrint. Verifying the detached CMS against Data shows the broker signed
            // that hash.
            byte[] cms = vodafone.Sign(new MobileSignRequestDto { PhoneNumber = "5551112233", DisplayText = "imza", VodafoneFingerPrintResult = fingerPrint });
            VerifyCms(cms, Data, aCert);
        }

        [Fact]
        public void LicencesStayInForce()
        {
            using (TalleZoDomain domain = new TalleZoDomain())
                domain.Run(LicenceBody);
        }

        private static void LicenceBody()
        {
            // Nothing in this fresh domain sets the licence flags, so creating a signer must throw
            // LicenceException.
            Assert.Throws<LicenceException>(() => new ESigner(Content.ContentFromByteArray(Data), null, DigestAlgorithms.SHA256));
            // Both a well-formed Base64 string and a string that is not Base64 must be rejected as
            // licence keys.
            Assert.Throws<LicenceException>(() => Licence.SetLicence("bm90IGEgbGljZW5jZSBrZXk="));
            Assert.Throws<LicenceException>(() => Licence.SetLicence("not a licence key"));
        }
    }
}
