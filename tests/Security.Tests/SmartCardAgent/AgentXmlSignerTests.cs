/*
 * Each test builds an RSA key pair and a self-signed certificate for it. It signs a small e-Defter
 * document with EDefterSigner, passing a KeySigner that does RSA with SHA-256 in software, then
 * parses the output with XMLSignature and reads the verdict from its result XML. The
 * counter-signature test feeds that signed output to CounterSigner. Dispose restores the current
 * directory captured when the instance was built.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using Security.Tests.SmartCard;
using SmartCardSignature;
using tr.gov.galrebex.renvevik.esya.api.asn.x509;
using tr.gov.galrebex.renvevik.esya.api.common.crypto;
using tr.gov.galrebex.renvevik.esya.api.xmlsignature;
using Xunit;

namespace Security.Tests.SmartCardAgent
{
    /// <summary>
    /// 008's e-Defter (enveloped XAdES) and counter-signature signers, called as the library calls they are. They set the
    /// process's current folder to the program's: the tests run in the collection of the other card tests, which rely
    /// on theirs, and put it back.
    /// </summary>
    [Collection(SoftHsmToken.Collection)]
    public class AgentXmlSignerTests : IDisposable
    {
        private readonly string mFolder = Directory.GetCurrentDirectory();
        /// <summary>
        /// The smallest document the signers accept. The signature goes inside edefter:defter, and
        /// the id attribute of xbrli:context is what the tamper check changes after signing.
        /// </summary>
        private const string Defter = "<edefter:defter xmlns:edefter=\"http://www.edefter.gov.tr\"><xbrli:xbrl xmlns:xbrli=\"http://www.xbrl.org/2003/instance\"><xbrli:context id=\"c1\"/></xbrli:xbrl></edefter:defter>";

        /// <summary>
        /// Field initialisers run before the constructor body, so the key exists when the
        /// certificate is built below.
        /// </summary>
        private readonly AsymmetricCipherKeyPair mKeys = SoftHsmToken.NewRsaKeyPair();
        private readonly ECertificate mCert;

        public AgentXmlSignerTests()
        {
            X509V3CertificateGenerator generator = new X509V3CertificateGenerator();
            X509Name name = new X509Name("CN=Defter Imzaci, SERIALNUMBER=1234567890, C=TR");
            generator.SetSerialNumber(BigInteger.ValueOf(77));
            generator.SetIssuerDN(name);
            generator.SetSubjectDN(name);
            generator.SetNotBefore(DateTime.UtcNow.AddDays(-1));
            generator.SetNotAfter(DateTime.UtcNow.AddYears(1));
            generator.SetPublicKey(mKeys.Public);
            // Issuer and subject are the same name, so the certificate is self-signed. Its
            // validity starts a day back and runs a year ahead, so checks made now fall inside it.
            // The BouncyCastle certificate is handed over as DER bytes, because the library takes
            // its own ECertificate type.
            mCert = new ECertificate(generator.Generate(new Asn1SignatureFactory("SHA256WITHRSA", mKeys.Private)).GetEncoded());
        }

        public void Dispose()
        {
            Directory.SetCurrentDirectory(mFolder);
        }

        /// <summary>Signs as a card would: RSA with SHA-256 over the bytes it is given.</summary>
        private class KeySigner : BaseSigner
        {
            private readonly ICipherParameters mKey;
            public KeySigner(ICipherParameters aKey) { mKey = aKey; }
            /// <summary>
            /// The signer hashes its input with SHA-256 here, so the library must hand over the
            /// bytes to be signed, not a digest.
            /// </summary>
            public byte[] sign(byte[] aData)
            {
                ISigner signer = SignerUtilities.GetSigner("SHA256withRSA");
                signer.Init(true, mKey);
                signer.BlockUpdate(aData, 0, aData.Length);
                return signer.GenerateSignature();
            }
            public string getSignatureAlgorithmStr() { return "RSA-with-SHA256"; }
            /// <summary>
            /// SHA256withRSA is PKCS#1 v1.5, which takes no parameters, so null is returned.
            /// </summary>
            public IAlgorithmParameterSpec getAlgorithmParameterSpec() { return null; }
        }

        private static XmlDocument Load(byte[] aXml)
        {
            // Whitespace text nodes are part of what gets canonicalised and digested, so they are
            // kept exactly as signed.
            XmlDocument doc = new XmlDocument { PreserveWhitespace = true };
            doc.LoadXml(Encoding.UTF8.GetString(aXml));
            return doc;
        }

        private static string Verdict(ValidationResult aResult)
        {
            XmlDocument result = new XmlDocument();
            result.LoadXml(aResult.toXml());
            // The verdict is the root element's type attribute, which the tests compare with
            // "VALID".
            return result.DocumentElement.GetAttribute("type");
        }

        private byte[] SignDefter()
        {
            // The second argument names the element that receives the signature. CreateSign
            // returns the whole signed document as bytes.
            using (EDefterSigner signer = new EDefterSigner(Defter, "edefter:defter"))
                return signer.CreateSign(mCert, new KeySigner(mKeys.Private));
        }

        [Fact]
        public void EDefterSigner_PutsAValidSignatureInsideTheNamedElement()
        {
            XmlDocument doc = Load(SignDefter());
            // The lookup is by qualified name, so it relies on the signature using the ds prefix.
            XmlElement signature = (XmlElement)doc.GetElementsByTagName("ds:Signature")[0];
            Assert.Equal("edefter:defter", signature.ParentNode.Name);
            // The context carries the loaded document so the signature's same-document reference
            // resolves against it.
            XMLSignature parsed = XMLSignature.parse(doc, new Context(Path.GetTempPath()) { Document = doc });
            Assert.Equal("VALID", Verdict(parsed.verify()));

            // Changing c1 to c2 alters signed content, so a fresh parse and verify must no longer
            // report VALID.
            doc.GetElementsByTagName("xbrli:context")[0].Attributes["id"].Value = "c2";
            Assert.NotEqual("VALID", Verdict(XMLSignature.parse(doc, new Context(Path.GetTempPath()) { Document = doc }).verify()));
        }

        [Fact]
        public void CounterSigner_AddsAValidCounterSignatureToTheFirstSignature()
        {
            byte[] counterSigned;
            using (CounterSigner signer = new CounterSigner(Encoding.UTF8.GetString(SignDefter()), "edefter:defter"))
                counterSigned = signer.CreateSign(mCert, new KeySigner(mKeys.Private));

            XmlDocument doc = Load(counterSigned);
            XMLSignature main = XMLSignature.parse(doc, new Context(Path.GetTempPath()) { Document = doc });
            // Exactly one counter-signature must be present. The main signature must still verify
            // after it is added.
            Assert.Single(main.AllCounterSignatures);
            Assert.Equal("VALID", Verdict(main.AllCounterSignatures[0].verify()));
            Assert.Equal("VALID", Verdict(main.verify()));
        }
    }
}
