/*
 * Runs each SignHelper job against a SoftHSM2 card that SignLibCard prepares for each test, from
 * the host folder with the card certificate trusted. Each job returns an IslemSonuc. On success
 * its msj is usually the output path or a base64 signature, and otherwise an error text that the
 * assertions show. Results are checked with the XML signature verifier, a CMS check over the
 * source bytes or iTextSharp for PDF. Output names follow the source: recete.xml gives
 * recete.xsig, then recete_EST.xsig or recete_Counter.xsig. addSerialSignature and
 * createParalelSignature take no PIN, so the card manager is logged in first, by SignRecete or by
 * an explicit getSigner call.
 */
using System;
using System.IO;
using System.Linq;
using iTextSharp.text.pdf;
using System.Xml;
using Org.BouncyCastle.Math;
using Security.Tests.ApiBase;
using Security.Tests.SmartCard;
using SignLib;
using tr.gov.galrebex.renvevik.esya.api.asn.x509;
using tr.gov.galrebex.renvevik.esya.api.certificate.validation;
using tr.gov.galrebex.renvevik.esya.api.cmssignature.example.util;
using tr.gov.galrebex.renvevik.esya.api.xmlsignature;
using tr.gov.galrebex.renvevik.esya.api.xmlsignature.document;
using Xunit;

namespace Security.Tests.SignLib
{
    /// <summary>Every SignLib job with a SoftHSM2 card, from the call a host makes.</summary>
    [Collection(SoftHsmToken.Collection)]
    public class SignLibTests
    {
        /// <summary>
        /// The prescription every XML test signs. The tampering test changes its protocol number
        /// P-1 to P-2.
        /// </summary>
        private const string Recete = "<ereceteBilgisi><doktorTcKimlikNo>12345678901</doktorTcKimlikNo><protokolNo>P-1</protokolNo></ereceteBilgisi>";

        /// <summary>
        /// The Context is rooted at the host folder, so verification uses the policy files beside
        /// the host. The result is returned as XML text, in which tests look for type="VALID".
        /// </summary>
        private static string Verify(string aSignedPath)
        {
            return XMLSignature.parse(new FileDocument(new FileInfo(aSignedPath)), new Context(SignLibCard.HostFolder)).verify().toXml();
        }

        /// <summary>
        /// Every XML-DSig signature carries one SignatureValue, so this count equals the number of
        /// signatures in the file.
        /// </summary>
        private static int SignatureCount(string aSignedPath)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(aSignedPath);
            return doc.GetElementsByTagName("SignatureValue", "http://www.w3.org/2000/09/xmldsig#").Count;
        }

        /// <summary>eReceteImzala with the host's card manager: the host logs the card in, as addSerialSignature and
        /// createParalelSignature then expect.</summary>
        private static string SignRecete(SignLibCard aCard)
        {
            // Passing the shared SmartCardManager instance leaves it logged in after this call,
            // which the later PIN-less jobs depend on.
            IslemSonuc sonuc = new SignHelper().eReceteImzala(aCard.WriteFile("recete.xml", Recete), aCard.Pin, SmartCardManager.getInstance());
            Assert.True(sonuc.sonuc, sonuc.msj);
            // On success msj holds the path of the signed .xsig file.
            return sonuc.msj;
        }

        [Fact]
        public void eReceteImzala_SmartCardSigner_SignsWithTheQualifiedCardCertificate()
        {
            using (SignLibCard card = new SignLibCard())
            {
                // This variant takes only the PIN and opens the card itself, without a card
                // manager.
                IslemSonuc sonuc = new SignHelper().eReceteImzala_SmartCardSigner(card.WriteFile("recete.xml", Recete), card.Pin);

                Assert.True(sonuc.sonuc, sonuc.msj);
                // The output sits beside the source, with .xml replaced by .xsig.
                Assert.Equal(Path.Combine(card.Work, "recete.xsig"), sonuc.msj);
                Assert.Contains("type=\"VALID\"", Verify(sonuc.msj));
            }
        }

        [Fact]
        public void eReceteImzala_SmartCardSigner_SignsASecondPrescriptionAndTellsAWrongPin()
        {
            using (SignLibCard card = new SignLibCard())
            {
                SignHelper helper = new SignHelper();
                // One helper is reused, so the second call shows that the card can be used again
                // after a signature. The third call uses a PIN the token does not accept.
                IslemSonuc first = helper.eReceteImzala_SmartCardSigner(card.WriteFile("recete.xml", Recete), card.Pin);
                IslemSonuc second = helper.eReceteImzala_SmartCardSigner(card.WriteFile("recete2.xml", Recete), card.Pin);
                IslemSonuc wrongPin = helper.eReceteImzala_SmartCardSigner(card.WriteFile("recete3.xml", Recete), "9999");

                Assert.True(first.sonuc, first.msj);
                Assert.True(second.sonuc, second.msj);
                Assert.Contains("type=\"VALID\"", Verify(second.msj));
                // The message is the fixed prefix followed directly by the PKCS#11 return code,
                // with no separator.
                Assert.Equal("Hata Oluştu.CKR_PIN_INCORRECT", wrongPin.msj);
            }
        }

        [Fact]
        public void eReceteImzala_SmartCardSigner_RefusesACardWithoutQualifiedCertificate()
        {
            // false issues the card certificate without the QC compliance extension.
            using (SignLibCard card = new SignLibCard(false))
            {
                IslemSonuc sonuc = new SignHelper().eReceteImzala_SmartCardSigner(card.WriteFile("recete.xml", Recete), card.Pin);

                Assert.False(sonuc.sonuc);
                Assert.Equal("Kartın içerisinde nitelikli sertifika bulunamadı.", sonuc.msj);
                // A refused job leaves no output file behind.
                Assert.False(File.Exists(Path.Combine(card.Work, "recete.xsig")));
            }
        }

        [Fact]
        public void eReceteImzala_SignsWithTheGivenCardManager()
        {
            using (SignLibCard card = new SignLibCard())
            {
                string signed = SignRecete(card);

                // Backslashes are turned into forward slashes before comparing, so the separator
                // the job returns does not affect the check.
                Assert.Equal(Path.Combine(card.Work, "recete.xsig"), signed.Replace('\\', '/'));
                Assert.Contains("type=\"VALID\"", Verify(signed));
            }
        }

        [Fact]
        public void isValidCertificate_TrustsTheCertificatesOfThePolicyOnly()
        {
            using (SignLibCard card = new SignLibCard())
            {
                SignHelper helper = new SignHelper();
                // The card certificate was written into the policy's eCerts folder by SignLibCard.
                // The stranger is self-issued with serial 1 and is not in that folder.
                IslemSonuc trusted = helper.isValidCertificate(new ECertificate(card.Cert.GetEncoded()));
                IslemSonuc stranger = helper.isValidCertificate(new ECertificate(ApiBaseCerts.Issue("CN=Yabanci", BigInteger.One, ApiBaseCerts.NewRsaKey(), null)));

                Assert.True(trusted.sonuc, trusted.msj);
                Assert.False(stranger.sonuc);
                // StartsWith allows the status text to be followed by more detail.
                Assert.StartsWith(CertificateStatus.NO_TRUSTED_CERT_FOUND.textAl(), stranger.msj);
            }
        }

        [Fact]
        public void upgradeToEST_AddsATimeStampFromTheConfiguredServer()
        {
            using (SignLibCard card = new SignLibCard())
            using (new TimestampServer.TimestampServer(8318))
            {
                // The upgrade takes the path of a signed file and writes a new file with an _EST
                // suffix.
                IslemSonuc sonuc = new SignHelper().upgradeToEST(SignRecete(card));

                Assert.True(sonuc.sonuc, sonuc.msj);
                Assert.Equal(Path.Combine(card.Work, "recete_EST.xsig"), sonuc.msj);
                Assert.Contains("SignatureTimeStamp", File.ReadAllText(sonuc.msj));
                Assert.Contains("type=\"VALID\"", Verify(sonuc.msj));
            }
        }

        [Fact]
        public void verifySignature_ReportsValidAndChangedDocuments()
        {
            using (SignLibCard card = new SignLibCard())
            {
                string signed = SignRecete(card);
                SignHelper helper = new SignHelper();
                IslemSonuc valid = helper.verifySignature(signed);
                // Both the plain P-1 and the base64 of the whole prescription are replaced, so
                // every copy of the content in the file changes consistently. The signature then
                // no longer matches.
                File.WriteAllText(signed, File.ReadAllText(signed).Replace("P-1", "P-2").Replace(Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(Recete)),
                    Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(Recete.Replace("P-1", "P-2")))));
                IslemSonuc changed = helper.verifySignature(signed);

                Assert.True(valid.sonuc);
                Assert.Contains("type=\"VALID\"", valid.msj);
                // sonuc only says that verification ran. The validity is carried in the msj text.
                Assert.True(changed.sonuc);
                Assert.DoesNotContain("type=\"VALID\"", changed.msj);
            }
        }

        [Fact]
        public void addSerialSignature_CounterSignsWithTheLoggedInCard()
        {
            using (SignLibCard card = new SignLibCard())
            {
                // The counter-signature is added with the card manager that SignRecete left logged
                // in.
                IslemSonuc sonuc = new SignHelper().addSerialSignature(SignRecete(card));

                Assert.True(sonuc.sonuc, sonuc.msj);
                Assert.Equal(Path.Combine(card.Work, "recete_Counter.xsig"), sonuc.msj);
                string result = Verify(sonuc.msj);
                // The outer signature's result comes first, and the counter-signature's result is
                // nested inside it.
                Assert.Contains("<CounterSignature><ValidationResult type=\"VALID\"", result);
                Assert.StartsWith("<ValidationResult type=\"VALID\"", result);
            }
        }

        [Fact]
        public void createParalelSignature_PutsTwoSignaturesInOneDocument()
        {
            using (SignLibCard card = new SignLibCard())
            {
                // Logs the shared manager in, since createParalelSignature takes no PIN and signs
                // with this session.
                SmartCardManager manager = SmartCardManager.getInstance();
                manager.getSigner(card.Pin, manager.getSignatureCertificate(true, false));

                IslemSonuc sonuc = new SignHelper().createParalelSignature(card.WriteFile("recete.xml", Recete));

                Assert.True(sonuc.sonuc, sonuc.msj);
                Assert.Equal(Path.Combine(card.Work, "recete_PARALEL.xsig"), sonuc.msj);
                // Two SignatureValue elements mean two signatures in the one document.
                Assert.Equal(2, SignatureCount(sonuc.msj));
            }
        }

        [Fact]
        public void Sign_SignsAnyFileBesideItAndKeepsTheSource()
        {
            using (SignLibCard card = new SignLibCard())
            {
                string source = card.WriteFile("belge.txt", "imzalanacak belge");

                // Any file type is accepted. The output name is the full source name plus
                // .xml.xsig.
                IslemSonuc sonuc = new SignHelper().Sign(source, card.Pin, SmartCardManager.getInstance());

                Assert.True(sonuc.sonuc, sonuc.msj);
                // The source keeps its text, so signing did not overwrite it.
                Assert.Equal("imzalanacak belge", File.ReadAllText(source));
                Assert.Equal(Path.Combine(card.Work, "belge.xml.xsig"), sonuc.msj.Replace('\\', '/'));
                Assert.Contains("type=\"VALID\"", Verify(sonuc.msj));
            }
        }

        [Fact]
        public void SignContent_GivesADetachedCadesOfTheFileAndKeepsTheSource()
        {
            using (SignLibCard card = new SignLibCard())
            {
                string source = card.WriteFile("belge.txt", "imzalanacak belge");

                IslemSonuc sonuc = new SignHelper().SignContent(source, card.Pin, SmartCardManager.getInstance());

                Assert.True(sonuc.sonuc, sonuc.msj);
                Assert.Equal("imzalanacak belge", File.ReadAllText(source));
                // msj is the base64 of a detached CMS over the raw source bytes.
                card.AssertDetachedCms(Convert.FromBase64String(sonuc.msj), File.ReadAllBytes(source));
                // No .tmp file is left beside the source, but the .xml.xsig output is written.
                Assert.False(File.Exists(Path.Combine(card.Work, "belge.tmp")));
                Assert.True(File.Exists(Path.Combine(card.Work, "belge.xml.xsig")));
            }
        }

        [Fact]
        public void SignContent2_WritesTheDerCadesBesideTheSource()
        {
            using (SignLibCard card = new SignLibCard())
            {
                string source = card.WriteFile("belge.xml", Recete);

                IslemSonuc sonuc = new SignHelper().SignContent2(source, card.Pin, SmartCardManager.getInstance());

                Assert.True(sonuc.sonuc, sonuc.msj);
                // This variant writes the DER CMS to the source's base name with .tmp, beside the
                // source.
                card.AssertDetachedCms(File.ReadAllBytes(Path.Combine(card.Work, "belge.tmp")), File.ReadAllBytes(source));
                Assert.True(File.Exists(Path.Combine(card.Work, "belge.xml.xsig")));
            }
        }

        [Fact]
        public void XadesImzala_SignsTheFileContent()
        {
            using (SignLibCard card = new SignLibCard())
            {
                string source = card.WriteFile("belge.xml", Recete);

                IslemSonuc sonuc = new SignHelper().XadesImzala(source, card.Pin, SmartCardManager.getInstance());

                Assert.True(sonuc.sonuc, sonuc.msj);
                // Despite the job's name, msj names a file holding a detached CMS over the source
                // bytes.
                card.AssertDetachedCms(File.ReadAllBytes(sonuc.msj), File.ReadAllBytes(source));
            }
        }

        [Fact]
        public void pdfImzala_SignsThePdfBesideIt()
        {
            using (SignLibCard card = new SignLibCard())
            {
                string source = Path.Combine(card.Work, "rapor.pdf");
                File.WriteAllBytes(source, TestPdf.WithText("Rapor"));

                IslemSonuc sonuc = new SignHelper().pdfImzala(source, card.Pin, SmartCardManager.getInstance());

                Assert.True(sonuc.sonuc, sonuc.msj);
                // The signed copy is written beside the source with an _imzali suffix, leaving the
                // source in place.
                Assert.Equal(Path.Combine(card.Work, "rapor_imzali.pdf"), sonuc.msj);
                PdfReader reader = new PdfReader(sonuc.msj);
                // Single fails unless the PDF has exactly one signature field.
                string field = reader.AcroFields.GetSignatureNames().Single();
                Assert.True(reader.AcroFields.VerifySignature(field).Verify());
                // A whole-document signature means nothing was appended after signing.
                Assert.True(reader.AcroFields.SignatureCoversWholeDocument(field));
            }
        }
    }
}
