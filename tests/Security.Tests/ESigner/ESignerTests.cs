/*
 * Tests the signing manager against a SoftHSM2 token. ESignerCard loads three keys with
 * certificates onto the token and writes two of them into a temporary trusted folder. Through
 * reflection it then puts validation policies that name that folder into Constants' private static
 * fields, starts the manager, and finds the terminal that lists the qualified certificate. The
 * test class builds CAdES digest, enveloped XAdES and PAdES documents and signs them through the
 * manager's callback. It checks each output with BouncyCastle, SignedXml or iTextSharp against the
 * expected certificate. Because the manager is a process-wide singleton, each test selects its own
 * certificate and PIN before signing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Xml;
using ESigner;
using iTextSharp.text.pdf;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Asn1.X509.Qualified;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Security.Tests.SmartCard;
using tr.gov.galrebex.renvevik.esya.api.asn.x509;
using tr.gov.galrebex.renvevik.esya.api.certificate.validation.policy;
using tr.gov.galrebex.renvevik.esya.api.common.util;
using tr.gov.galrebex.renvevik.esya.api.smartcard.pkcs11;
using Xunit;
using Document = ESigner.Document;
using X509Certificate = Org.BouncyCastle.X509.X509Certificate;

namespace Security.Tests.ESigner
{
    /// <summary>
    /// A SoftHSM2 card with a qualified-looking certificate, a fiscal-seal-looking one and a plain one; the validation
    /// policies (Config/ files beside the tests) trust the first two. The manager is started behind the licence.
    /// </summary>
    public sealed class ESignerCard : IDisposable
    {
        public const string Pin = "1234";
        /// <summary>
        /// All three certificates get this same usage, so usage is not what separates the listed
        /// ones from the unlisted one.
        /// </summary>
        private const int SigningUsage = KeyUsage.NonRepudiation | KeyUsage.DigitalSignature;
        // The fiscal-seal policy OID the API base tests use too (the setting is process-wide).
        private const string FiscalSealPolicy = "1.3.6.1.4.1.99999.1.1";

        // One trusted folder for the process: the manager reads the policies naming it once.
        private static readonly string sTrusted = Path.Combine(Path.GetTempPath(), "esigner-trusted-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Two random file names inside the shared folder. Dispose deletes them, but the folder
        /// itself stays for the rest of the process.
        /// </summary>
        private readonly string[] mTrustedFiles;
        public readonly SoftHsmToken Token = new SoftHsmToken("ESigner Karti", Pin);
        /// <summary>
        /// Kept public so the PFX test can write this same private key into a file.
        /// </summary>
        public readonly AsymmetricCipherKeyPair QualifiedKeys = SoftHsmToken.NewRsaKeyPair();
        public readonly X509Certificate Qualified;
        public readonly X509Certificate FiscalSeal;
        public readonly ESignerManager Manager;
        public readonly int Terminal;

        public ESignerCard()
        {
            LicenseUtil.setLicensedForTests(true);
            ECertificate.setMaliMuhurPolicyOIDs(FiscalSealPolicy);
            // Subject serial 12345678901 is what GetCertificateByUIDNumber finds later. The
            // QcCompliance statement is the only extension this certificate gets.
            Qualified = Token.AddKeyAndCertificate(QualifiedKeys, "SERIALNUMBER=12345678901, CN=Nitelikli Imzaci", SigningUsage,
                g => g.AddExtension(X509Extensions.QCStatements, false, new DerSequence(new QCStatement(EtsiQCObjectIdentifiers.IdEtsiQcsQcCompliance))));
            // Carries FiscalSealPolicy in its certificate policies, the OID registered just above.
            FiscalSeal = Token.AddKeyAndCertificate(SoftHsmToken.NewRsaKeyPair(), "SERIALNUMBER=1234567890, CN=Mali Muhur", SigningUsage,
                g => g.AddExtension(X509Extensions.CertificatePolicies, false, new CertificatePolicies(new PolicyInformation(new DerObjectIdentifier(FiscalSealPolicy)))));
            // A third certificate with an EC key and no extension. The listing test expects the
            // manager to leave it out.
            Token.AddKeyAndCertificate(SoftHsmToken.NewEcKeyPair(), "CN=Sade", SigningUsage);

            Directory.CreateDirectory(sTrusted);
            // Random names keep certificates from another fixture created in the same process from
            // being overwritten.
            mTrustedFiles = new[] { Path.Combine(sTrusted, Guid.NewGuid().ToString("N") + ".cer"), Path.Combine(sTrusted, Guid.NewGuid().ToString("N") + ".cer") };
            File.WriteAllBytes(mTrustedFiles[0], Qualified.GetEncoded());
            File.WriteAllBytes(mTrustedFiles[1], FiscalSeal.GetEncoded());
            // The policies trusting those two are handed to Constants as if read from Config/ beside the program: the
            // tests' shared output folder also holds 008's "config" folder, which MONO_IOMAP confuses with "Config".
            foreach (string field in new[] { "_policy", "_mmPolicy" })
                typeof(Constants).GetField(field, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null,
                    PolicyReader.readValidationPolicy(new MemoryStream(Encoding.UTF8.GetBytes("<validation-policy><trusted-certificates folder=\"" + sTrusted + "\"/></validation-policy>"))));

            // Runs after the reflection writes, so initialisation sees the injected policies
            // rather than the files read from disk.
            Constants.InitBehindLicenceForTests();
            Manager = ESignerManager.GetInstance();
            Terminal = FindTerminal();
            if (Terminal == -1)
            {
                // The manager is process-wide: one made for an earlier card (closed by its Dispose) scans again.
                Manager.InitTerminals();
                // If the rescan also misses the card, Terminal stays -1 and every test that
                // indexes by it fails.
                Terminal = FindTerminal();
            }
        }

        /// <summary>Index of the terminal that holds this card's qualified certificate, -1 when none does.</summary>
        private int FindTerminal()
        {
            // ECertificate and the BouncyCastle certificate are different types, so they are
            // compared by their DER bytes.
            foreach (KeyValuePair<int, ECertificate[]> terminal in Manager.FindCertificatesForTerminal(SoftHsmToken.ModulePath))
            {
                if (terminal.Value.Any(c => c.getBytes().SequenceEqual(Qualified.GetEncoded())))
                    return terminal.Key;
            }
            return -1;
        }

        /// <summary>
        /// Gives the position within the terminal's filtered certificate list, which is the index
        /// SelectCertificate takes. Returns -1 for a certificate that is not listed, such as the EC
        /// one.
        /// </summary>
        public int IndexOf(X509Certificate aCert)
        {
            return Array.FindIndex(Manager.FindCertificatesForTerminal(SoftHsmToken.ModulePath)[Terminal],
                c => c.getBytes().SequenceEqual(aCert.GetEncoded()));
        }

        public void Dispose()
        {
            // Closes the session the manager keeps, so the module is let go and later tokens are seen.
            SmartCardManager.GetInstance(Terminal).Destroy();
            foreach (string file in mTrustedFiles)
                File.Delete(file);
            // The token goes last, after the manager's session on it has been destroyed.
            Token.Dispose();
        }
    }

    /// <summary>
    /// The shared collection makes these tests run one after another with the other SoftHSM token
    /// tests, never in parallel.
    /// </summary>
    [Collection(SoftHsmToken.Collection)]
    public class ESignerTests : IClassFixture<ESignerCard>
    {
        private const string Ubl = "urn:oasis:names:specification:ubl:schema:xsd:CommonExtensionComponents-2";
        private static readonly byte[] Data = Encoding.UTF8.GetBytes("imzalanacak veri");
        private readonly ESignerCard mCard;
        private readonly ESignerManager mManager;

        public ESignerTests(ESignerCard aCard)
        {
            mCard = aCard;
            mManager = aCard.Manager;
            // xUnit builds a new instance for each test, so this undoes the PFX test's change to
            // the shared manager.
            mManager.IsPfx = false;
        }

        private Document DigestToSign()
        {
            // The digest is computed with the manager's own algorithm so it matches the signature
            // algorithm derived from it.
            string digestAlg = mManager.GetDigestAlgorithm();
            string digest = Convert.ToBase64String(DigestUtilities.CalculateDigest(digestAlg, Data));
            // The id "cades" becomes the key under which Sign returns this result.
            return Document.CreateForSignDigest("cades", "veri", digest, digestAlg, mManager.GetSignatureAlgorithm(digestAlg));
        }

        private Document XmlToSign()
        {
            XmlDocument doc = new XmlDocument { PreserveWhitespace = true };
            // The empty ExtensionContent is where the enveloped signature is placed. AssertXades
            // reads it back as that element's first child.
            doc.LoadXml("<?xml version=\"1.0\" encoding=\"UTF-8\"?><Invoice xmlns:ext=\"" + Ubl + "\"><ext:UBLExtensions><ext:UBLExtension>"
                + "<ext:ExtensionContent/></ext:UBLExtension></ext:UBLExtensions><ID>FTR2026000000001</ID></Invoice>");
            // signatureID becomes the Id attribute that AssertXades checks.
            var parameters = new Dictionary<string, string> { { "signatureID", "Signature_FTR1" }, { "claimedRole", "Tedarikçi" },
                { "addSigningTime", "yes" }, { "ommitXMLDeclaration", "yes" } };
            string digestAlg = mManager.GetDigestAlgorithm();
            return Document.CreateForSignXML("xades", doc, doc.GetElementsByTagName("ExtensionContent", Ubl)[0], "", digestAlg,
                mManager.GetSignatureAlgorithm(digestAlg), Document.SignModes.EXTERNAL_OLD, parameters);
        }

        private Document PdfToSign()
        {
            string digestAlg = mManager.GetDigestAlgorithm();
            return Document.CreateForSignFileData("pades", TestPdf.WithText("Imzalanacak belge"), "belge.pdf", digestAlg, mManager.GetSignatureAlgorithm(digestAlg),
                Document.SignatureTypes.SIGNATURE_PADES, Document.SignModes.EXTERNAL_OLD);
        }

        /// <summary>
        /// Each callback adds its document id with the decoded bytes and returns true.
        /// Dictionary.Add throws on a repeated id, so documents signed in one call need distinct
        /// ids.
        /// </summary>
        private Dictionary<string, byte[]> Sign(params Document[] aDocuments)
        {
            var results = new Dictionary<string, byte[]>();
            mManager.Sign(aDocuments, (id, base64) => { results.Add(id, Convert.FromBase64String(base64)); return true; });
            return results;
        }

        private static void AssertCades(byte[] aSignature, X509Certificate aCert)
        {
            // The signature is detached: the original Data is supplied as content. Single fails
            // unless there is exactly one signer.
            SignerInformation signer = new CmsSignedData(new CmsProcessableByteArray(Data), aSignature).GetSignerInfos().GetSigners().Cast<SignerInformation>().Single();
            Assert.True(signer.Verify(aCert));
        }

        private static void AssertXades(byte[] aSigned, X509Certificate aCert)
        {
            XmlDocument doc = new XmlDocument { PreserveWhitespace = true };
            doc.Load(new MemoryStream(aSigned));
            // The signature is expected as the first child of ExtensionContent. With whitespace
            // preserved, a text node there would make this cast fail.
            XmlElement signature = (XmlElement)doc.GetElementsByTagName("ExtensionContent", Ubl)[0].FirstChild;
            Assert.Equal("Signature_FTR1", signature.GetAttribute("Id"));
            SignedXml signedXml = new SignedXml(doc);
            signedXml.LoadXml(signature);
            // Passing true checks only the signature value against the certificate's key and skips
            // chain building.
            Assert.True(signedXml.CheckSignature(new X509Certificate2(aCert.GetEncoded()), true));
        }

        private static void AssertPades(byte[] aPdf, X509Certificate aCert)
        {
            AcroFields fields = new PdfReader(aPdf).AcroFields;
            string name = fields.GetSignatureNames().Single();
            Assert.True(fields.SignatureCoversWholeDocument(name));
            PdfDictionary dictionary = fields.GetSignatureDictionary(name);
            // This subfilter marks a PAdES signature that holds a detached CAdES CMS.
            Assert.Equal("/ETSI.CAdES.detached", dictionary.GetAsName(PdfName.Subfilter).ToString());
            PdfArray range = dictionary.GetAsArray(PdfName.Byterange);
            MemoryStream covered = new MemoryStream();
            // ByteRange is [start1, length1, start2, length2]. For example, [0, 1000, 9194, 500]
            // covers bytes 0–999 and 9194–9693, everything except the Contents hex between them.
            covered.Write(aPdf, range.GetAsNumber(0).IntValue, range.GetAsNumber(1).IntValue);
            covered.Write(aPdf, range.GetAsNumber(2).IntValue, range.GetAsNumber(3).IntValue);
            // Contents is the CMS followed by the zero padding of the reserved space.
            byte[] contents = new Asn1InputStream(dictionary.GetAsString(PdfName.Contents).GetOriginalBytes()).ReadObject().GetEncoded();
            // The covered bytes are supplied as the detached content the CMS was computed over.
            CmsSignedData cms = new CmsSignedData(new CmsProcessableByteArray(covered.ToArray()), contents);
            Assert.True(cms.GetSignerInfos().GetSigners().Cast<SignerInformation>().Single().Verify(aCert));
        }

        [Fact]
        public void CardIsListedWithItsQualifiedAndFiscalSealCertificatesOnly()
        {
            // The terminal name must begin with the token label followed by " (".
            Assert.StartsWith(mCard.Token.Label + " (", mManager.GetTerminalNames()[mCard.Terminal]);
            // The names are sorted because the manager's listing order is not part of the
            // assertion.
            Assert.Equal(new[] { "Mali Muhur", "Nitelikli Imzaci" }, mManager.GetTerminalCertificateNames(mCard.Terminal).OrderBy(n => n));
            // Exactly two are listed: the plain EC certificate is excluded.
            Assert.Equal(2, mManager.FindCertificatesForTerminal(SoftHsmToken.ModulePath)[mCard.Terminal].Length);
        }

        [Fact]
        public void WrongPinIsRefusedWithTheCardsLoginException()
        {
            // The wrong PIN is accepted at selection time; the refusal only appears when signing.
            mManager.SelectCertificate(mCard.Terminal, mCard.IndexOf(mCard.Qualified), "9999");

            Exception e = Assert.Throws<Exception>(() => Sign(DigestToSign()));
            Assert.Equal("Karta giriş hatası", e.Message);
            // The manager's exception wraps the card's LoginException as its inner exception.
            Assert.IsType<LoginException>(e.InnerException);
        }

        [Fact]
        public void DigestIsSignedAsCadesWithTheCertificateFoundByItsSubjectSerialNumber()
        {
            // The fiscal seal is selected, yet the CMS is verified with the qualified certificate.
            // Signing therefore uses the certificate found by serial number 12345678901.
            mManager.SelectCertificate(mCard.Terminal, mCard.IndexOf(mCard.FiscalSeal), ESignerCard.Pin);
            Assert.Equal(mCard.Qualified.GetEncoded(), mManager.GetCertificateByUIDNumber("12345678901", true).getBytes());

            AssertCades(Sign(DigestToSign())["cades"], mCard.Qualified);
        }

        [Fact]
        public void XmlIsSignedAsEnvelopedXades()
        {
            mManager.SelectCertificate(mCard.Terminal, mCard.IndexOf(mCard.Qualified), ESignerCard.Pin);

            AssertXades(Sign(XmlToSign())["xades"], mCard.Qualified);
        }

        [Fact]
        public void PdfIsSignedAsPadesWithTheFiscalSeal()
        {
            mManager.SelectCertificate(mCard.Terminal, mCard.IndexOf(mCard.FiscalSeal), ESignerCard.Pin);

            AssertPades(Sign(PdfToSign())["pades"], mCard.FiscalSeal);
        }

        [Fact]
        public void PfxModeSignsEveryKindWithTheFileKeyAndNotTheCard()
        {
            // The PFX holds the qualified key; its password is not the card's PIN, so a card login would be refused.
            string pfx = Path.Combine(mCard.Token.Folder, "imza.pfx");
            Pkcs12Store store = new Pkcs12StoreBuilder().Build();
            // The PFX holds the qualified key and certificate, so all three outputs verify against
            // Qualified.
            store.SetKeyEntry("imza", new AsymmetricKeyEntry(mCard.QualifiedKeys.Private), new[] { new X509CertificateEntry(mCard.Qualified) });
            using (FileStream file = File.Create(pfx))
                store.Save(file, "pfx-parola".ToCharArray(), new SecureRandom());
            // The PFX password is passed in the PIN argument.
            mManager.SelectCertificate(mCard.Terminal, mCard.IndexOf(mCard.Qualified), "pfx-parola");
            mManager.IsPfx = true;
            mManager.PfxFilePath = pfx;

            // All three kinds are signed in one call. Their ids (cades, xades, pades) differ, so
            // Sign's dictionary accepts them all.
            Dictionary<string, byte[]> signed = Sign(DigestToSign(), XmlToSign(), PdfToSign());
            AssertCades(signed["cades"], mCard.Qualified);
            AssertXades(signed["xades"], mCard.Qualified);
            AssertPades(signed["pades"], mCard.Qualified);
        }
    }
}
