/*
 * Makes CAdES signatures through BaseSignedData and checks each one with BouncyCastle and with
 * SignedDataValidation. The cases are attached BES, detached BES over a precomputed digest,
 * parallel and counter signers, tampered content, policy validation of the certificate before
 * signing and on verifying, and ES-T with a token from a local timestamp server. Keys are fresh
 * 2048-bit RSA pairs with self-issued certificates that act as the BaseSigner. Every signature
 * carries the same fixed signing time, so two passes over one input sign identical attributes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Tsp;
using Org.BouncyCastle.X509;
using tr.gov.galrebex.renvevik.esya.api.asn.x509;
using tr.gov.galrebex.renvevik.esya.api.certificate.validation;
using tr.gov.galrebex.renvevik.esya.api.certificate.validation.policy;
using tr.gov.galrebex.renvevik.esya.api.cmssignature;
using tr.gov.galrebex.renvevik.esya.api.cmssignature.attribute;
using tr.gov.galrebex.renvevik.esya.api.cmssignature.signature;
using tr.gov.galrebex.renvevik.esya.api.cmssignature.validation;
using tr.gov.galrebex.renvevik.esya.api.common.crypto;
using tr.gov.galrebex.renvevik.esya.api.common.util;
using tr.gov.galrebex.renvevik.esya.api.crypto.alg;
using tr.gov.galrebex.renvevik.esya.api.infra.tsclient;
using Xunit;

namespace Security.Tests.Cms
{
    /// <summary>CAdES signatures made and read through api.cmssignature, checked with BouncyCastle.</summary>
    public class CmsSignatureTests
    {
        private static readonly byte[] Content = Encoding.UTF8.GetBytes("imzalanacak belge");
        /// <summary>
        /// Passed as an explicit signed attribute, this fixed time keeps the signed attributes of
        /// repeated passes byte-identical.
        /// </summary>
        private static readonly DateTime SigningTime = new DateTime(2026, 12, 1, 10, 30, 0, DateTimeKind.Utc);

        /// <summary>A key and a self-issued certificate, and a BaseSigner over the key.</summary>
        private sealed class TestKey : BaseSigner
        {
            public readonly AsymmetricKeyParameter Private;
            public readonly X509Certificate Cert;
            public int Calls;

            public TestKey(string aName)
            {
                RsaKeyPairGenerator kpg = new RsaKeyPairGenerator();
                kpg.Init(new KeyGenerationParameters(new SecureRandom(), 2048));
                AsymmetricCipherKeyPair pair = kpg.GenerateKeyPair();
                Private = pair.Private;
                X509V3CertificateGenerator gen = new X509V3CertificateGenerator();
                X509Name name = new X509Name("CN=" + aName + ", O=Security tests");
                // The serial is taken from the current tick count, so keys made one after another
                // are unlikely to share one.
                gen.SetSerialNumber(BigInteger.ValueOf(DateTime.UtcNow.Ticks));
                gen.SetIssuerDN(name);
                gen.SetSubjectDN(name);
                // Valid from a year before to a year after creation, so the certificate is current
                // whenever the test runs.
                gen.SetNotBefore(DateTime.UtcNow.AddYears(-1));
                gen.SetNotAfter(DateTime.UtcNow.AddYears(1));
                gen.SetPublicKey(pair.Public);
                Cert = gen.Generate(new Asn1SignatureFactory("SHA256WITHRSA", pair.Private));
            }

            /// <summary>
            /// Builds a new wrapper over the certificate DER on each access.
            /// </summary>
            public ECertificate ECert => new ECertificate(Cert.GetEncoded());

            public byte[] sign(byte[] aData)
            {
                // Calls counts real signings, so a test can tell whether the key was used and how
                // often.
                Calls++;
                ISigner signer = SignerUtilities.GetSigner("SHA256WITHRSA");
                // The signer hashes aData itself, so what the library passes is the message to
                // sign (the signed attributes), not a digest.
                signer.Init(true, Private);
                signer.BlockUpdate(aData, 0, aData.Length);
                return signer.GenerateSignature();
            }

            public string getSignatureAlgorithmStr() => "RSA-with-SHA256";
            public IAlgorithmParameterSpec getAlgorithmParameterSpec() => null;
        }

        /// <summary>Like 007's DigestCalculator: records what it is given and returns null.</summary>
        private sealed class RecordingSigner : BaseSigner
        {
            public readonly List<byte[]> Received = new List<byte[]>();
            /// <summary>
            /// Stores the bytes the library asks it to sign and returns null instead of a
            /// signature.
            /// </summary>
            public byte[] sign(byte[] aData) { Received.Add(aData); return null; }
            public string getSignatureAlgorithmStr() => "RSA-with-SHA256";
            public IAlgorithmParameterSpec getAlgorithmParameterSpec() => null;
        }

        /// <summary>Like 005's SignableDigest / 007's SignableDigestFromByteArray: only a digest.</summary>
        private sealed class DigestOnly : ISignable
        {
            private readonly byte[] mDigest;
            public DigestOnly(byte[] aDigest) { mDigest = aDigest; }
            public byte[] getContentData() { throw new NotImplementedException("digest only"); }
            public Stream getAsInputStream() { throw new NotImplementedException("digest only"); }
            /// <summary>
            /// Only SHA-256 gets an answer; any other algorithm gets null. Asking for the content
            /// throws, so signing must work from the digest alone.
            /// </summary>
            public byte[] getMessageDigest(DigestAlg aDigestAlg) => aDigestAlg == DigestAlg.SHA256 ? mDigest : null;
        }

        public CmsSignatureTests()
        {
            // xUnit creates a new instance for each test, so the process-wide licensed flag is
            // turned on before every test.
            LicenseUtil.setLicensedForTests(true);
        }

        private static byte[] SignBes(TestKey aKey, ISignable aContent, bool aAttach, Dictionary<string, object> aParams = null)
        {
            BaseSignedData bs = new BaseSignedData();
            // aAttach chooses between content inside the signature and a detached signature.
            bs.addContent(aContent, aAttach);
            // The signing time is the only signed attribute the caller adds; aParams may be null.
            bs.addSigner(ESignatureType.TYPE_BES, aKey.ECert, aKey, new List<IAttribute> { new SigningTimeAttr(SigningTime) }, aParams);
            return bs.getEncoded();
        }

        private static SignedData_Status Validate(byte[] aSignature, ISignable aExternal = null)
        {
            var parameters = new Dictionary<string, object>();
            if (aExternal != null)
                parameters[EParameters.P_EXTERNAL_CONTENT] = aExternal;
            return new SignedDataValidation().verify(aSignature, parameters).getSDStatus();
        }

        [Fact]
        public void BesSignatureVerifiesWithBouncyCastleAndSignedDataValidation()
        {
            TestKey key = new TestKey("Imzaci");
            byte[] signature = SignBes(key, new SignableByteArray(Content), true);

            CmsSignedData cms = new CmsSignedData(signature);
            SignerInformation info = cms.GetSignerInfos().GetSigners().Single();
            // BouncyCastle verifies the signature with the certificate's key, independently of the
            // library under test.
            Assert.True(info.Verify(key.Cert));
            MemoryStream encapsulated = new MemoryStream();
            cms.SignedContent.Write(encapsulated);
            Assert.Equal(Content, encapsulated.ToArray());
            Assert.Equal(SignedData_Status.ALL_VALID, Validate(signature));

            // Parsing the bytes again gives back the signing time, the type and the signer
            // certificate that went in.
            Signer signer = new BaseSignedData(signature).getSignerList().Single();
            Assert.Equal(SigningTime, signer.getTime());
            Assert.Equal(ESignatureType.TYPE_BES, signer.getType());
            Assert.Equal(key.Cert.GetEncoded(), signer.getSignerCertificate().getBytes());
        }

        [Fact]
        public void DetachedSignatureOverDigestOnlyContentVerifiesAgainstTheContent()
        {
            TestKey key = new TestKey("Imzaci");
            DigestOnly digestOnly = new DigestOnly(DigestUtilities.CalculateDigest("SHA-256", Content));

            // First pass as 007's DigestCalculator does it: the signer returns null and gets the
            // DER of the signed attributes once.
            RecordingSigner recorder = new RecordingSigner();
            BaseSignedData first = new BaseSignedData();
            first.addContent(digestOnly, false);
            first.addSigner(ESignatureType.TYPE_BES, key.ECert, recorder, new List<IAttribute> { new SigningTimeAttr(SigningTime) }, null);
            // Detached, with digest-only content, so the SignedData holds no content.
            Assert.Null(first.getContent());
            // The recorder must be asked exactly once; what it got is the DER of the signed
            // attributes.
            byte[] tbs = Assert.Single(recorder.Received);

            // The real pass. Calls of 1 shows that this key signed once and the recording pass
            // never used it.
            byte[] signature = SignBes(key, digestOnly, false);
            Assert.Equal(1, key.Calls);

            // BouncyCastle is given the full content, so it recomputes the digest and must match
            // the one that was supplied precomputed.
            SignerInformation info = new CmsSignedData(new CmsProcessableByteArray(Content), signature).GetSignerInfos().GetSigners().Single();
            Assert.True(info.Verify(key.Cert));
            // The caller's signing time makes both passes sign the same bytes.
            Assert.Equal(info.GetEncodedSignedAttributes(), tbs);
            Assert.Equal(SignedData_Status.ALL_VALID, Validate(signature, new SignableByteArray(Content)));
            // Other content no longer matches the signed message digest, so the status is anything
            // but ALL_VALID.
            Assert.NotEqual(SignedData_Status.ALL_VALID, Validate(signature, new SignableByteArray(Encoding.UTF8.GetBytes("başka belge"))));
        }

        [Fact]
        public void CounterSignerAndParallelSignerAreFoundWhenParsed()
        {
            TestKey first = new TestKey("Birinci");
            TestKey second = new TestKey("Ikinci");
            TestKey counter = new TestKey("Karsi");
            byte[] signature = SignBes(first, new SignableByteArray(Content), true);

            BaseSignedData parallel = new BaseSignedData(signature);
            // A parallel signer with no extra attributes and no parameters.
            parallel.addSigner(ESignatureType.TYPE_BES, second.ECert, second, null, null);
            // The counter signature is added to the first signer.
            parallel.getSignerList()[0].addCounterSigner(ESignatureType.TYPE_BES, counter.ECert, counter,
                new List<IAttribute> { new SigningTimeAttr(SigningTime) }, null);
            byte[] encoded = parallel.getEncoded();

            BaseSignedData parsed = new BaseSignedData(encoded);
            List<Signer> signers = parsed.getSignerList();
            // Counter signers sit under their signer and are not in getSignerList; getAllSigners
            // counts all three.
            Assert.Equal(2, signers.Count);
            Assert.Equal(second.Cert.GetEncoded(), signers[1].getSignerCertificate().getBytes());
            Signer counterSigner = Assert.Single(signers[0].getCounterSigners());
            Assert.True(counterSigner.isCounterSignature());
            Assert.Equal(counter.Cert.GetEncoded(), counterSigner.getSignerCertificate().getBytes());
            Assert.Equal(3, parsed.getAllSigners().Count);

            SignerInformation bcFirst = new CmsSignedData(encoded).GetSignerInfos().GetSigners().First();
            // BouncyCastle finds the counter signature among the first signer's unsigned
            // attributes and verifies it with the counter certificate.
            Assert.True(bcFirst.GetCounterSignatures().GetSigners().Single().Verify(counter.Cert));
            Assert.Equal(SignedData_Status.ALL_VALID, Validate(encoded));
        }

        [Fact]
        public void TamperedContentFailsValidationAndUnsignedInputIsRefused()
        {
            TestKey key = new TestKey("Imzaci");
            byte[] signature = SignBes(key, new SignableByteArray(Content), true);

            BaseSignedData tampered = new BaseSignedData(signature);
            // The last letter changes case, and this content replaces the attached content, so the
            // signed digest no longer matches.
            tampered.attachExternalContent(new SignableByteArray(Encoding.UTF8.GetBytes("imzalanacak belgE")));
            // Null parameters: the content is attached and there is no policy.
            SignedDataValidationResult result = new SignedDataValidation().verify(tampered.getEncoded(), null);

            Assert.Equal(SignedData_Status.NOT_ALL_VALID, result.getSDStatus());
            Assert.Contains("özeti", result.getDescription());
            // Bytes that are not a SignedData are refused when parsed.
            Assert.Throws<NotSignedDataException>(() => new BaseSignedData(Content));
        }

        [Fact]
        public void CertificateIsValidatedBeforeSigningAndOnVerificationWhenAPolicyIsGiven()
        {
            TestKey key = new TestKey("Imzaci");
            // A new, empty folder of trusted certificates, so at first there is no trust anchor.
            string folder = Path.Combine(Path.GetTempPath(), "cms-trusted-" + Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            string policyXml = "<validation-policy><trusted-certificates folder=\"" + folder + "\"/></validation-policy>";
            ValidationPolicy policy = PolicyReader.readValidationPolicy(new MemoryStream(Encoding.UTF8.GetBytes(policyXml)));
            var parameters = new Dictionary<string, object>
            {
                { EParameters.P_VALIDATE_CERTIFICATE_BEFORE_SIGNING, true },
                { EParameters.P_CERT_VALIDATION_POLICY, policy }
            };

            // With validation before signing turned on, signing fails with no trusted certificate
            // found, and Calls of 0 shows this happened before the key signed.
            CertificateValidationException refused = Assert.Throws<CertificateValidationException>(
                () => SignBes(key, new SignableByteArray(Content), true, parameters));
            Assert.Equal(CertificateStatus.NO_TRUSTED_CERT_FOUND, refused.getCertStatusInfo().getCertificateStatus());
            Assert.Equal(0, key.Calls);

            // Once the self-issued certificate is in the folder, it is its own trust anchor.
            File.WriteAllBytes(Path.Combine(folder, "root.cer"), key.Cert.GetEncoded());
            // The policy is read again after the file is written, and this new policy is used for
            // both signing and verifying.
            policy = PolicyReader.readValidationPolicy(new MemoryStream(Encoding.UTF8.GetBytes(policyXml)));
            parameters[EParameters.P_CERT_VALIDATION_POLICY] = policy;
            byte[] signature = SignBes(key, new SignableByteArray(Content), true, parameters);
            Assert.Equal(SignedData_Status.ALL_VALID, new SignedDataValidation().verify(signature,
                new Dictionary<string, object> { { EParameters.P_CERT_VALIDATION_POLICY, policy } }).getSDStatus());
        }

        [Fact]
        public void EsTSignatureCarriesATimestampFromTheStandInThatVerifies()
        {
            // Port 0 lets the system choose a free port, and the listener is stopped at once so
            // the timestamp server can bind that port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // Disposing at the end of the block shuts the server down.
            using (var tsa = new TimestampServer.TimestampServer(port))
            {
                TestKey key = new TestKey("Imzaci");
                BaseSignedData bs = new BaseSignedData();
                bs.addContent(new SignableByteArray(Content));
                bs.addSigner(ESignatureType.TYPE_EST, key.ECert, key, new List<IAttribute> { new SigningTimeAttr(SigningTime) },
                    new Dictionary<string, object> { { EParameters.P_TSS_INFO, new TSSettings(tsa.Url, 0, "", DigestAlg.SHA256) } });
                byte[] signature = bs.getEncoded();

                Assert.Equal(ESignatureType.TYPE_EST, new BaseSignedData(signature).getSignerList().Single().getType());
                SignerInformation info = new CmsSignedData(signature).GetSignerInfos().GetSigners().Single();
                // The signature timestamp is an unsigned attribute; its first value is the token's
                // ContentInfo.
                Asn1Encodable tokenInfo = info.UnsignedAttributes[PkcsObjectIdentifiers.IdAASignatureTimeStampToken].AttrValues[0];
                TimeStampToken token = new TimeStampToken(Org.BouncyCastle.Asn1.Cms.ContentInfo.GetInstance(tokenInfo));
                // Checks the token against the server certificate and throws if it does not
                // verify.
                token.Validate(tsa.Certificate);
                // The imprint must be the SHA-256 of the signature value, which is what an ES-T
                // timestamp covers.
                Assert.Equal(DigestUtilities.CalculateDigest("SHA-256", info.GetSignature()), token.TimeStampInfo.GetMessageImprintDigest());
                Assert.Equal(SignedData_Status.ALL_VALID, Validate(signature));
            }
        }
    }
}
