/*
 * xUnit tests drive the frmPin signing form, the program's entry point with an INI job file, and
 * the Imza COM calls against a SoftHSM2 token. They check the .imz files, the stamped PDF
 * annotation and the result INI files the program writes. Each test gets a fresh temporary folder
 * that is made the current directory, and Result reads the result INI files back from that folder.
 * UI steps go through Drive, whose WinForms timer hands the steps to the form once it is visible
 * and closes each message box after saving its text. The constructor and Dispose reset the static
 * state in modDrasaRex so it does not carry over from one test to the next.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using DrasaRex;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Org.BouncyCastle.Asn1.X509;
using Security.Tests.ApiBase;
using Security.Tests.SmartCard;
using tr.gov.galrebex.renvevik.esya.api.cmssignature.signature;
using tr.gov.galrebex.renvevik.esya.api.cmssignature.validation;
using tr.gov.galrebex.renvevik.esya.api.common.util;
using tr.gov.galrebex.renvevik.esya.api.smartcard.config;
using tr.gov.galrebex.renvevik.esya.api.smartcard.pkcs11;
using Xunit;
using X509Certificate = Org.BouncyCastle.X509.X509Certificate;

namespace Security.Tests.DrasaRex
{
    // 015 behind its daily access code and Bes_lisans.xml (both stay in force; the tests pass them through the test-only
    // modDrasaRex.PassedForTests): frmPin as Imza.Imzala opens it, and DrasaRex.exe with an INI from Main. A SoftHSM2
    // card (LANRITEC) holds a qualified self-signed certificate, trusted through the shipped policy.xml ("eCerts" of the
    // working folder).
    [Collection(SoftHsmToken.Collection)]
    public class DrasaRexTests : IDisposable
    {
        /// <summary>
        /// The PIN "1234" is the one TypePin enters through token.Pin in the tests that sign.
        /// </summary>
        readonly SoftHsmToken token = new SoftHsmToken("DrasaRex Kart", "1234");
        readonly string dir = ProgramRunner.NewTempDir();
        /// <summary>
        /// Field initializers run before the constructor body, so this captures the starting
        /// directory before the constructor switches to dir, and Dispose can restore it.
        /// </summary>
        readonly string workDir = Environment.CurrentDirectory;
        readonly X509Certificate cert;

        public DrasaRexTests()
        {
            // The certificate is self-signed, so its subject CN and O also serve as the issuer;
            // later tests expect "Ali Veli" as owner and "Test Kurum" as issuer.
            cert = token.AddKeyAndCertificate(SoftHsmToken.NewRsaKeyPair(), "CN=Ali Veli,SERIALNUMBER=12345678901,O=Test Kurum",
                KeyUsage.NonRepudiation | KeyUsage.DigitalSignature, ApiBaseCerts.AddQcCompliance);
            // This maps the card type name in the XML to the SoftHSM2 PKCS#11 module, so the card
            // lookup reaches the token.
            CardType.applyCardTypeConfig(new SmartCardConfigParser().readConfig(new MemoryStream(Encoding.UTF8.GetBytes(
                "<smartcard-config><card-type name=\"DALRARA\" lib=\"" + SoftHsmToken.ModulePath + "\" /></smartcard-config>"))));
            LicenseUtil.setLicensedForTests(true);
            Directory.CreateDirectory(Path.Combine(dir, "eCerts"));
            // The certificate is written DER-encoded into eCerts under the new working folder,
            // which is how validation comes to trust the self-signed signer.
            File.WriteAllBytes(Path.Combine(dir, "eCerts", "kok.cer"), cert.GetEncoded());
            Environment.CurrentDirectory = dir;
            // strSonuc is static, so a value left by an earlier test would otherwise leak into the
            // assertions, for example the "" that WrongPinIsReportedAndSignsNothing expects.
            modDrasaRex.strSonuc = "";
        }

        public void Dispose()
        {
            // The previous directory is restored before dir is deleted, so later tests do not run
            // inside a removed folder.
            Environment.CurrentDirectory = workDir;
            // Main and the COM detail test set this static switch; clearing it keeps
            // ComCallsWithoutTheDaysCodeAnswerHata9 behind the code check.
            modDrasaRex.PassedForTests = false;
            token.Dispose();
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Builds two text files and a one-page PDF and returns their paths in order, with the PDF
        /// last.
        /// </summary>
        string[] Files()
        {
            File.WriteAllText(Path.Combine(dir, "a.txt"), "birinci belge");
            File.WriteAllText(Path.Combine(dir, "b.txt"), "ikinci belge");
            string pdf = Path.Combine(dir, "c.pdf");
            using (FileStream output = File.Create(pdf))
            {
                Document document = new Document();
                PdfWriter writer = PdfWriter.GetInstance(document, output);
                document.Open();
                document.Add(new Paragraph("Belge"));
                // The free-text annotation's rectangle (50,700)-(500,760) matches the l/t/r/b
                // values of the INI test. The tests expect signing to replace its X, Y and Z runs
                // with the signer's name, serial number and time.
                PdfAnnotation note = PdfAnnotation.CreateFreeText(writer, new iTextSharp.text.Rectangle(50, 700, 500, 760),
                    "Imzalayan: XXXXXXXXXXXXXXXXXXXXXXXXXXXXXX Seri: YYYYYYYYYY Zaman: ZZZZZZZZZZ", writer.DirectContent);
                // The title "5070" is the same text the INI test gives as section name and metin
                // value.
                note.Put(PdfName.T, new PdfString("5070"));
                writer.AddAnnotation(note);
                document.Close();
            }
            return new[] { Path.Combine(dir, "a.txt"), Path.Combine(dir, "b.txt"), pdf };
        }

        // Shows the form as Imza.Imzala does, runs the user's steps once it is up, and closes (recording) the message boxes.
        static List<string> Show(string[] aFiles, Action<frmPin> aSteps) =>
            Drive(() => new frmPin { KartTuru = "LANRITEC", InputFiles = aFiles }.ShowDialog(), aSteps);

        // Runs aOpen (which shows frmPin and returns once it is closed), doing the user's steps once the form is up.
        static List<string> Drive(Action aOpen, Action<frmPin> aSteps)
        {
            List<string> messages = new List<string>();
            bool started = false;
            // A Windows Forms timer ticks on the UI thread, so it keeps firing inside the modal
            // loop that aOpen runs. It stops when the using block disposes it after aOpen returns.
            using (Timer timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    // ToList takes a snapshot first, because closing a box changes
                    // Application.OpenForms while it is being enumerated.
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                    {
                        // The text comes from the message box form's private msgbox_text field
                        // through reflection; if the field is not found, null is added instead.
                        messages.Add(box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(box) as string);
                        box.Close();
                    }
                    frmPin form = Application.OpenForms.OfType<frmPin>().FirstOrDefault(f => f.Visible);
                    // The started flag lets the steps run only once, for the first visible frmPin,
                    // even though the timer keeps ticking.
                    if (!started && form != null)
                    {
                        started = true;
                        // BeginInvoke queues the steps to run after this tick returns, so the
                        // timer can still close message boxes that the steps open while they run.
                        form.BeginInvoke(new Action(() => aSteps(form)));
                    }
                };
                timer.Start();
                aOpen();
            }
            return messages;
        }

        // DrasaRex.exe is.ini behind the day's code (test-only switch); aIni: the INI's lines after [imza] islemkodu.
        List<string> Main(string aIni, Action<frmPin> aSteps = null)
        {
            string ini = Path.Combine(dir, "is.ini");
            // Every INI starts with the [imza] section and the access code "yok"; aIni's "\n" line
            // ends become "\r\n" to match.
            File.WriteAllText(ini, "[imza]\r\nislemkodu=yok\r\n" + aIni.Replace("\n", "\r\n"));
            modDrasaRex.PassedForTests = true;
            // The entry point is given a one-element string[] holding the INI path as its
            // command-line arguments. A null aSteps becomes a step that does nothing, for jobs
            // that show no form.
            List<string> messages = Drive(() => typeof(frmPin).Assembly.EntryPoint.Invoke(null, new object[] { new[] { ini } }), aSteps ?? (f => { }));
            Application.DoEvents(); // a form closed in its Load leaves Mono's quit message queued (the program's process would end here)
            return messages;
        }

        static void TypePin(frmPin aForm, string aPin)
        {
            // Index 0 is b10, so a digit's value picks its button: "1234" clicks b1, b2, b3 and
            // b4. A character that is not a digit gives an index outside 0–9.
            Button[] pad = { aForm.b10, aForm.b1, aForm.b2, aForm.b3, aForm.b4, aForm.b5, aForm.b6, aForm.b7, aForm.b8, aForm.b9 };
            foreach (char digit in aPin)
                pad[digit - '0'].PerformClick();
        }

        /// <summary>
        /// Reads a key from the [imza] section of a result INI in dir; the tests expect "" for keys
        /// the program did not write.
        /// </summary>
        string Result(string aIni, string aKey) => new modDrasaRex.IniFile(Path.Combine(dir, aIni)).ReadValue("imza", aKey);

        [Fact]
        public void SignsEveryFileAndStampsTheSignerIntoTheLastPdf()
        {
            string[] files = Files();

            List<string> messages = Show(files, f => { TypePin(f, token.Pin); f.btnImza.PerformClick(); });

            Assert.Empty(messages);
            Assert.Equal("OK", modDrasaRex.strSonuc);
            foreach (string file in files)
                Assert.Equal(File.ReadAllBytes(file), new BaseSignedData(File.ReadAllBytes(file + ".imz")).getContent());
            // The stamp is the Contents of the first annotation on page 1, which is the one Files
            // added.
            string stamp = new PdfReader(files[2]).GetPageN(1).GetAsArray(PdfName.Annots).GetAsDict(0).GetAsString(PdfName.Contents).ToUnicodeString();
            Assert.StartsWith("Imzalayan: Ali Veli Seri: " + cert.SerialNumber + " Zaman: ", stamp);
            Assert.DoesNotContain("ZZZZZZZZZZ", stamp);
            Assert.Equal("OK", Result("imzasonuc.ini", "sonuc"));
            Assert.Equal("Ali Veli", Result("imzasonuc.ini", "owner"));
            Assert.Equal(cert.SerialNumber.ToString(), Result("imzasonuc.ini", "serino"));
        }

        [Fact]
        public void CancelSignsNothing()
        {
            string[] files = Files();

            // The messages are not checked here; the test only requires that no .imz is made and
            // that the result is "İPTAL", with a dotted capital İ.
            Show(files, f => f.btnIptal.PerformClick());

            Assert.Equal("İPTAL", modDrasaRex.strSonuc);
            Assert.Equal("İPTAL", Result("imzasonuc.ini", "sonuc"));
            Assert.Empty(Directory.GetFiles(dir, "*.imz"));
        }

        [Fact]
        public void KeyboardModeAfterKeypadDigitsSignsWithTheTypedPin()
        {
            string[] files = Files();

            // The digits are entered on the keypad before keyboard mode is switched on, and the
            // test expects that PIN to be kept. The explicit Close lets ShowDialog return if the
            // form is still open after signing.
            List<string> messages = Show(files, f => { TypePin(f, token.Pin); f.chkSerbest.Checked = true; f.btnImza.PerformClick(); f.Close(); });

            Assert.Empty(messages);
            Assert.Equal("OK", modDrasaRex.strSonuc);
            Assert.Equal("OK", Result("imzasonuc.ini", "sonuc"));
        }

        [Fact]
        public void WrongPinIsReportedAndSignsNothing()
        {
            string[] files = Files();
            string pinAfter = null;

            // "9999" is not the token's PIN "1234". The PIN box is read right after the failed
            // attempt to check that it was cleared.
            List<string> messages = Show(files, f => { TypePin(f, "9999"); f.btnImza.PerformClick(); pinAfter = f.txtPin.Text; f.Close(); });

            // The only message expected is the PKCS#11 error name, taken from the message box that
            // Drive closed.
            Assert.Equal(new[] { "CKR_PIN_INCORRECT" }, messages);
            Assert.Equal("", pinAfter);
            Assert.Equal("", modDrasaRex.strSonuc);
            Assert.Equal("", Result("imzasonuc.ini", "serino"));
            Assert.Empty(Directory.GetFiles(dir, "*.imz"));
        }

        [Fact]
        public void IniImzaSignsEveryFileStampsThePdfAndReportsOk()
        {
            string[] files = Files();

            // dosyasay gives the count of the numbered dosyaN entries. The [5070] section names
            // the annotation by its title and gives the same rectangle Files used.
            List<string> messages = Main("tur=imza\nkart=LANRITEC\ndosyasay=3\ndosya1=" + files[0] + "\ndosya2=" + files[1] + "\ndosya3=" + files[2]
                + "\n[5070]\nmetin=5070\niheight=40\niwidth=200\nl=50\nt=700\nr=500\nb=760\n", f => { TypePin(f, token.Pin); f.btnImza.PerformClick(); });

            Assert.Empty(messages);
            foreach (string file in files)
                Assert.Equal(SignedData_Status.ALL_VALID, modDrasaRex.validateSign(File.ReadAllBytes(file + ".imz"), null).getSDStatus());
            string stamp = new PdfReader(files[2]).GetPageN(1).GetAsArray(PdfName.Annots).GetAsDict(0).GetAsString(PdfName.Contents).ToUnicodeString();
            Assert.StartsWith("Imzalayan: Ali Veli Seri: " + cert.SerialNumber + " Zaman: ", stamp);
            Assert.Equal("OK", Result("imzasonuc.ini", "sonuc"));
        }

        [Fact]
        public void IniDogrulaReportsAGoodImzOkAndATamperedOneNot()
        {
            string[] files = Files();
            Show(files, f => { TypePin(f, token.Pin); f.btnImza.PerformClick(); });
            byte[] imz = File.ReadAllBytes(files[1] + ".imz");
            // ASCII decoding turns each byte into one character, so the string index is also the
            // byte offset. Changing the first "ikinci" to "Ikinci" alters the content stored in
            // the .imz and leaves the signature as it was.
            imz[Encoding.ASCII.GetString(imz).IndexOf("ikinci", StringComparison.Ordinal)] = (byte)'I';
            File.WriteAllBytes(files[1] + ".imz", imz);

            // Both runs overwrite the same dogrulasonuc.ini, so each run's keys are read before
            // the next run.
            Main("tur=dogrula\ndosya=" + files[0] + ".imz\nextract=no\n");
            Assert.Equal("OK", Result("dogrulasonuc.ini", "sonuc"));
            Assert.Equal("Ali Veli", Result("dogrulasonuc.ini", "sahibi"));
            Assert.Equal("Test Kurum", Result("dogrulasonuc.ini", "veren"));
            Main("tur=dogrula\ndosya=" + files[1] + ".imz\nextract=no\n");
            Assert.Equal("", Result("dogrulasonuc.ini", "sonuc"));
            // The test expects the content to be written out even with extract=no, and that file
            // holds the changed text.
            Assert.Equal("Ikinci belge", File.ReadAllText(Result("dogrulasonuc.ini", "extractedfilename")));
        }

        [Fact]
        public void ComDogrulaVeImzaDetayGivesBackTheSignersDetails()
        {
            string[] files = Files();
            Show(files, f => { TypePin(f, token.Pin); f.btnImza.PerformClick(); });
            string serino = "", sahibi = "", veren = "", basTar = "", bitTar = "";
            // This switch lets the code "yok" pass the day's code check on the COM call.
            modDrasaRex.PassedForTests = true;

            Assert.Equal("", new Imza().DogrulaVeImzaDetay(files[0] + ".imz", "yok", ref serino, ref sahibi, ref veren, ref basTar, ref bitTar));

            // The dates are compared through DateTime.ToString, so both sides use the current
            // culture's format.
            Assert.Equal(new[] { cert.SerialNumber.ToString(), "Ali Veli", "Test Kurum", cert.NotBefore.ToString(), cert.NotAfter.ToString() },
                new[] { serino, sahibi, veren, basTar, bitTar });
        }

        [Fact]
        public void ComCallsWithoutTheDaysCodeAnswerHata9()
        {
            string[] files = Files();
            Imza imza = new Imza();

            // With PassedForTests false, "yanlis" fails the code check, and all three calls are
            // expected to answer "Hata 9" before any signing is done.
            Assert.Equal("Hata 9", imza.Imzala("LANRITEC", files, "yanlis"));
            Assert.Equal("Hata 9", imza.Dogrula(files[0], "yanlis"));
            string detail = "";
            // One variable is passed to all five ref parameters; this is enough because only the
            // return value is checked.
            Assert.Equal("Hata 9", imza.DogrulaVeImzaDetay(files[0], "yanlis", ref detail, ref detail, ref detail, ref detail, ref detail));
            Assert.Empty(Directory.GetFiles(dir, "*.imz"));
        }
    }
}
