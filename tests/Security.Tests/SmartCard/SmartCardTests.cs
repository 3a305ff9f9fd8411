/*
 * Tests the PKCS#11 card layer directly against SoftHSM2 tokens. A card type is pointed at
 * SoftHSM2's module, the terminal whose name contains the token's label is found, and a session is
 * opened on its slot. The tests cover certificate listing, stable certificate order across module
 * reloads, RSA and ECDSA signing, the wrong-PIN error and a card type with no module. Each session
 * is closed in finally before the token is disposed. The class shares the SoftHsmToken collection,
 * so these tests do not run alongside other card tests.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Security;
using tr.gov.galrebex.renvevik.esya.api.asn.x509;
using tr.gov.galrebex.renvevik.esya.api.common.crypto;
using tr.gov.galrebex.renvevik.esya.api.common.util.bag;
using tr.gov.galrebex.renvevik.esya.api.smartcard.config;
using tr.gov.galrebex.renvevik.esya.api.smartcard.pkcs11;
using Xunit;
using X509Certificate = Org.BouncyCastle.X509.X509Certificate;

namespace Security.Tests.SmartCard
{
    [Collection(SoftHsmToken.Collection)]
    public class SmartCardTests
    {
        /// <summary>
        /// Signing certificates carry both non-repudiation and digital-signature usage.
        /// </summary>
        private const int SigningUsage = KeyUsage.NonRepudiation | KeyUsage.DigitalSignature;

        // The card type the tests use, pointed at SoftHSM2's module through the smart-card config, as the apps do.
        private static void ConfigureCardType()
        {
            string config = "<smartcard-config><card-type name=\"SOFTHSM_TEST\" lib=\"" + SoftHsmToken.ModulePath + "\" /></smartcard-config>";
            CardType.applyCardTypeConfig(new SmartCardConfigParser().readConfig(new MemoryStream(Encoding.UTF8.GetBytes(config))));
        }

        private static P11SmartCard OpenCard(SoftHsmToken aToken)
        {
            ConfigureCardType();
            // Single fails when no terminal, or more than one, contains the label, so the label
            // must be unique among loaded tokens.
            string terminal = SmartOp.getCardTerminals().Single(t => t.Contains(aToken.Label));
            // The pair gives the slot id (mObj1) for the session and the card type (mObj2) for the
            // card object.
            Pair<long, CardType> slotAndType = SmartOp.getSlotAndCardType(terminal);
            P11SmartCard card = new P11SmartCard(slotAndType.getmObj2());
            card.openSession(slotAndType.getmObj1());
            return card;
        }

        [Fact]
        public void TerminalListNamesTheTokenAndLoginFindsTheCertificate()
        {
            using (SoftHsmToken token = new SoftHsmToken("Imza Karti", "1234"))
            {
                X509Certificate cert = token.AddKeyAndCertificate(SoftHsmToken.NewRsaKeyPair(), "CN=Imza Test", SigningUsage);
                P11SmartCard card = OpenCard(token);
                try
                {
                    card.login(token.Pin);
                    // Certificates are compared by their DER bytes.
                    Assert.Contains(card.getSignatureCertificates(), c => c.SequenceEqual(cert.GetEncoded()));
                }
                finally
                {
                    card.closeSession();
                }
            }
        }

        [Fact]
        public void CertificatesComeInOneOrderEachTimeTheModuleIsLoaded()
        {
            using (SoftHsmToken token = new SoftHsmToken("Imza Karti", "1234"))
            {
                // Three EC keys and certificates, so there is an order to compare.
                for (int i = 0; i < 3; i++)
                    token.AddKeyAndCertificate(SoftHsmToken.NewEcKeyPair(), "CN=Imza Test " + i, SigningUsage);
                List<string> orders = new List<string>();
                // Four loads, each recording the certificates as one comma-joined string of base64
                // DER, then releasing the module.
                for (int load = 0; load < 4; load++)
                {
                    P11SmartCard card = OpenCard(token);
                    orders.Add(string.Join(",", card.getSignatureCertificates().Select(System.Convert.ToBase64String)));
                    card.closeSession();
                    SoftHsmToken.ReleaseModules();              // as the program's next start loads it again
                }
                // All four strings must be equal, meaning the order does not change between loads.
                Assert.Single(orders.Distinct());
            }
        }

        [Theory]
        [InlineData(false, Algorithms.SIGNATURE_RSA_SHA256, "SHA256withRSA")]
        [InlineData(true, Algorithms.SIGNATURE_ECDSA_SHA256, "SHA256withECDSA")]
        public void CardSignatureVerifiesWithTheCertificateKey(bool aEc, string aAlgorithm, string aVerifyAlgorithm)
        {
            using (SoftHsmToken token = new SoftHsmToken("Imza Karti", "1234"))
            {
                AsymmetricCipherKeyPair keys = aEc ? SoftHsmToken.NewEcKeyPair() : SoftHsmToken.NewRsaKeyPair();
                X509Certificate cert = token.AddKeyAndCertificate(keys, "CN=Imza Test", SigningUsage);
                byte[] data = Encoding.UTF8.GetBytes("imzalanacak veri");
                P11SmartCard card = OpenCard(token);
                byte[] signature;
                try
                {
                    card.login(token.Pin);
                    // The signer is given the raw data and the algorithm name.
                    signature = card.getSigner(new ECertificate(cert.GetEncoded()), aAlgorithm).sign(data);
                }
                finally
                {
                    card.closeSession();
                }

                // BouncyCastle checks the card's signature against the certificate's public key,
                // independently of the card API.
                ISigner verifier = SignerUtilities.GetSigner(aVerifyAlgorithm);
                verifier.Init(false, cert.GetPublicKey());
                verifier.BlockUpdate(data, 0, data.Length);
                Assert.True(verifier.VerifySignature(signature));
            }
        }

        [Fact]
        public void WrongPinRaisesLoginException()
        {
            using (SoftHsmToken token = new SoftHsmToken("Imza Karti", "1234"))
            {
                P11SmartCard card = OpenCard(token);
                try
                {
                    LoginException e = Assert.Throws<LoginException>(() => card.login("9999"));
                    // The exception message is the PKCS#11 return-code name.
                    Assert.Equal("CKR_PIN_INCORRECT", e.Message);
                }
                finally
                {
                    card.closeSession();
                }
            }
        }

        [Fact]
        public void CardTypeWithoutModuleFailsWithSmartCardException()
        {
            // Registers a card type whose module and other settings are all null.
            CardType.applyCardTypeConfig(new List<CardTypeConfig> { new CardTypeConfig("NO_MODULE_TEST", null, null, null, null) });

            // Opening a session on that type fails with SmartCardException.
            Assert.Throws<SmartCardException>(() => new P11SmartCard(CardType.getCardType("NO_MODULE_TEST")).openSession(0));
        }
    }
}
