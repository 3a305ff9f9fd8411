/*
 * Checks the API's certificate wrapper, its algorithm lookups and its licence switch against
 * inputs made here. The certificate tests build DER with ApiBaseCerts and compare what the wrapper
 * reads back with the values that went in. The algorithm tests run name and OID lookups in both
 * directions and compare digests with the .NET SHA-256. The licence test flips the process-wide
 * licensed flag.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Org.BouncyCastle.Asn1.X509;
using Security.Tests.SmartCard;
using tr.gov.galrebex.renvevik.esya.api.asn.x509;
using tr.gov.galrebex.renvevik.esya.api.common.crypto;
using tr.gov.galrebex.renvevik.esya.api.common.license;
using tr.gov.galrebex.renvevik.esya.api.common.util;
using tr.gov.galrebex.renvevik.esya.api.crypto.alg;
using tr.gov.galrebex.renvevik.esya.api.crypto.util;
using Xunit;
using BigInteger = Org.BouncyCastle.Math.BigInteger;

namespace Security.Tests.ApiBase
{
    public class ECertificateTests
    {
        [Fact]
        public void ReadsSubjectIssuerSerialValidityAndKeyUsageFromDer()
        {
            var serial = new BigInteger("81985529216486895");
            // The escaped comma keeps "Kurum, A.S." as one O value. The key usage is critical and
            // sets only digitalSignature and nonRepudiation.
            byte[] der = ApiBaseCerts.Issue("C=TR,O=Kurum\\, A.S.,SERIALNUMBER=12345678901,CN=Ali Veli", serial, ApiBaseCerts.NewRsaKey(),
                g => g.AddExtension(X509Extensions.KeyUsage, true, new KeyUsage(KeyUsage.DigitalSignature | KeyUsage.NonRepudiation)));

            var cert = new ECertificate(der);

            Assert.Equal("Ali Veli", cert.getSubject().getCommonNameAttribute());
            Assert.Equal("12345678901", cert.getSubject().getSerialNumberAttribute());
            Assert.Equal("Kurum, A.S.", cert.getSubject().getOrganizationNameAttribute());
            // An attribute that is absent reads as an empty string, not null.
            Assert.Equal("", cert.getSubject().getTitleAttribute());
            // stringValue lists the RDNs in the reverse of the order given, separated by comma and
            // space, and keeps the escape inside the organisation value.
            Assert.Equal("CN=Ali Veli, SERIALNUMBER=12345678901, O=Kurum\\, A.S., C=TR", cert.getSubject().stringValue());
            Assert.Equal("Test CA", cert.getIssuer().getCommonNameAttribute());
            Assert.Equal("81985529216486895", cert.getSerialNumber().ToString());
            // The decimal serial is 0x0123456789ABCDEF, so GetData gives these eight bytes. There
            // is no leading zero byte because the top bit is clear.
            Assert.Equal(new byte[] { 0x01, 0x23, 0x45, 0x67, 0x89, 0xAB, 0xCD, 0xEF }, cert.getSerialNumber().GetData());
            // The dates come back nullable and may be local, so they are converted to UTC before
            // comparing with the UTC issue times.
            Assert.Equal(ApiBaseCerts.NotBefore, cert.getNotBefore().Value.ToUniversalTime());
            Assert.Equal(ApiBaseCerts.NotAfter, cert.getNotAfter().Value.ToUniversalTime());
            EKeyUsage keyUsage = cert.getExtensions().getKeyUsage();
            Assert.True(keyUsage.isDigitalSignature() && keyUsage.isNonRepudiation());
            Assert.False(keyUsage.isKeyEncipherment());
            Assert.Equal("digitalSignature, nonRepudiation", keyUsage.ToString());
            // The wrapped .NET certificate must hold exactly the DER passed in.
            Assert.Equal(der, cert.asX509Certificate2().RawData);
        }

        [Fact]
        public void TellsQualifiedAndFiscalSealCertificatesFromPlainOnes()
        {
            const string fiscalPolicy = "1.3.6.1.4.1.99999.1.1";
            // The fiscal-seal check matches against the OID list set through this static call, so
            // it is set before any certificate below is checked.
            ECertificate.setMaliMuhurPolicyOIDs(fiscalPolicy);
            var key = ApiBaseCerts.NewRsaKey();
            var qualified = new ECertificate(ApiBaseCerts.Issue("CN=Nitelikli", BigInteger.One, key, ApiBaseCerts.AddQcCompliance));
            var seal = new ECertificate(ApiBaseCerts.Issue("CN=Muhur", BigInteger.Two, key, g => ApiBaseCerts.AddPolicy(g, fiscalPolicy)));
            // Same extension shape, but the last arc differs, so only an exact OID match counts.
            var otherPolicy = new ECertificate(ApiBaseCerts.Issue("CN=Diger", BigInteger.ValueOf(3), key, g => ApiBaseCerts.AddPolicy(g, "1.3.6.1.4.1.99999.1.2")));
            // No extensions at all, so neither check has anything to match.
            var plain = new ECertificate(ApiBaseCerts.Issue("CN=Sade", BigInteger.ValueOf(10), key, null));

            // QcCompliance alone makes a certificate qualified but not a fiscal seal; the fiscal
            // policy alone makes a seal but not qualified.
            Assert.True(qualified.isQualifiedCertificate());
            Assert.False(qualified.isMaliMuhurCertificate());
            Assert.True(seal.isMaliMuhurCertificate());
            Assert.False(seal.isQualifiedCertificate());
            Assert.False(otherPolicy.isMaliMuhurCertificate());
            Assert.False(plain.isQualifiedCertificate());
            Assert.False(plain.isMaliMuhurCertificate());
        }
    }

    public class AlgorithmTests
    {
        [Fact]
        public void DigestAndSignatureAlgorithmsRoundTripByNameAndOid()
        {
            foreach (var alg in new[] { DigestAlg.SHA224, DigestAlg.SHA256, DigestAlg.SHA384, DigestAlg.SHA512 })
            {
                // Assert.Same: both lookups return the shared static instance, so reference
                // comparison works.
                Assert.Same(alg, DigestAlg.fromName(alg.getName()));
                Assert.Same(alg, DigestAlg.fromOID(alg.getOID()));
            }
            Assert.Equal("SHA-256", DigestAlg.SHA256.getName());
            Assert.Equal("2.16.840.1.101.3.4.2.1", DigestAlg.SHA256.getOID());

            foreach (var name in new[] { Algorithms.SIGNATURE_RSA_SHA224, Algorithms.SIGNATURE_RSA_SHA256, Algorithms.SIGNATURE_RSA_SHA384,
                                         Algorithms.SIGNATURE_RSA_SHA512, Algorithms.SIGNATURE_ECDSA_SHA256, Algorithms.SIGNATURE_ECDSA_SHA384 })
            {
                SignatureAlg alg = SignatureAlg.fromName(name);
                Assert.Equal(name, alg.getName());
                Assert.Equal(name, alg.ToString());
                // For signature algorithms, ToString gives the name too, and an OID lookup returns
                // the same instance.
                Assert.Same(alg, SignatureAlg.fromOID(alg.getOID()));
            }
            Assert.Equal("RSA-with-SHA256", SignatureAlg.RSA_SHA256.getName());
            Assert.Equal("1.2.840.113549.1.1.11", SignatureAlg.RSA_SHA256.getOID());
            // The digest part of a signature algorithm is the shared DigestAlg instance.
            Assert.Same(DigestAlg.SHA384, SignatureAlg.fromName("ECDSA-with-SHA384").getDigestAlg());
        }

        [Fact]
        public void UnknownAlgorithmNameIsRefused()
        {
            // Callers catch the failure and fall back (007 TalleZo.AppSettings).
            DigestAlg digestAlg;
            // An unknown digest name throws, and the catch falls back to SHA-256.
            try { digestAlg = DigestAlg.fromName("SHA-999"); }
            catch { digestAlg = DigestAlg.SHA256; }
            Assert.Same(DigestAlg.SHA256, digestAlg);
            // Unknown signature names and unknown digest OIDs fail with ArgumentException
            // specifically.
            Assert.Throws<ArgumentException>(() => SignatureAlg.fromName("RSA-with-MD2"));
            Assert.Throws<ArgumentException>(() => DigestAlg.fromOID("1.2.3.4"));
        }

        [Fact]
        public void DigestsAndKeyAlgorithmComeFromTheCertificate()
        {
            byte[] data = Encoding.UTF8.GetBytes("imzalanacak veri");
            using (var sha = SHA256.Create())
            {
                Assert.Equal(sha.ComputeHash(data), DigestUtil.digest(DigestAlg.SHA256, data));
                // The stream form must give the same hash as the array form and as .NET's SHA-256
                // over the same bytes.
                Assert.Equal(sha.ComputeHash(data), DigestUtil.digestStream(DigestAlg.SHA256, new MemoryStream(data)));
            }

            var rsaCert = new ECertificate(ApiBaseCerts.Issue("CN=RSA", BigInteger.One, ApiBaseCerts.NewRsaKey(), null));
            var ecCert = new ECertificate(ApiBaseCerts.Issue("CN=EC", BigInteger.Two, ApiBaseCerts.NewEcKey("secp384r1"), null));
            // getPublicKeyAlgorithm gives the key's algorithm identifier. fromAlgorithmIdentifier
            // maps it to a pair whose first item carries the asymmetric algorithm.
            Assert.Same(AsymmetricAlg.RSA, SignatureAlg.fromAlgorithmIdentifier(rsaCert.getPublicKeyAlgorithm()).getmObj1().getAsymmetricAlg());
            Assert.Same(AsymmetricAlg.ECDSA, SignatureAlg.fromAlgorithmIdentifier(ecCert.getPublicKeyAlgorithm()).getmObj1().getAsymmetricAlg());
            // For a secp384r1 key, the chosen signature algorithm is ECDSA with SHA-384, matching
            // the curve size.
            Assert.Same(SignatureAlg.ECDSA_SHA384, ECUtil.getConvenientECSignatureAlgForECCertificate(ecCert));
        }
    }

    // In the serial collection: the licensed state is process-wide and other tests set it.
    [Collection(SoftHsmToken.Collection)]
    public class LicenseUtilTests
    {
        [Fact]
        public void SetLicenseXmlRefusesTheLicenceUnlessATestLicensedTheApi()
        {
            var licence = new MemoryStream(Encoding.UTF8.GetBytes("<lisans><musteri>Test</musteri></lisans>"));

            // With the flag off, setLicenseXml throws LicenseException even for well-formed XML.
            LicenseUtil.setLicensedForTests(false);
            Assert.Throws<LicenseException>(() => LicenseUtil.setLicenseXml(licence));
            LicenseUtil.setLicensedForTests(true);
            // With the flag on, the same call returns without throwing; the flag is left on.
            LicenseUtil.setLicenseXml(licence);
        }
    }
}
