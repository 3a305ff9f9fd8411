/*
 * Runs the signer program inside the test process as one shared class fixture and drives it over a
 * WebSocket, the way the portal page would. SignerProgram fills a temp folder with portal files,
 * starts PortalServlets, and redirects both the log folder and explorer. It then starts the tray
 * icon and the server on a UI thread and waits until the port accepts connections. Each test opens
 * its own socket, sends JSON frames and reads text answers. Where the program opens a card dialog,
 * AnswerTerminalLogin fills it in while the test waits for the next frame.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json;
using Security.Tests.ESigner;
using Security.Tests.SmartCard;
using WebSocketSigner;
using Xunit;

namespace Security.Tests.WebSocketSigner
{
    /// <summary>
    /// The program as started by Main in dev (tray icon, StartupForm, SignerServer on a free loopback port) on a
    /// UI thread of its own, the ESigner SoftHSM2 card, the portal servlet stand-in with an invoice and a PDF, and
    /// a recording "explorer" on PATH. Dialogs that ask the user (TerminalLoginForm) are filled in like a user would.
    /// </summary>
    public sealed class SignerProgram : IDisposable
    {
        /// <summary>
        /// Holds the SoftHSM2 token whose certificates and PIN the card dialogs and the card-login
        /// calls use. Dispose disposes it after the program has exited.
        /// </summary>
        public readonly ESignerCard Card = new ESignerCard();
        /// <summary>
        /// Everything the fixture writes lives under this folder, and Dispose deletes it
        /// recursively: the portal files, the config home, the explorer script and its log.
        /// </summary>
        public readonly string Folder = ProgramRunner.NewTempDir();
        public readonly PortalServlets.PortalServlets Portal;
        public readonly int Port = ProgramRunner.FreePort();
        /// <summary>
        /// Set on the UI thread inside the thread body. It is only safe to read after the started
        /// event has fired.
        /// </summary>
        public ProcessIcon Icon;
        private readonly Thread mUi;

        public SignerProgram()
        {
            // The portal servlets serve files from this folder. Tests read signed copies back from
            // its "received" subfolder.
            string portal = Path.Combine(Folder, "portal");
            Directory.CreateDirectory(portal);
            // A minimal UBL invoice whose ExtensionContent element is empty. The invoice test
            // later expects the copy sent back to contain SignatureValue.
            File.WriteAllText(Path.Combine(portal, "fatura.xml"), "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Invoice xmlns=\"urn:oasis:names:specification:ubl:schema:xsd:Invoice-2\""
                + " xmlns:ext=\"urn:oasis:names:specification:ubl:schema:xsd:CommonExtensionComponents-2\" xmlns:cac=\"urn:oasis:names:specification:ubl:schema:xsd:CommonAggregateComponents-2\""
                + " xmlns:cbc=\"urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2\"><ext:UBLExtensions><ext:UBLExtension><ext:ExtensionContent/></ext:UBLExtension></ext:UBLExtensions>"
                + "<cbc:ID>FTR2026000000001</cbc:ID><cac:Signature><cac:DigitalSignatureAttachment><cac:ExternalReference><cbc:URI>#Signature_FTR1</cbc:URI>"
                + "</cac:ExternalReference></cac:DigitalSignatureAttachment></cac:Signature></Invoice>");
            File.WriteAllBytes(Path.Combine(portal, "belge.pdf"), TestPdf.WithText("Paraflanacak belge"));
            // The portal listens on a second free port, separate from the signer's.
            Portal = new PortalServlets.PortalServlets(ProgramRunner.FreePort(), portal);

            // The log folder is two levels above ApplicationData (XDG_CONFIG_HOME under Mono); explorer records what it is asked to open.
            Directory.CreateDirectory(Path.Combine(Folder, "home", ".config"));
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Folder, "home", ".config"));
            // The script appends its first argument as one line of explorer.log, so every open
            // request can be read back by Explored.
            File.WriteAllText(Path.Combine(Folder, "explorer"), "#!/bin/sh\nprintf '%s\\n' \"$1\" >> '" + Path.Combine(Folder, "explorer.log") + "'\n");
            // The script must be executable to be found and run from PATH. WaitForExit makes sure
            // it is executable before the program starts.
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("chmod", "+x explorer") { WorkingDirectory = Folder, UseShellExecute = false }).WaitForExit();
            // Prepended rather than appended, so this recording script wins over any other
            // explorer on PATH.
            Environment.SetEnvironmentVariable("PATH", Folder + ":" + Environment.GetEnvironmentVariable("PATH"));

            ManualResetEvent started = new ManualResetEvent(false);
            // Everything that touches WinForms runs on this thread, because the forms and the tray
            // icon belong to the thread that created them.
            mUi = new Thread(() =>
            {
                // As Main does it.
                using (Icon = new ProcessIcon(Port))
                {
                    Icon.Display();
                    // The server gets the icon before the event is set, so the constructor does
                    // not return before the singleton exists.
                    SignerServer.getInstance(Icon).StartServer(Port, "dev");
                    started.Set();
                    // Blocks this thread in the message loop until exit. For that reason the
                    // event, not the end of the thread, signals startup.
                    Application.Run();
                }
            });
            // WinForms controls and dialogs need a single-threaded apartment.
            mUi.SetApartmentState(ApartmentState.STA);
            // A background thread cannot keep the test process alive if Join in Dispose times out.
            mUi.IsBackground = true;
            mUi.Start();
            Assert.True(started.WaitOne(60000), "the program did not start");
            // The event only says StartServer was called. This probe waits until a TCP connect to
            // the port actually succeeds.
            WaitFor(() => { try { new TcpClient("127.0.0.1", Port).Close(); return true; } catch (SocketException) { return false; } });
        }

        /// <summary>
        /// Polls aProbe every 100 ms until it yields a value that is neither null nor false. The
        /// value comes back as is, so form lookups return the form itself. For example, a bool
        /// probe returning false keeps polling, and true ends the wait. After aSeconds (60 by
        /// default), the next failed probe throws TimeoutException.
        /// </summary>
        public static T WaitFor<T>(Func<T> aProbe, int aSeconds = 60)
        {
            DateTime end = DateTime.Now.AddSeconds(aSeconds);
            while (true)
            {
                try
                {
                    T value = aProbe();
                    // Boxing makes false compare equal here, so a bool probe counts as ready only
                    // when it returns true.
                    if (value != null && !Equals(value, false))
                        return value;
                }
                catch (InvalidOperationException)
                {
                    // the open-forms list changed while it was read
                }
                if (DateTime.Now > end)
                    throw new TimeoutException("waited " + aSeconds + " s");
                Thread.Sleep(100);
            }
        }

        /// <summary>Answers the card dialog that a signing without a chosen certificate opens: the card, the certificate (by its name), the PIN, OK.</summary>
        public void AnswerTerminalLogin(string aCommonName)
        {
            // Waits for a dialog that is already visible, since the dialog may be created before
            // it is shown.
            Form form = WaitFor(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f is TerminalLoginForm && f.Visible));
            // The controls belong to the UI thread, so they are filled in there through Invoke.
            form.Invoke(new Action(() =>
            {
                ComboBox terminals = (ComboBox)form.Controls["cmbTerminal"];
                // Picks the first terminal whose entry starts with the token label followed by "
                // (". If none matches, FindIndex gives -1 and no terminal is selected.
                terminals.SelectedIndex = terminals.Items.Cast<string>().ToList().FindIndex(n => n.StartsWith(Card.Token.Label + " ("));
                ComboBox certificates = (ComboBox)form.Controls["cmbCertificate"];
                // Selects the certificate by its common name. With no match, IndexOf gives -1 and
                // no certificate is selected.
                certificates.SelectedIndex = certificates.Items.IndexOf(aCommonName);
                form.Controls["txtPin"].Text = ESignerCard.Pin;
                ((Button)form.Controls["btnOk"]).PerformClick();
            }));
            // The dialog counts as answered once it is closed or hidden, so the next call does not
            // find it again.
            WaitFor(() => form.IsDisposed || !form.Visible);
        }

        public string[] Explored()
        {
            string log = Path.Combine(Folder, "explorer.log");
            // If explorer was never started, the log does not exist yet and the result is an empty
            // array.
            return File.Exists(log) ? File.ReadAllLines(log) : new string[0];
        }

        public void Dispose()
        {
            // The tray menu's exit stops the server and ends the message loop; the server thread is let finish first
            // (it still shows a balloon tip, and exits the process if that fails).
            SignerServer.getInstance().StopServer();
            // Waits until connects fail, meaning the listener is down, before the tray exit runs.
            WaitFor(() => { try { new TcpClient("127.0.0.1", Port).Close(); return false; } catch (SocketException) { return true; } });
            Thread.Sleep(2500);
            // A freshly created context menu runs the same exit handler as the tray's own menu.
            // The click is marshalled onto the UI thread through the startup form.
            Icon.StartupForm.Invoke(new Action(() => new ContextMenus(Icon).Create().Items["mnuExit"].PerformClick()));
            // Waits at most ten seconds for the message loop to end. The thread is a background
            // thread, so the process is not held if this times out.
            mUi.Join(10000);
            // The portal and the card are torn down only after the program has exited, so nothing
            // in flight still uses them.
            Portal.Dispose();
            Card.Dispose();
            // Each card dialog rescans (InitTerminals), which drops the card manager with its session still open: the
            // module stays loaded with this token, so it is finalised for the next test's token, as the program's exit would.
            SoftHsmToken.ReleaseModules();
            Directory.Delete(Folder, true);
        }
    }

    /// <summary>
    /// Sharing the SoftHsmToken collection keeps these tests from running in parallel with the
    /// other tests that load the same module.
    /// </summary>
    [Collection(SoftHsmToken.Collection)]
    public class WebSocketSignerTests : IClassFixture<SignerProgram>, IDisposable
    {
        /// <summary>
        /// The one program instance is shared by every test in this class. State from earlier tests
        /// stays in it, such as files in the portal's received folder.
        /// </summary>
        private readonly SignerProgram mProgram;
        /// <summary>
        /// xUnit builds a new class instance per test, so each test gets its own connection and
        /// closes it in Dispose.
        /// </summary>
        private readonly ClientWebSocket mSocket = new ClientWebSocket();

        public WebSocketSignerTests(SignerProgram aProgram)
        {
            mProgram = aProgram;
            // Fails the test if the handshake does not finish within thirty seconds.
            Assert.True(mSocket.ConnectAsync(new Uri("ws://127.0.0.1:" + aProgram.Port + "/"), CancellationToken.None).Wait(30000), "no connection");
        }

        public void Dispose()
        {
            mSocket.CloseAsync(WebSocketCloseStatus.NormalClosure, "bitti", CancellationToken.None).Wait(5000);
            mSocket.Dispose();
        }

        private void Send(object aFrame)
        {
            // Anonymous objects serialise to JSON objects whose property names become the frame's
            // keys, such as method.
            byte[] bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(aFrame));
            mSocket.SendAsync(new ArraySegment<byte>(bytes), WebSocketMessageType.Text, true, CancellationToken.None).Wait();
        }

        /// <summary>
        /// Reads frames until EndOfMessage and joins them before decoding, so a UTF-8 character
        /// split across reads still decodes correctly. For example, a 20000-byte answer arrives as
        /// reads of 8192, 8192 and 3616 bytes.
        /// </summary>
        private string Receive()
        {
            MemoryStream message = new MemoryStream();
            byte[] buffer = new byte[8192];
            WebSocketReceiveResult result;
            do
            {
                var receive = mSocket.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
                // Each read may wait up to ninety seconds, which leaves room for card dialogs and
                // signing.
                Assert.True(receive.Wait(TimeSpan.FromSeconds(90)), "no answer");
                result = receive.Result;
                message.Write(buffer, 0, result.Count);
            } while (!result.EndOfMessage);
            return Encoding.UTF8.GetString(message.ToArray());
        }

        /// <summary>
        /// Only for calls that answer with exactly one frame and no dialog in between. Flows that
        /// need a dialog answered use Send and Receive separately.
        /// </summary>
        private string Call(object aFrame)
        {
            Send(aFrame);
            return Receive();
        }

        /// <summary>
        /// Common names of the two certificates on the test card. They are used to pick the
        /// certificate in dialogs and in AliasOf.
        /// </summary>
        private const string Qualified = "Nitelikli Imzaci", Seal = "Mali Muhur";
        private string Base => mProgram.Portal.Url;

        /// <summary>Logs in to the card as the page does (jsKartaGiris) and returns the alias of the certificate with the given common name.</summary>
        private string AliasOf(string aCommonName)
        {
            string certificates = Call(new { method = "jsKartaGiris", anahtarTip = "akis", sif = ESignerCard.Pin, dll = SoftHsmToken.ModulePath });
            Assert.StartsWith("applet_showCertificates(", certificates);
            // The common name is put into the pattern unescaped. The capture is the alias that
            // comes just before that certificate's cn entry.
            return Regex.Match(certificates, "alias:'([^']+)',cert:\\{id:'[^']*',cn:'" + aCommonName + "'").Groups[1].Value;
        }

        [Fact]
        public void HttpRequestGetsTheWelcomePageAndTheWindowsActionsWork()
        {
            using (WebClient client = new WebClient())
                Assert.Contains("imzalama aracına hoşgeldiniz", client.DownloadString("http://127.0.0.1:" + mProgram.Port + "/"), StringComparison.Ordinal);
            // The program asks explorer to open its own local page when it starts, and the script
            // records that request.
            SignerProgram.WaitFor(() => mProgram.Explored().Contains("http://localhost:" + mProgram.Port), 10); // opened at start

            StartupForm form = mProgram.Icon.StartupForm;
            form.Invoke(new Action(() =>
            {
                ((Button)form.Controls["btnOpenLogFolder"]).PerformClick();
                ((Button)form.Controls["btnSendToTray"]).PerformClick();
            }));
            // Send-to-tray hides the startup form. The context menu's show item must make it
            // visible again.
            Assert.False(form.Visible);
            form.Invoke(new Action(() => new ContextMenus(mProgram.Icon).Create().Items["mnuShow"].PerformClick()));
            Assert.True(form.Visible);
            // The double-click handler is private, so it is called through reflection, with the
            // form as sender.
            form.Invoke(new Action(() => typeof(StartupForm).GetMethod("panel1_DoubleClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(form, new object[] { form, EventArgs.Empty })));
            // explorer runs on its own: its record is waited for; the folder it opens holds the log
            string logs = mProgram.Folder + "\\SELTATIAWebSocketSigner\\logs";
            SignerProgram.WaitFor(() => mProgram.Explored().Contains(logs), 10);
            Assert.Contains("Server started listening on port " + mProgram.Port, File.ReadAllText(logs + "\\WebSocketSigner.log"));
            SignerProgram.WaitFor(() => mProgram.Explored().Contains("https://localhost:" + mProgram.Port), 10);
        }

        [Fact]
        public void LoginMethodsGetASessionCodeSignItAndLogIn()
        {
            Assert.Equal("signWsctLoaded();", Call(new { method = "signWsct" }));
            // The answer carries three quoted values in order: text, code and time. These are
            // signed and sent back in the calls below.
            Match session = Regex.Match(Call(new { method = "jsOturumKoduAl", serverBase = Base, pathEx = "giris" }), "^applet_oturumkoduAlindi\\(\"(.*)\",\"(.*)\",\"(.*)\"\\);$");
            Assert.True(session.Success);
            string text = session.Groups[1].Value, code = session.Groups[2].Value, time = session.Groups[3].Value;
            string alias = AliasOf(Qualified);

            Assert.Equal("applet_kartKontrolEdildi(\"True\");", Call(new { method = "jsKartGecerliMi", etiket = alias }));
            // Appending "!" makes the text differ from the one the session issued, so the program
            // answers with an error dialog instead of signing.
            Assert.StartsWith("hataDialog('İmzalamak istediğiniz sisteme giriş metni ile beklenen", Call(new { method = "jsGirisMetniImzala", metin = text + "!", saat = time, oturumKod = code, etiket = alias }));
            Assert.Equal("applet_imzaAtildi()", Call(new { method = "jsGirisMetniImzala", metin = text, saat = time, oturumKod = code, etiket = alias }));
            // The signed login is checked by the portal, which answers with the token the page
            // receives.
            string token = Call(new { method = "jsImzaliGiris", metin = text, saat = time, oturumKod = code, etiket = alias, serverBase = Base, pathEx = "giris" });
            Assert.StartsWith("applet_girisOnaylandi('token%3d", token);

            Match assos = Regex.Match(Call(new { method = "jsGirisMetniAssosImzala", metin = "Assos giris", etiket = alias }), "^applet_imzaAtildi\\('(.*)'\\)$");
            string signer;
            // The signature comes back base64-encoded. Verify must return exactly the signed text.
            Assert.Equal("Assos giris", PortalServlets.PortalServlets.Verify(Convert.FromBase64String(assos.Groups[1].Value), out signer));
        }

        [Fact]
        public void InvoiceXmlAndPdfAreFetchedSignedAfterTheCardDialogAndSentBack()
        {
            // Send alone, because this flow first sends one frame, then waits on the card dialog,
            // then sends a second frame.
            Send(new { method = "setParameterFinished", serverBase = Base, kullaniciId = "kullanici1", docType = 1, xmlCount = 1, xmlData0 = "x&FTR1&fatura.xml" });
            Assert.Equal("xmlAlindi();", Receive());
            mProgram.AnswerTerminalLogin(Seal);
            Assert.Equal("islemBasarili();", Receive());
            Assert.Contains("SignatureValue", File.ReadAllText(Path.Combine(mProgram.Portal.Folder, "received", "fatura.xml")));

            Send(new { method = "setParameterFinished", serverBase = Base, kullaniciId = "kullanici1", docType = 3, xmlCount = 1, xmlData0 = "x&PDF1&belge.pdf" });
            Assert.Equal("pdfAlindi();", Receive());
            mProgram.AnswerTerminalLogin(Seal);
            Assert.Equal("islemBasarili();", Receive());

            // Deletes the copy left by the previous step, so the file checked below can only come
            // from this call.
            File.Delete(Path.Combine(mProgram.Portal.Folder, "received", "belge.pdf"));
            Send(new { method = "setParameterFinishedPdf", serverBase = Base, kullaniciId = "kullanici1", docType = 3, xmlCount = 1, xmlData0 = "x&PDF1&belge.pdf" });
            Assert.Equal("pdfAlindi();", Receive());
            mProgram.AnswerTerminalLogin(Qualified);
            Assert.Equal("islemBasarili();", Receive());
            Assert.True(PortalServlets.PortalServlets.IsSignedPdf(File.ReadAllBytes(Path.Combine(mProgram.Portal.Folder, "received", "belge.pdf"))));

            // A file missing from the portal is reported by name, before any card dialog opens.
            Send(new { method = "setParameterFinished", serverBase = Base, kullaniciId = "kullanici1", docType = 1, xmlCount = 1, xmlData0 = "x&FTR2&yok.xml" });
            Assert.Equal("hataGoster('Belge bulunamadı: yok.xml')", Receive());

            // The second of two is missing: the first one fetched is neither signed on its own nor sent back.
            File.Delete(Path.Combine(mProgram.Portal.Folder, "received", "fatura.xml"));
            Send(new { method = "setParameterFinished", serverBase = Base, kullaniciId = "kullanici1", docType = 1, xmlCount = 2, xmlData0 = "x&FTR1&fatura.xml", xmlData1 = "x&FTR2&yok.xml" });
            Assert.Equal("hataGoster('Belge bulunamadı: yok.xml')", Receive());
            // The signing window closes with no card dialog (one that opens is cancelled, as a user would, and fails the test).
            TerminalLoginForm dialog = null;
            // Ends as soon as a card dialog appears, or once no loading form is visible any more.
            // The dialog is captured inside the probe.
            SignerProgram.WaitFor(() => (dialog = Application.OpenForms.OfType<TerminalLoginForm>().FirstOrDefault(f => f.Visible)) != null
                || !Application.OpenForms.OfType<LoadingForm>().Any(f => f.Visible));
            // Closes any dialog that appeared, so the program is not left blocked on it before the
            // assertion fails.
            dialog?.Invoke(new Action(dialog.Close));
            Assert.Null(dialog);
            Assert.False(File.Exists(Path.Combine(mProgram.Portal.Folder, "received", "fatura.xml")));
        }

        [Fact]
        public void ApplicationFormsAreMadeSignedWithTheMatchingCertificateAndSent()
        {
            // B_TIP comes from the page as a JSON number.
            Send(new { method = "basvuruPdfGonder", serverBase = Base, B_TIP = 1, VKN = "1234567890", TCKN = "", PLATFORM = "web", K_MERKEZ = "Ankara", WEB = "", EPOSTA = "a@b.example",
                FAX = "", TEL = "3120000000", ADRES = "Adres", S_TCKN = "12345678901", S_AD = "Ad", S_SOYAD = "Soyad", S_TEL = "5550000000", S_EPOSTA = "s@b.example" });
            // Each application opens the card dialog twice, and each time must be answered with
            // the same certificate.
            mProgram.AnswerTerminalLogin(Seal);
            mProgram.AnswerTerminalLogin(Seal);
            var sent = JsonConvert.DeserializeObject<Dictionary<string, object>>(Receive());
            // Json.NET returns JSON booleans as boxed bool, so they compare equal to true.
            Assert.Equal(true, sent["success"]);
            // The portal stores the signed form under the document number returned in the answer.
            Assert.True(PortalServlets.PortalServlets.IsSignedPdf(File.ReadAllBytes(Path.Combine(mProgram.Portal.Folder, "received", sent["evrakno"] + ".pdf"))));

            Send(new { method = "basvuruBisPdfGonder", serverBase = Base, YAZILIM = "Uretici##Yazilim##1.0", VKN = "", TCKN = "12345678901", PLATFORM = "web", UYG_BAS_TAR = "01/01/2027",
                TIC_SICILNO = "1", TIC_SICIL_MEMUR = "Ankara", K_MERKEZ = "Ankara", KURULUS_TARIH = "01/01/2000", ADRES = "Adres", B_ODA = "ATO", ODA_SICILNO = "2", M_TEL = "1",
                FAX = "", M_EPOSTA = "m@b.example", M_WEB = "", IRT_AD = "Ad", IRT_SOYAD = "Soyad", IRT_TEL = "1", IRT_CEP = "2", IRT_EPOSTA = "i@b.example" });
            mProgram.AnswerTerminalLogin(Qualified);
            mProgram.AnswerTerminalLogin(Qualified);
            sent = JsonConvert.DeserializeObject<Dictionary<string, object>>(Receive());
            Assert.Equal(true, sent["success"]);
            Assert.StartsWith("Başvurunuz alındı: EVRAK-", (string)sent["msg"]);
            // The last request the portal recorded whose first value is EDEFTER_KAYDET.
            List<object> edefter = mProgram.Portal.Received.Last(r => r.Value[0] as string == "EDEFTER_KAYDET").Value;
            // YAZILIM is split on "##": "Uretici##Yazilim##1.0" gives three parts, expected at
            // positions 8 to 10 of the recorded values.
            Assert.Equal(new object[] { "Uretici", "Yazilim", "1.0" }, edefter.Skip(8).Take(3));
        }

        [Fact]
        public void InvoiceObjectionsAreSavedListedAnsweredAndDeleted()
        {
            string alias = AliasOf(Qualified);
            string saved = Call(new { method = "faturaItirazTalepKaydet", etiket = alias, faturaNo = "FTR1", odenecekTutar = 10.5, aliciSatici = "alici", serverBase = Base,
                belgeNo = "B1", belgeTarihi = "20270101", itirazYontemi = "KEP", saticiVknTckn = "1234567890" });
            // The saved objection's identifier, used by every later call in this test.
            string ettn = Regex.Match(saved, "^talepKaydedildi\\('(.*)'\\);$").Groups[1].Value;
            Assert.Contains("{\"ettn\":\"" + ettn + "\",\"faturaNo\":\"FTR1\",\"durum\":\"BEKLIYOR\"}", Call(new { method = "faturaItirazTalepListele", etiket = alias, serverBase = Base, start = "", end = "" }));
            // The number passed to talepGuncellendi is the count of objections updated, here the
            // single one given.
            Assert.Equal("talepGuncellendi(1);", Call(new { method = "faturaItirazTalepReddet", etiket = alias, ettn = new[] { ettn }, serverBase = Base }));
            Assert.Equal("talepGuncellendi(1);", Call(new { method = "faturaItirazTalepKabulEt", etiket = alias, ettn = new[] { ettn }, serverBase = Base }));
            // With a date range set, the accepted objection must still be listed with its new
            // state.
            Assert.Contains("KABUL_EDILDI", Call(new { method = "faturaItirazTalepListele", etiket = alias, serverBase = Base, start = "20270101000000", end = "20271231999999" }));
            Assert.Equal("talepGuncellendi(1);", Call(new { method = "faturaItirazTalepSil", etiket = alias, ettn = new[] { ettn }, serverBase = Base }));
            // After deletion the list is an empty JSON array.
            Assert.Equal("talepListele([]);", Call(new { method = "faturaItirazTalepListele", etiket = alias, serverBase = Base, start = "", end = "" }));
        }

        [Fact]
        public void InvoiceCancellationsAreSavedListedAnsweredAndDeleted()
        {
            string alias = AliasOf(Seal);
            Assert.Equal("applet_veriImzalandi('Fatura iptal edildi: YB1')", Call(new { method = "jsVeriImzala", etiket = alias, faturaNo = "YB1", odenecekTutar = 99.9, serverBase = Base }));
            // The greedy pattern captures everything between the first and the last quote of the
            // answer.
            string first = Regex.Match(Call(new { method = "faturaIptalTalepKaydet", etiket = alias, faturaNo = "FTR2", odenecekTutar = 5, aliciSatici = "satici", saticiVknTckn = "", serverBase = Base }), "'(.*)'").Groups[1].Value;
            string second = Regex.Match(Call(new { method = "faturaIptalTalepKaydet", etiket = alias, faturaNo = "FTR3", odenecekTutar = 6, aliciSatici = "satici", saticiVknTckn = "", serverBase = Base }), "'(.*)'").Groups[1].Value;
            Assert.Equal("talepGuncellendi(1);", Call(new { method = "faturaIptalTalepReddet", etiket = alias, ettn = new[] { first }, serverBase = Base, aliciSatici = "alici" }));
            Assert.Equal("talepGuncellendi(1);", Call(new { method = "faturaIptalFaturaIptalEt", etiket = alias, ettn = new[] { second }, serverBase = Base, aliciSatici = "alici" }));
            string list = Call(new { method = "faturaIptalTalepListele", etiket = alias, serverBase = Base, start = "", end = "" });
            Assert.Contains("\"ettn\":\"" + first + "\",\"faturaNo\":\"FTR2\",\"durum\":\"REDDEDILDI\"", list);
            Assert.Contains("\"ettn\":\"" + second + "\",\"faturaNo\":\"FTR3\",\"durum\":\"IPTAL_EDILDI\"", list);
            // Both requests are deleted in one call, so the count is 2.
            Assert.Equal("talepGuncellendi(2);", Call(new { method = "faturaIptalTalepSil", etiket = alias, ettn = new[] { first, second }, serverBase = Base, aliciSatici = "alici" }));
        }

        [Fact]
        public void TestMethodSignsAfterTheCardDialogAndTheConnectionStaysOpen()
        {
            Send(new { method = "test" });
            mProgram.AnswerTerminalLogin(Qualified);
            // A second call answered on the same socket shows the connection survived the test
            // method.
            Assert.Equal("signWsctLoaded();", Call(new { method = "signWsct" }));
            Assert.True(mProgram.Card.Manager.IsReadyLogin);
        }
    }
}
