/*
 * Each test instance makes an RSA key, a self-signed certificate with serial 4711 and a temporary
 * folder. Enveloped builds an enveloped XAdES-BES signature over a small invoice: a fixed signing
 * time, one SHA-256 reference to the whole document and exclusive canonicalisation with comments.
 * The tests write signatures out, load them back, and judge them with both the library's verify
 * and .NET's SignedXml. They also cover parallel signatures, counter-signatures, signing split
 * into a digest pass and an attach pass, and upgrading to XAdES-T against a local timestamp
 * server.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Xml;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using tr.gov.galrebex.renvevik.esya.api.asn.x509;
using tr.gov.galrebex.renvevik.esya.api.common.crypto;
using tr.gov.galrebex.renvevik.esya.api.xmlsignature;
using tr.gov.galrebex.renvevik.esya.api.xmlsignature.config;
using tr.gov.galrebex.renvevik.esya.api.xmlsignature.model;
using Xunit;
using Transform = tr.gov.galrebex.renvevik.esya.api.xmlsignature.model.Transform;

namespace Security.Tests.Xades
{
    public class XadesSignatureTests : IDisposable
    {
        /// <summary>
        /// The XAdES namespace is bound to the xades prefix in the XPath queries below.
        /// </summary>
        private const string XADES = "http://uri.etsi.org/01903/v1.3.2#";
        /// <summary>
        /// A fixed signing time makes two signings of the same document produce the same bytes, and
        /// gives the SigningTime assertion a known value.
        /// </summary>
        private static readonly DateTime SigningTime = new DateTime(2026, 1, 2, 3, 4, 5, DateTimeKind.Utc);

        private readonly AsymmetricCipherKeyPair mKeys;
        private readonly byte[] mCert;
        /// <summary>
        /// Each test gets its own folder, which serves as the context's base folder and holds
        /// detached files.
        /// </summary>
        private readonly string mFolder = Path.Combine(Path.GetTempPath(), "xades-" + Guid.NewGuid().ToString("N"));

        public XadesSignatureTests()
        {
            RsaKeyPairGenerator generator = new RsaKeyPairGenerator();
            generator.Init(new KeyGenerationParameters(new SecureRandom(), 2048));
            mKeys = generator.GenerateKeyPair();
            X509V3CertificateGenerator certGen = new X509V3CertificateGenerator();
            X509Name name = new X509Name("CN=Test Signer, O=Test, C=TR");
            // This serial is what the SigningCertificate assertion expects to find in
            // IssuerSerial.
            certGen.SetSerialNumber(BigInteger.ValueOf(4711));
            certGen.SetIssuerDN(name);
            certGen.SetSubjectDN(name);
            certGen.SetNotBefore(DateTime.UtcNow.AddDays(-1));
            certGen.SetNotAfter(DateTime.UtcNow.AddYears(1));
            certGen.SetPublicKey(mKeys.Public);
            mCert = certGen.Generate(new Asn1SignatureFactory("SHA256WITHRSA", mKeys.Private)).GetEncoded();
            // Dispose deletes the folder recursively, including any files written into it.
            Directory.CreateDirectory(mFolder);
        }

        public void Dispose()
        {
            Directory.Delete(mFolder, true);
        }

        /// <summary>A card-like signer: RSA with SHA-256 over the bytes it is given.</summary>
        private class KeySigner : BaseSigner
        {
            private readonly ICipherParameters mKey;
            public KeySigner(ICipherParameters aKey) { mKey = aKey; }
            public byte[] sign(byte[] aData)
            {
                ISigner signer = SignerUtilities.GetSigner("SHA256withRSA");
                signer.Init(true, mKey);
                signer.BlockUpdate(aData, 0, aData.Length);
                return signer.GenerateSignature();
            }
            public string getSignatureAlgorithmStr() { return "RSA-with-SHA256"; }
            public IAlgorithmParameterSpec getAlgorithmParameterSpec() { return null; }
        }

        /// <summary>Like 007's DigestCalculator / ClientSignAppend: records the bytes, returns a given value.</summary>
        private class FixedSigner : BaseSigner
        {
            private readonly byte[] mValue;
            public byte[] Data;
            public FixedSigner(byte[] aValue) { mValue = aValue; }
            /// <summary>
            /// Each call overwrites Data with the bytes handed over and returns the preset value,
            /// which may be null.
            /// </summary>
            public byte[] sign(byte[] aData) { Data = aData; return mValue; }
            public string getSignatureAlgorithmStr() { return "RSA-with-SHA256"; }
            public IAlgorithmParameterSpec getAlgorithmParameterSpec() { return null; }
        }

        private static XmlDocument Invoice()
        {
            XmlDocument doc = new XmlDocument { PreserveWhitespace = true };
            // The invoice carries whitespace and a comment node, which the signer and both
            // verifiers must treat the same way.
            doc.LoadXml("<inv:Invoice xmlns:inv=\"urn:test:invoice\">\n  <inv:ID>42</inv:ID>\n  <!-- note -->\n  <inv:Amount>100.00</inv:Amount>\n</inv:Invoice>");
            return doc;
        }

        /// <summary>The enveloped signature as 007 makes it, signed with aSigner.</summary>
        private XMLSignature Enveloped(XmlDocument aDoc, BaseSigner aSigner)
        {
            // Setting Document lets the empty URI reference mean this document.
            Context context = new Context(mFolder) { Document = aDoc };
            XMLSignature signature = new XMLSignature(context, false);
            signature.SigningTime = SigningTime;
            // The signature element is attached before signing, so the enveloped transform finds
            // and removes it when the reference is digested.
            aDoc.DocumentElement.AppendChild(signature.Element);
            Transforms transforms = new Transforms(context);
            transforms.addTransform(new Transform(context, TransformType.ENVELOPED.Url));
            // The empty URI with the enveloped transform covers the whole document except the
            // signature itself.
            signature.addDocument("", "text/xml", transforms, DigestMethod.SHA_256, false);
            signature.addKeyInfo(new ECertificate(mCert));
            signature.SignedInfo.CanonicalizationMethod = C14nMethod.EXCLUSIVE_WITH_COMMENTS;
            // sign hands the bytes to be signed to aSigner and stores what it returns. The
            // signature object stays attached to aDoc afterwards.
            signature.sign(aSigner);
            return signature;
        }

        private static XmlDocument ReadBack(XMLSignature aSignature)
        {
            MemoryStream ms = new MemoryStream();
            // Writing out and reloading with whitespace kept means the tests inspect the
            // serialised form, not the in-memory objects.
            aSignature.write(ms);
            XmlDocument doc = new XmlDocument { PreserveWhitespace = true };
            doc.Load(new MemoryStream(ms.ToArray()));
            return doc;
        }

        private static string Verdict(XMLSignature aSignature)
        {
            XmlDocument result = new XmlDocument();
            result.LoadXml(aSignature.verify().toXml());
            return result.DocumentElement.GetAttribute("type");
        }

        private bool SignedXmlAccepts(XmlDocument aDoc)
        {
            SignedXml signedXml = new SignedXml(aDoc);
            signedXml.LoadXml((XmlElement)aDoc.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl)[0]);
            // verifySignatureOnly set to true checks the signature against the certificate's key
            // without validating the certificate chain.
            return signedXml.CheckSignature(new X509Certificate2(mCert), true);
        }

        [Fact]
        public void EnvelopedXadesBes_IsAcceptedByValidateAndSignedXml_UntilTheDocumentChanges()
        {
            XmlDocument doc = ReadBack(Enveloped(Invoice(), new KeySigner(mKeys.Private)));

            XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
            ns.AddNamespace("xades", XADES);
            Assert.Equal("2026-01-02T03:04:05Z", doc.SelectSingleNode("//xades:SignedSignatureProperties/xades:SigningTime", ns).InnerText);
            // local-name() matches X509SerialNumber whatever namespace prefix it was written with.
            Assert.Equal("4711", doc.SelectSingleNode("//xades:SigningCertificate/xades:Cert/xades:IssuerSerial/*[local-name()='X509SerialNumber']", ns).InnerText);

            Context context = new Context(mFolder);
            // The context has no Document here, so the parsed document supplies it.
            Assert.Equal("VALID", Verdict(XMLSignature.parse(doc, context)));
            Assert.True(SignedXmlAccepts(doc));

            // Changing signed content must make both verifiers reject the signature.
            doc.GetElementsByTagName("Amount", "urn:test:invoice")[0].InnerText = "999.00";
            Assert.Equal("INVALID", Verdict(XMLSignature.parse(doc, context)));
            Assert.False(SignedXmlAccepts(doc));
        }

        [Fact]
        public void CounterAndParallelSignatures_AreFoundWhenReadBack()
        {
            string file = Path.Combine(mFolder, "recete.xml");
            File.WriteAllText(file, "<recete><ilac>A</ilac></recete>");
            Context context = new Context(mFolder);
            KeySigner signer = new KeySigner(mKeys.Private);

            SignedDocument signedDocument = new SignedDocument(context);
            // The two signatures get signing times a minute apart, so their signed properties
            // differ.
            for (int i = 0; i < 2; i++)
            {
                XMLSignature parallel = signedDocument.createSignature();
                parallel.SigningTime = SigningTime.AddMinutes(i);
                // The reference points at the file written above.
                parallel.addDocument(file, null, true);
                parallel.addKeyInfo(new ECertificate(mCert));
                parallel.sign(signer);
            }
            MemoryStream written = new MemoryStream();
            signedDocument.write(written);
            XmlDocument parallelDoc = new XmlDocument { PreserveWhitespace = true };
            parallelDoc.Load(new MemoryStream(written.ToArray()));
            // The written document must hold exactly two element children under its root, one for
            // each parallel signature.
            XmlElement[] found = parallelDoc.DocumentElement.ChildNodes.OfType<XmlElement>().ToArray();
            Assert.Equal(2, found.Length);
            // Each child element is wrapped as a signature directly and verified on its own.
            Assert.All(found, e => Assert.Equal("VALID", Verdict(new XMLSignature(e, context))));

            XMLSignature main = XMLSignature.parse(ReadBack(Enveloped(Invoice(), signer)), context);
            // The counter-signature is created on the parsed main signature and signed with the
            // same key and certificate.
            XMLSignature counter = main.createCounterSignature();
            counter.SigningTime = SigningTime;
            counter.addKeyInfo(new ECertificate(mCert));
            counter.sign(signer);

            // Writing main writes the document that now contains the counter-signature.
            XmlDocument counterDoc = ReadBack(main);
            XMLSignature mainAgain = XMLSignature.parse(counterDoc, context);
            Assert.Single(mainAgain.AllCounterSignatures);
            Assert.Equal("VALID", Verdict(mainAgain.AllCounterSignatures[0]));
            Assert.Equal("VALID", Verdict(mainAgain));
            // Adding the counter-signature must leave the main signature acceptable to SignedXml
            // as well.
            Assert.True(SignedXmlAccepts(counterDoc));
        }

        [Fact]
        public void TwoPassSigning_GivesTheSameBytesAsOnePass()
        {
            XmlDocument onePass = ReadBack(Enveloped(Invoice(), new KeySigner(mKeys.Private)));

            XmlDocument doc = Invoice();
            // The first pass only records the bytes to be signed; the signature value it returns
            // is null.
            FixedSigner digestPass = new FixedSigner(null);
            XMLSignature signature = Enveloped(doc, digestPass);
            // The recorded bytes are signed outside the library, as an external device would.
            byte[] external = new KeySigner(mKeys.Private).sign(digestPass.Data);
            FixedSigner attachPass = new FixedSigner(external);
            // Signing the same object again must produce the same bytes to be signed, and this
            // time the external value is attached.
            signature.sign(attachPass);

            Assert.Equal(digestPass.Data, attachPass.Data);
            // RSA PKCS#1 v1.5 is deterministic, so equal input and key give an equal value. With
            // the fixed signing time, both documents must serialise identically.
            Assert.Equal(onePass.OuterXml, ReadBack(signature).OuterXml);
        }

        [Fact]
        public void UpgradeToXadesT_AddsASignatureTimeStampThatValidates()
        {
            // Disposing the timestamp server at the end of the block stops it.
            using (TimestampServer.TimestampServer tsa = new TimestampServer.TimestampServer(18342))
            {
                string configFile = Path.Combine(mFolder, "xmlsignature-config.xml");
                // The configuration names the server's URL and SHA-256 as the digest for timestamp
                // requests.
                File.WriteAllText(configFile, "<xmlsignature-config><timestamp-server url=\"" + tsa.Url + "\" digest-alg=\"SHA-256\"/></xmlsignature-config>");
                // Only a context carrying this configuration knows where to get the timestamp for
                // the upgrade.
                Context context = new Context(mFolder) { Config = new Config(configFile) };

                XMLSignature signature = XMLSignature.parse(ReadBack(Enveloped(Invoice(), new KeySigner(mKeys.Private))), context);
                // Before the upgrade, the parsed signature is plain BES.
                Assert.Equal(SignatureType.XAdES_BES, signature.SignatureType);
                // The upgrade adds a signature timestamp obtained from the configured server.
                signature.upgrade(SignatureType.XadES_T);

                // Reparsing the written output shows that the timestamp was serialised, not just
                // held in memory.
                XMLSignature upgraded = XMLSignature.parse(ReadBack(signature), context);
                Assert.Equal(SignatureType.XadES_T, upgraded.SignatureType);
                Assert.Equal("VALID", Verdict(upgraded));
            }
        }
    }
}
