/*
 * A class fixture builds a throwaway PKI: one RSA key, a trusted root, an untrusted root, and a
 * revocation server that holds the root and its key. The fixture writes the root as PEM into a
 * trusted folder and into a store file. The tests write validation policies to XML files, build a
 * validation system from each one, and validate freshly issued certificates. Every certificate
 * shares the one key, so the signature under any issuer verifies. Only names, serials, validity
 * and extensions tell them apart.
 */
using System;
using System.IO;
using System.Linq;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.OpenSsl;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using tr.gov.galrebex.renvevik.esya.api.asn.x509;
using tr.gov.galrebex.renvevik.esya.api.certificate.validation;
using tr.gov.galrebex.renvevik.esya.api.certificate.validation.check.certificate;
using tr.gov.galrebex.renvevik.esya.api.certificate.validation.policy;
using Xunit;

namespace Security.Tests.Validation
{
    // A test root (in a trusted folder and a store file) and the revocation stand-in serving its
    // OCSP and CRL; certificates it issues name the stand-in in their AIA and CDP extensions.
    public sealed class TestPki : IDisposable
    {
        static readonly SecureRandom Random = new SecureRandom();
        /// <summary>
        /// Serials start at the current tick count and go up atomically, so every certificate in a
        /// run gets its own serial. Revoking one serial therefore never touches another test's
        /// certificate.
        /// </summary>
        static long serial = DateTime.UtcNow.Ticks;

        /// <summary>
        /// The folder name is unique to each fixture, so concurrent fixtures never share files.
        /// </summary>
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "certval-" + Guid.NewGuid().ToString("N"));
        public readonly AsymmetricCipherKeyPair Key = NewKey();
        public readonly X509Certificate Root;
        public readonly X509Certificate OtherRoot;
        public readonly global::RevocationServer.RevocationServer Server;

        public TestPki()
        {
            Directory.CreateDirectory(Path.Combine(Folder, "eCerts"));
            // Both roots are issued before Server exists, which only works because CA certificates
            // never read Server. OtherRoot is written to neither the folder nor the store, so
            // nothing it issues chains to a trusted certificate.
            Root = Issue("CN=Test Root", null, DateTime.UtcNow.AddYears(1), true);
            OtherRoot = Issue("CN=Untrusted Root", null, DateTime.UtcNow.AddYears(1), true);
            File.WriteAllText(Path.Combine(Folder, "eCerts", "root.crt"), Pem(Root));
            // The store file holds the same PEM as the folder, so the folder and store variants
            // trust the same root.
            File.WriteAllText(Path.Combine(Folder, "SertifikaDeposu.svt"), Pem(Root));
            // The server is given the root certificate and its private key. It must be created
            // before any end-entity Issue call, since those embed its URLs.
            Server = new global::RevocationServer.RevocationServer(ProgramRunner.FreePort(), Root, Key.Private);
        }

        static AsymmetricCipherKeyPair NewKey()
        {
            RsaKeyPairGenerator generator = new RsaKeyPairGenerator();
            generator.Init(new KeyGenerationParameters(Random, 2048));
            return generator.GenerateKeyPair();
        }

        static string Pem(X509Certificate cert)
        {
            StringWriter text = new StringWriter();
            new PemWriter(text).WriteObject(cert);
            return text.ToString();
        }

        // One key for every certificate keeps the tests fast; names and signatures still differ.
        public X509Certificate Issue(string subject, X509Certificate issuer, DateTime notAfter, bool ca = false)
        {
            X509V3CertificateGenerator generator = new X509V3CertificateGenerator();
            // Interlocked keeps serials distinct even when tests issue certificates at the same
            // time.
            generator.SetSerialNumber(BigInteger.ValueOf(System.Threading.Interlocked.Increment(ref serial)));
            generator.SetSubjectDN(new X509Name(subject));
            // With no issuer, the certificate names itself as issuer; otherwise the issuer's
            // subject becomes this issuer name.
            generator.SetIssuerDN(issuer == null ? new X509Name(subject) : issuer.SubjectDN);
            // NotBefore is two years back, so a certificate whose notAfter was yesterday still has
            // a start date before its end.
            generator.SetNotBefore(DateTime.UtcNow.AddYears(-2));
            generator.SetNotAfter(notAfter);
            generator.SetPublicKey(Key.Public);
            // CA certificates get critical basic constraints with cA set and no revocation
            // pointers. End-entity certificates instead carry the server's OCSP URL in AIA and its
            // CRL URL in a distribution point.
            if (ca)
                generator.AddExtension(X509Extensions.BasicConstraints, true, new BasicConstraints(true));
            else
            {
                generator.AddExtension(X509Extensions.AuthorityInfoAccess, false, new AuthorityInformationAccess(
                    new AccessDescription(AccessDescription.IdADOcsp, new GeneralName(GeneralName.UniformResourceIdentifier, Server.OcspUrl))));
                generator.AddExtension(X509Extensions.CrlDistributionPoints, false, new CrlDistPoint(new[] { new DistributionPoint(
                    new DistributionPointName(new GeneralNames(new GeneralName(GeneralName.UniformResourceIdentifier, Server.CrlUrl))), null, null) }));
            }
            // Signing always uses Key.Private; since every issuer holds Key.Public, this matches
            // whichever issuer was named.
            return generator.Generate(new Asn1SignatureFactory("SHA256WITHRSA", Key.Private, Random));
        }

        // An example policy in the format PolicyReader reads.
        public string Policy(string trusted, string revocation)
        {
            // Each call writes a new file, so policies made by different tests in one fixture
            // never overwrite each other.
            string path = Path.Combine(Folder, Guid.NewGuid().ToString("N") + ".xml");
            // The trusted string is spliced in as raw attribute text and revocation as raw child
            // elements, so callers pass well-formed fragments.
            File.WriteAllText(path, "<validation-policy>\n  <trusted-certificates " + trusted + "/>\n  <revocation>" + revocation
                + "</revocation>\n</validation-policy>\n");
            return path;
        }

        public string TrustedFolder => "folder=\"" + Path.Combine(Folder, "eCerts") + "\"";

        public void Dispose()
        {
            // The server is stopped before its folder is deleted.
            Server.Dispose();
            Directory.Delete(Folder, true);
        }
    }

    /// <summary>
    /// xUnit shares one TestPki across all tests of the class. Revocations pile up on the shared
    /// server, so every test issues fresh certificates.
    /// </summary>
    public class CertificateValidationTests : IClassFixture<TestPki>
    {
        readonly TestPki pki;

        public CertificateValidationTests(TestPki pki) { this.pki = pki; }

        static CertificateStatusInfo Validate(string policyFile, X509Certificate cert)
        {
            // The policy is read and a new validation system is built on every call, so tests do
            // not share validation state.
            ValidationSystem system = CertificateValidation.createValidationSystem(PolicyReader.readValidationPolicy(policyFile));
            system.setBaseValidationTime(DateTime.Now);
            return CertificateValidation.validateCertificate(system, new ECertificate(cert.GetEncoded()));
        }

        [Theory]
        [InlineData("folder")]
        [InlineData("store")]
        public void CertificateOfTrustedRootIsValid(string trust)
        {
            // The folder attribute names the eCerts folder; the store attribute names the store
            // file. Both hold the same root.
            string trusted = trust == "folder" ? pki.TrustedFolder : "store=\"" + Path.Combine(pki.Folder, "SertifikaDeposu.svt") + "\"";
            CertificateStatusInfo info = Validate(pki.Policy(trusted, "<ocsp/><crl/>"),
                pki.Issue("CN=Signer", pki.Root, DateTime.UtcNow.AddYears(1)));

            Assert.Same(CertificateStatus.VALID, info.getCertificateStatus());
            // Every individual check must pass, and on failure the message lists the check
            // results.
            Assert.True(info.getDetails().All(d => d.isSuccessful()), info.checkResultsToString());
        }

        [Fact]
        public void UntrustedIssuerAndExpiredCertificateFail()
        {
            string policy = pki.Policy(pki.TrustedFolder, "<ocsp/>");

            CertificateStatusInfo untrusted = Validate(policy, pki.Issue("CN=Stranger", pki.OtherRoot, DateTime.UtcNow.AddYears(1)));
            // Issued by OtherRoot, whose certificate the policy's folder lacks.
            Assert.Same(CertificateStatus.NO_TRUSTED_CERT_FOUND, untrusted.getCertificateStatus());

            CertificateStatusInfo expired = Validate(policy, pki.Issue("CN=Expired", pki.Root, DateTime.UtcNow.AddDays(-1)));
            // The notAfter was a day before the validation time, so the certificate's own checks
            // fail before trust is judged.
            Assert.Same(CertificateStatus.CERTIFICATE_SELF_CHECK_FAILURE, expired.getCertificateStatus());
            Assert.Contains(expired.getDetails(), d => !d.isSuccessful());
        }

        // The same policy tells a revoked certificate from a good one, by each method alone.
        [Theory]
        [InlineData("<ocsp/>")]
        [InlineData("<crl/>")]
        public void RevokedCertificateFailsRevocationCheck(string revocation)
        {
            string policy = pki.Policy(pki.TrustedFolder, revocation);
            X509Certificate good = pki.Issue("CN=Good", pki.Root, DateTime.UtcNow.AddYears(1));
            X509Certificate revoked = pki.Issue("CN=Revoked", pki.Root, DateTime.UtcNow.AddYears(1));
            // Only the second certificate's serial is revoked, after both are issued, so the good
            // one remains a control.
            pki.Server.Revoke(revoked.SerialNumber);

            Assert.Same(CertificateStatus.VALID, Validate(policy, good).getCertificateStatus());
            CertificateStatusInfo info = Validate(policy, revoked);
            Assert.Same(CertificateStatus.REVOCATION_CHECK_FAILURE, info.getCertificateStatus());
            // The detailed message must carry the library's Turkish wording for a revoked
            // certificate.
            Assert.Contains("İptal edilmiş", info.getDetailedMessage());
        }

        // An OCSP responder that does not answer passes the check on to the CRL, then fails it.
        [Fact]
        public void UnreachableResponderFallsBackToCrl()
        {
            // Points OCSP at loopback port 1, where the responder is not reached.
            string deadOcsp = "<ocsp url=\"http://127.0.0.1:1/\"/>";
            X509Certificate cert = pki.Issue("CN=Fallback", pki.Root, DateTime.UtcNow.AddYears(1));

            // With a CRL element present, the failed OCSP attempt falls through to the CRL, which
            // finds the certificate unrevoked.
            Assert.Same(CertificateStatus.VALID, Validate(pki.Policy(pki.TrustedFolder, deadOcsp + "<crl/>"), cert).getCertificateStatus());
            // With OCSP alone, the unanswered responder leaves revocation unchecked, and that
            // counts as failure.
            Assert.Same(CertificateStatus.REVOCATION_CHECK_FAILURE, Validate(pki.Policy(pki.TrustedFolder, deadOcsp), cert).getCertificateStatus());
        }
    }
}
