using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Org.BouncyCastle.Asn1.X509;
using Security.Tests.SmartCard;
using tr.gov.galrebex.renvevik.esya.api.common.util;
using tr.gov.galrebex.renvevik.esya.api.smartcard.gui;
using Xunit;
using ZenleNo;
using Timer = System.Windows.Forms.Timer;

namespace Security.Tests.ZenleNo
{
    // 004 from its start (the window Program.Main runs) in a domain of its own with the program's settings, behind the
    // licence (Constants' test entry, LicenseUtil.setLicensedForTests): ROOT is a temporary folder laid out as the
    // program's (working folder ROOT/bin/Debug, the shipped config/, the card's self-signed certificate in eCerts/),
    // with a SoftHSM2 card, the KEP server stand-in and the stand-in time-stamp server on 127.0.0.1.
    [Collection(SoftHsmToken.Collection)]
    public class ZenleNoTests : IDisposable
    {
        const string Tc = "12345678901", Code = "123456";
        readonly SoftHsmToken token = new SoftHsmToken("KEP Kart", "1234");
        /// <summary>
        /// Field initializers run before the constructor body, so workDir and dataHome hold the
        /// values from before the constructor changes them, and Dispose restores those.
        /// </summary>
        readonly string root = ProgramRunner.NewTempDir();
        readonly string workDir = Environment.CurrentDirectory;
        readonly string dataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
        /// <summary>
        /// Created as a field because the kep constructor below needs tsa.Url.
        /// </summary>
        readonly TimestampServer.TimestampServer tsa = new TimestampServer.TimestampServer(ProgramRunner.FreePort());
        readonly KepServer.KepServer kep;
        readonly string config;

        public ZenleNoTests()
        {
            // The same encoded certificate goes on the token and into ROOT/eCerts/kart.cer, so the
            // card and the folder hold an identical certificate.
            byte[] cert = token.AddKeyAndCertificate(SoftHsmToken.NewRsaKeyPair(), "CN=Ayse Yilmaz,SERIALNUMBER=" + Tc,
                KeyUsage.NonRepudiation | KeyUsage.DigitalSignature).GetEncoded();
            Directory.CreateDirectory(Path.Combine(root, "eCerts"));
            File.WriteAllBytes(Path.Combine(root, "eCerts", "kart.cer"), cert);
            kep = new KepServer.KepServer(ProgramRunner.FreePort(), new Dictionary<string, string> { { Code, Tc } }, tsa.Url);
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            // Five ".." steps up from the test output folder reach the sibling 004_ZenleNo
            // project, so the path depends on where the build puts the output.
            string shipped = Path.Combine(bin, "..", "..", "..", "..", "..", "004_ZenleNo", "config");
            Directory.CreateDirectory(Path.Combine(root, "config"));
            foreach (string file in Directory.GetFiles(shipped))
                File.Copy(file, Path.Combine(root, "config", Path.GetFileName(file)));
            Directory.CreateDirectory(Path.Combine(root, "bin", "Debug"));
            Directory.CreateDirectory(Path.Combine(root, "Proxy"));
            // InProgram passes this file as the new domain's configuration file, so
            // SmartCardConfig and KepServerAddress read there come from here.
            config = Path.Combine(root, "ZenleNo.exe.config");
            File.WriteAllText(config, "<configuration><appSettings>"
                + "<add key=\"SmartCardConfig\" value=\"" + Path.Combine(bin, "smartcard-config.xml") + "\" />"
                + "<add key=\"KepServerAddress\" value=\"" + kep.Url + "\" /></appSettings></configuration>");
            // CreateSubKey under HKEY_LOCAL_MACHINE needs write rights to that hive.
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full"))
                key.SetValue("Release", 528040);
            // The user data folder points into root, so anything the program keeps there is
            // deleted with the tree.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(root, "user"));
            // Relative paths resolve from here: ../../lisans/lisans.xml becomes
            // ROOT/lisans/lisans.xml, the path StopsAtTheLicence expects in its message.
            Environment.CurrentDirectory = Path.Combine(root, "bin", "Debug");
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = workDir;
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", dataHome);
            kep.Dispose();
            tsa.Dispose();
            token.Dispose();
            Directory.Delete(root, true);
        }

        List<string> InProgram(bool aBehindLicence, params string[] aSteps)
        {
            // ApplicationBase is the test folder, so the program's assemblies load from there,
            // while its settings come from config.
            AppDomain domain = AppDomain.CreateDomain("ZenleNo", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = config });
            try
            {
                // The runner lives in the new domain and this is a proxy to it; the returned
                // List<string> is serializable, so a copy comes back.
                ZenleNoRunner runner = (ZenleNoRunner)domain.CreateInstanceAndUnwrap(typeof(ZenleNoRunner).Assembly.FullName, typeof(ZenleNoRunner).FullName);
                return runner.Run(aBehindLicence, aSteps);
            }
            finally
            {
                // The domain is unloaded even when Run throws, so the static licence flags set
                // inside it do not carry into the next test.
                AppDomain.Unload(domain);
            }
        }

        [Fact]
        public void StopsAtTheLicence()
        {
            // No steps are given because the licence check stops the program first; no terminal
            // line means the reader list was never filled.
            List<string> seen = InProgram(false);

            Assert.Contains("message: Could not find a part of the path \"" + Path.Combine(root, "lisans", "lisans.xml") + "\".", seen);
            Assert.DoesNotContain(seen, s => s.StartsWith("terminal: "));
        }

        [Fact]
        public void ListsTheReaderAndTheCardsCertificate()
        {
            List<string> seen = InProgram(true);

            // Single checks that the reader is listed exactly once.
            Assert.Single(seen, s => s.StartsWith("terminal: KEP Kart ("));
            Assert.Contains("certificate: Ayse Yilmaz", seen);
        }

        [Fact]
        public void WrongPinIsRefusedWithTheCardsMessage()
        {
            // 1111 differs from the PIN "1234" the token was created with.
            List<string> seen = InProgram(true, "pin:1111", "code:" + Code, "sign");

            Assert.Contains("message: CKR_PIN_INCORRECT", seen);
            Assert.Empty(kep.Accepted);
        }

        [Fact]
        public void RightPinAndCodeGiveASignatureTheServerAccepts()
        {
            List<string> seen = InProgram(true, "pin:1234", "code:" + Code, "sign");

            // Passes only if no message box opened during the whole run.
            Assert.DoesNotContain(seen, s => s.StartsWith("message: "));
            Assert.Contains("status: İmza kabul edildi.", seen);
            Assert.True(kep.Accepted.ContainsKey(Code));
        }

        [Fact]
        public void ProxySettingsAreSavedReadBackAndUsedForTheRequests()
        {
            using (TestProxy proxy = new TestProxy("kullanici", "parola"))
            {
                // Saves the proxy, reopens the Proxy screen to read it back, then signs through
                // the proxy.
                List<string> seen = InProgram(true, "proxy:127.0.0.1:" + proxy.Port + ":kullanici:parola", "proxy", "pin:1234", "code:" + Code, "sign");

                // Only the address, port, checkboxes and user name are read back; the password is
                // not recorded.
                Assert.Contains("proxy: True 127.0.0.1 " + proxy.Port + " True kullanici", seen);
                Assert.Contains("status: İmza kabul edildi.", seen);
                // The three requests of one signing, in the order the proxy forwarded them.
                Assert.Equal(new[] { "POST " + kep.Url + "kep/" + Code, "GET " + kep.Url + "kep/timestamp", "POST " + kep.Url + "kep/" + Code + "/signature" }, proxy.Forwarded);
            }
        }

        [Fact]
        public void CancelledCertificateChoiceSignsNothingAndTheNextChoiceSigns()
        {
            token.AddKeyAndCertificate(SoftHsmToken.NewRsaKeyPair(), "CN=Ayse Yilmaz Muhur,SERIALNUMBER=" + Tc, KeyUsage.NonRepudiation | KeyUsage.DigitalSignature);
            // The proxy screen saved without a proxy starts the window over, and the choice is asked again.
            List<string> seen = InProgram(true, "choice:İptal", "pin:1234", "code:" + Code, "sign", "proxy::::", "choice:Tamam", "pin:1234", "code:" + Code, "sign");

            Assert.Contains("message: Sertifika seçilmedi", seen);
            Assert.Contains("status: İmza kabul edildi.", seen);
            Assert.True(kep.Accepted.ContainsKey(Code));
        }
    }

    /// <summary>Runs in the program's own domain: the window as Program.Main shows it, and the user's steps on it.</summary>
    public sealed class ZenleNoRunner : MarshalByRefObject
    {
        /// <summary>
        /// Steps: "pin:1234" (keypad), "code:123456", "sign", "proxy:server:port:user:password" (Proxy screen, saved; "proxy::::"
        /// saves no proxy), "proxy" (Proxy screen read back, cancelled), "choice:Tamam"/"choice:İptal" (the certificate choice's
        /// button). Returns the message boxes' texts (each closed) and, at the end, the readers, certificate and status shown.
        /// </summary>
        public List<string> Run(bool aBehindLicence, string[] aSteps)
        {
            // Both flags are set before the window is built, so checks made while building and
            // showing it see them.
            LicenceForTests.Passed = aBehindLicence;
            LicenseUtil.setLicensedForTests(aBehindLicence);
            List<string> seen = new List<string>();
            Queue<string> steps = new Queue<string>(aSteps);
            mivador window = new mivador();
            string[] proxyValues = null;
            // True while a posted step runs; a click that opens a modal dialog keeps it true, so
            // no further window step starts, while the branches above still handle the dialogs.
            bool busy = false;
            // A Forms timer ticks on the UI thread, including inside nested modal loops, so
            // dialogs opened by a click are still polled.
            using (Timer timer = new Timer { Interval = 200 })
            {
                timer.Tick += (s, e) =>
                {
                    // The box is found by type name and its text is read from the private field
                    // msgbox_text. The order of the branches gives message boxes priority, then
                    // the choice, then the proxy screen, then the window.
                    Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                    Proxy proxy = Application.OpenForms.OfType<Proxy>().FirstOrDefault();
                    SlotList choice = Application.OpenForms.OfType<SlotList>().FirstOrDefault();
                    if (box != null)
                    {
                        seen.Add("message: " + box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                        box.Close();
                    }
                    else if (choice != null && choice.Visible)
                    {
                        // The choice form takes the next queued step and uses the text after the
                        // colon as the caption of the button to click, so a "choice:" step must be
                        // at the head of the queue when the form shows.
                        string button = steps.Dequeue().Split(':')[1];
                        choice.Controls.OfType<Button>().Single(b => b.Text == button).PerformClick();
                    }
                    else if (proxy != null && proxy.Visible)
                        OnProxyScreen(proxy, ref proxyValues, seen);
                    else if (window.Visible && !busy && steps.Count == 0)
                    {
                        // Final snapshot: reached only when no dialog is open, no step is in
                        // flight and the queue is empty. Closing the window ends Application.Run.
                        foreach (object terminal in Find<ComboBox>(window, "cmbTerminals").Items)
                            seen.Add("terminal: " + ((global::ZenleNo.Model.Terminals)terminal).Name);
                        seen.Add("certificate: " + Find<Label>(window, "lblCertificate").Text);
                        seen.Add("status: " + Find<Label>(window, "lblStatus").Text);
                        window.Close();
                    }
                    else if (window.Visible && !busy)
                    {
                        string[] step = steps.Dequeue().Split(':');
                        busy = true;
                        // Posting the step lets this tick return before a click that may block in
                        // a modal dialog.
                        window.BeginInvoke(new Action(() =>
                        {
                            if (step[0] == "pin")
                                foreach (char digit in step[1])
                                    Find<Button>(window, "btnKey" + digit).PerformClick();
                            else if (step[0] == "code")
                                Find<TextBox>(window, "txtCode").Text = step[1];
                            else if (step[0] == "sign")
                                Find<Button>(window, "btnSign").PerformClick();
                            else
                            {
                                proxyValues = step.Length > 1 ? step : null;
                                Find<Button>(window, "btnProxy").PerformClick();
                            }
                            // Cleared only after the click returns, that is, after any modal
                            // dialog it opened has closed.
                            busy = false;
                        }));
                    }
                };
                timer.Start();
                Application.Run(window);
            }
            return seen;
        }

        static void OnProxyScreen(Proxy aProxy, ref string[] aValues, List<string> aSeen)
        {
            if (aValues == null)
            {
                aSeen.Add("proxy: " + Find<CheckBox>(aProxy, "chkUseProxy").Checked + " " + Find<TextBox>(aProxy, "txtProxyAddress").Text + " "
                    + Find<TextBox>(aProxy, "txtProxyPort").Text + " " + Find<CheckBox>(aProxy, "chkUseProxyUser").Checked + " " + Find<TextBox>(aProxy, "txtProxyUserName").Text);
                Find<Button>(aProxy, "btnCancel").PerformClick();
                return;
            }
            // Example: "proxy::::" gives aValues[1] == "", so use-proxy is unchecked and the empty
            // fields are saved.
            Find<CheckBox>(aProxy, "chkUseProxy").Checked = aValues[1] != "";
            Find<TextBox>(aProxy, "txtProxyAddress").Text = aValues[1];
            Find<TextBox>(aProxy, "txtProxyPort").Text = aValues[2];
            Find<CheckBox>(aProxy, "chkUseProxyUser").Checked = true;
            Find<TextBox>(aProxy, "txtProxyUserName").Text = aValues[3];
            Find<TextBox>(aProxy, "txtProxyPassword").Text = aValues[4];
            // Cleared so the next time the screen shows, it is read back instead of filled again.
            aValues = null;
            aProxy.BeginInvoke(new Action(Find<Button>(aProxy, "btnSave").PerformClick)); // after this tick: a restart may ask for the certificate
        }

        static T Find<T>(Control aParent, string aName) where T : Control
        {
            // Searches the whole control tree; Single throws unless exactly one control has the
            // name.
            return (T)aParent.Controls.Find(aName, true).Single();
        }
    }

    /// <summary>An HTTP proxy on 127.0.0.1 that asks for Basic credentials (407) and forwards the requests that bring them.</summary>
    sealed class TestProxy : IDisposable
    {
        /// <summary>
        /// Port 0 lets the system choose a free port, which Port reads back after Start.
        /// </summary>
        readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        readonly string credentials;
        public readonly List<string> Forwarded = new List<string>();
        public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

        public TestProxy(string aUser, string aPassword)
        {
            // Built once; the Proxy-Authorization header must match this string exactly.
            credentials = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(aUser + ":" + aPassword));
            listener.Start();
            // A background thread does not keep the process alive. It serves one connection at a
            // time and calls Forward until the client closes. Any exception, including the one
            // Stop causes in AcceptTcpClient, ends the loop quietly.
            new Thread(() =>
            {
                try
                {
                    while (true)
                        using (TcpClient client = listener.AcceptTcpClient())
                        using (NetworkStream stream = client.GetStream())
                            while (Forward(stream)) { }
                }
                catch (Exception) { }
            }) { IsBackground = true }.Start();
        }

        bool Forward(NetworkStream aStream)
        {
            List<string> head = new List<string>();
            // Reads header lines up to the blank line; an empty head means the client closed the
            // connection.
            for (string line = ReadLine(aStream); !string.IsNullOrEmpty(line); line = ReadLine(aStream))
                head.Add(line);
            if (head.Count == 0)
                return false;
            // Splits on the first colon only, so values such as "host:port" keep theirs; names are
            // lowercased for lookup.
            Dictionary<string, string> headers = head.Skip(1).Select(h => h.Split(new[] { ':' }, 2)).ToDictionary(h => h[0].Trim().ToLowerInvariant(), h => h[1].Trim());
            string value;
            byte[] body = new byte[headers.TryGetValue("content-length", out value) ? int.Parse(value) : 0];
            // The client waits for 100 Continue before sending the body it announced with Expect.
            if (headers.ContainsKey("expect"))
                Write(aStream, "HTTP/1.1 100 Continue\r\n\r\n", new byte[0]);
            // The body is read before any answer, so the next Forward starts at the next request
            // even after a 407.
            for (int read = 0; read < body.Length; )
                read += aStream.Read(body, read, body.Length - read);
            string[] request = head[0].Split(' ');
            if (!headers.TryGetValue("proxy-authorization", out value) || value != credentials)
            {
                Write(aStream, "HTTP/1.1 407 Proxy Authentication Required\r\nProxy-Authenticate: Basic realm=\"proxy\"\r\nContent-Length: 0\r\n\r\n", new byte[0]);
                // Returning true keeps the connection open for the retry that carries the
                // credentials.
                return true;
            }
            // Locked because this runs on the proxy thread while the test reads the list.
            lock (Forwarded)
                Forwarded.Add(request[0] + " " + request[1]);
            // request[1] is the absolute URI a proxy receives. Proxy = null sends the forwarded
            // request directly.
            HttpWebRequest forward = (HttpWebRequest)WebRequest.Create(request[1]);
            forward.Method = request[0];
            forward.Proxy = null;
            // Besides the method and the body, this header is the only part of the request passed
            // on.
            forward.Headers[Constants.TokenHeaderName] = headers[Constants.TokenHeaderName.ToLowerInvariant()];
            if (body.Length > 0)
                using (Stream output = forward.GetRequestStream())
                    output.Write(body, 0, body.Length);
            HttpWebResponse response;
            try { response = (HttpWebResponse)forward.GetResponse(); }
            catch (WebException e) { response = (HttpWebResponse)e.Response; }
            using (response)
            using (MemoryStream answer = new MemoryStream())
            {
                response.GetResponseStream().CopyTo(answer);
                // Only the status code and the body go back; the reason phrase is a fixed
                // placeholder.
                Write(aStream, "HTTP/1.1 " + (int)response.StatusCode + " X\r\nContent-Length: " + answer.Length + "\r\n\r\n", answer.ToArray());
            }
            return true;
        }

        static string ReadLine(Stream aStream)
        {
            StringBuilder line = new StringBuilder();
            // Reads one byte at a time so that none of the body is consumed with the head.
            for (int b = aStream.ReadByte(); b >= 0 && b != '\n'; b = aStream.ReadByte())
                line.Append((char)b);
            return line.ToString().TrimEnd('\r');
        }

        static void Write(Stream aStream, string aHead, byte[] aBody)
        {
            byte[] head = Encoding.ASCII.GetBytes(aHead);
            aStream.Write(head, 0, head.Length);
            aStream.Write(aBody, 0, aBody.Length);
        }

        public void Dispose()
        {
            // Stopping the listener makes the blocked AcceptTcpClient throw, which ends the proxy
            // thread.
            listener.Stop();
        }
    }
}
