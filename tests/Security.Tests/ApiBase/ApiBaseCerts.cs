/*
 * Builds the certificates that the API base tests read. Every certificate from Issue has the same
 * issuer name and validity window, and is signed with SHA-256/RSA by one CA key pair, which is
 * created when the class is first used. Callers choose the subject, the serial and the subject
 * key, and add extensions through a callback. AddQcCompliance and AddPolicy are two ready-made
 * callbacks.
 */
using System;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Asn1.X509.Qualified;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;

namespace Security.Tests.ApiBase
{
    /// <summary>
    /// Certificates for the API base tests, made here with BouncyCastle and issued by one test CA.
    /// </summary>
    internal static class ApiBaseCerts
    {
        public static readonly DateTime NotBefore = new DateTime(2024, 3, 4, 5, 6, 7, DateTimeKind.Utc);
        public static readonly DateTime NotAfter = new DateTime(2052, 8, 9, 10, 11, 12, DateTimeKind.Utc);
        public const string IssuerDN = "C=TR,O=Test Kok,CN=Test CA";
        /// <summary>
        /// Only the private half is used here, to sign; each certificate's issuer name is the fixed
        /// IssuerDN and is not taken from any certificate of this key.
        /// </summary>
        public static readonly AsymmetricCipherKeyPair CaKey = NewRsaKey();

        public static AsymmetricCipherKeyPair NewRsaKey()
        {
            var gen = new RsaKeyPairGenerator();
            // Each call gives a new random 1024-bit pair.
            gen.Init(new KeyGenerationParameters(new SecureRandom(), 1024));
            return gen.GenerateKeyPair();
        }

        public static AsymmetricCipherKeyPair NewEcKey(string aCurve)
        {
            var gen = GeneratorUtilities.GetKeyPairGenerator("EC");
            // The curve is looked up by name, such as "secp384r1", and passed to the generator as
            // its OID.
            gen.Init(new ECKeyGenerationParameters(Org.BouncyCastle.Asn1.X9.ECNamedCurveTable.GetOid(aCurve), new SecureRandom()));
            return gen.GenerateKeyPair();
        }

        /// <summary>
        /// DER of a certificate for the subject, signed by the test CA; extensions are added by the
        /// caller's action.
        /// </summary>
        public static byte[] Issue(string aSubjectDN, BigInteger aSerial, AsymmetricCipherKeyPair aKey, Action<X509V3CertificateGenerator> aExtensions)
        {
            var gen = new X509V3CertificateGenerator();
            gen.SetSerialNumber(aSerial);
            gen.SetIssuerDN(new X509Name(IssuerDN));
            gen.SetSubjectDN(new X509Name(aSubjectDN));
            gen.SetNotBefore(NotBefore);
            gen.SetNotAfter(NotAfter);
            gen.SetPublicKey(aKey.Public);
            // The callback runs after the basic fields are set and before signing, so whatever it
            // adds is covered by the CA signature. A null callback leaves the certificate with no
            // extensions.
            aExtensions?.Invoke(gen);
            return gen.Generate(new Asn1SignatureFactory("SHA256WITHRSA", CaKey.Private)).GetEncoded();
        }

        public static void AddQcCompliance(X509V3CertificateGenerator aGen)
        {
            // A non-critical QCStatements extension that holds a single statement, the ETSI
            // QcCompliance one.
            aGen.AddExtension(X509Extensions.QCStatements, false,
                new DerSequence(new QCStatement(EtsiQCObjectIdentifiers.IdEtsiQcsQcCompliance)));
        }

        public static void AddPolicy(X509V3CertificateGenerator aGen, string aPolicyOid)
        {
            // A non-critical policies extension with exactly one policy OID and no qualifiers.
            aGen.AddExtension(X509Extensions.CertificatePolicies, false,
                new CertificatePolicies(new PolicyInformation(new DerObjectIdentifier(aPolicyOid))));
        }
    }
}
