/*
 * Builds one set of ASN.1 samples for the decoding tests from a single P-256 CA key: a self-signed
 * CA certificate, an end-entity certificate, a CRL, an OCSP response and an attached CMS
 * SignedData. Everything is made in the private constructor in this order, because each later item
 * names or embeds the earlier ones. Tests compare what they decode against the public fields kept
 * here.
 */
using System;
using System.Collections.Generic;
using Org.BouncyCastle.Asn1.Sec;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Ocsp;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Utilities.Collections;
using Org.BouncyCastle.X509;

namespace Security.Tests.Asn
{
    /// <summary>
    /// A test CA and an end-entity certificate made with BouncyCastle, and a CRL, an OCSP response and a
    /// CMS SignedData that they issue. Built once per test run.
    /// </summary>
    internal sealed class AsnSamples
    {
        /// <summary>
        /// Created once, so the random keys are generated a single time and every test sees the
        /// same bytes.
        /// </summary>
        public static readonly AsnSamples Instance = new AsnSamples();

        public readonly DateTime NotBefore = new DateTime(2024, 1, 2, 3, 4, 5, DateTimeKind.Utc);
        public readonly DateTime NotAfter = new DateTime(2051, 6, 7, 8, 9, 10, DateTimeKind.Utc);
        /// <summary>
        /// A serial well beyond 64 bits, so INTEGER decoding must handle a multi-byte big number.
        /// </summary>
        public readonly BigInteger EeSerial = new BigInteger("1234567890123456789012345");
        /// <summary>
        /// Appears only in the CRL and the OCSP response; no certificate with this serial is
        /// issued.
        /// </summary>
        public readonly BigInteger RevokedSerial = BigInteger.ValueOf(4242);
        public readonly X509Certificate CaCert;
        public readonly X509Certificate EeCert;
        public readonly byte[] Crl;
        public readonly byte[] OcspResponse;
        public readonly byte[] SignedData;
        public readonly byte[] SignedContent = System.Text.Encoding.ASCII.GetBytes("content to sign");

        private AsnSamples()
        {
            SecureRandom random = new SecureRandom();
            ECKeyPairGenerator kpg = new ECKeyPairGenerator();
            kpg.Init(new ECKeyGenerationParameters(SecObjectIdentifiers.SecP256r1, random));
            AsymmetricCipherKeyPair ca = kpg.GenerateKeyPair();
            AsymmetricCipherKeyPair ee = kpg.GenerateKeyPair();
            // One ECDSA signer signs the CA certificate, the end-entity certificate, the CRL and
            // the OCSP response.
            ISignatureFactory caSigner = new Asn1SignatureFactory("SHA256WITHECDSA", ca.Private, random);

            X509Name caName = new X509Name("C=TR,O=Test Org,CN=Test CA");
            X509V3CertificateGenerator g = new X509V3CertificateGenerator();
            g.SetSerialNumber(BigInteger.One);
            g.SetIssuerDN(caName);
            g.SetSubjectDN(caName);
            g.SetNotBefore(NotBefore);
            g.SetNotAfter(NotAfter);
            g.SetPublicKey(ca.Public);
            // Critical basic constraints with cA true and no path length.
            g.AddExtension(X509Extensions.BasicConstraints, true, new BasicConstraints(true));
            CaCert = g.Generate(caSigner);

            g = new X509V3CertificateGenerator();
            g.SetSerialNumber(EeSerial);
            g.SetIssuerDN(caName);
            g.SetSubjectDN(new X509Name("C=TR,O=Test Org,OU=Unit,CN=Test Signer"));
            g.SetNotBefore(NotBefore);
            g.SetNotAfter(NotAfter);
            g.SetPublicKey(ee.Public);
            // Key usage is added before the alternative name, so the structure test finds it first
            // among the two extensions.
            g.AddExtension(X509Extensions.KeyUsage, true, new KeyUsage(KeyUsage.NonRepudiation));
            g.AddExtension(X509Extensions.SubjectAlternativeName, false,
                new GeneralNames(new GeneralName(GeneralName.Rfc822Name, "signer@example.org")));
            EeCert = g.Generate(caSigner);

            X509V2CrlGenerator crl = new X509V2CrlGenerator();
            crl.SetIssuerDN(caName);
            crl.SetThisUpdate(NotBefore);
            // nextUpdate is one week after thisUpdate; the structure test reads both back.
            crl.SetNextUpdate(NotBefore.AddDays(7));
            // Revoked one hour after NotBefore for keyCompromise; the OCSP response below repeats
            // that time and reason.
            crl.AddCrlEntry(RevokedSerial, NotBefore.AddHours(1), CrlReason.KeyCompromise);
            // CRL number 7, the only CRL extension.
            crl.AddExtension(X509Extensions.CrlNumber, false, new CrlNumber(BigInteger.ValueOf(7)));
            Crl = crl.Generate(caSigner).GetEncoded();

            // Built from the CA public key, so the responder is identified by key rather than by
            // name.
            BasicOcspRespGenerator ocsp = new BasicOcspRespGenerator(ca.Public);
            // Two single responses, in this order: good for the end-entity serial, then revoked
            // for RevokedSerial. Both CertIDs hash the issuer name and key with SHA-1.
            ocsp.AddResponse(new CertificateID(CertificateID.HashSha1, CaCert, EeSerial), CertificateStatus.Good);
            ocsp.AddResponse(new CertificateID(CertificateID.HashSha1, CaCert, RevokedSerial),
                new RevokedStatus(NotBefore.AddHours(1), CrlReason.KeyCompromise));
            // The CA certificate goes into the response's certs, and produced-at is two hours
            // after NotBefore.
            BasicOcspResp basic = ocsp.Generate(caSigner, new[] { CaCert }, NotBefore.AddHours(2));
            OcspResponse = new OCSPRespGenerator().Generate(OCSPRespGenerator.Successful, basic).GetEncoded();

            CmsSignedDataGenerator cms = new CmsSignedDataGenerator();
            // BouncyCastle adds its default signed attributes for this signer, so the SignedData
            // has more than one signed attribute.
            cms.AddSigner(ee.Private, EeCert, CmsSignedGenerator.DigestSha256);
            cms.AddCertificates(CollectionUtilities.CreateStore(new List<X509Certificate> { EeCert, CaCert }));
            // true encapsulates the content, and the DER form gives fixed bytes that re-encoding
            // must reproduce.
            SignedData = cms.Generate(new CmsProcessableByteArray(SignedContent), true).GetEncoded("DER");
        }
    }
}
