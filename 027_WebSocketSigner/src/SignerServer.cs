/*
 * Runs the local WebSocket signing server as a process-wide singleton tied to the tray icon. The
 * constructor points log4net at a logs folder under the user profile. StartServer first, in prod
 * only, makes sure the embedded certificate is in the machine root store. It then starts the
 * listener on its own thread, checks the application version in prod, and refreshes the
 * certificate store on another thread. The server thread polls _stop once a second, and StopServer
 * sets it to end the loop. Dev serves plain HTTP without a certificate.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Windows.Forms;
using WebSocketSigner.Properties;
using WebSocketSigner.Server;
using WebSockets;

namespace WebSocketSigner
{
    class SignerServer
    {

        private WebSocketLogger _logger;
        private bool _stop;
        private Thread _serverThread;
        /// <summary>
        /// The first getInstance call with an icon creates it. Later calls return the same object
        /// and ignore their argument. The parameterless overload returns null until then.
        /// </summary>
        private static SignerServer _instance;

        public ProcessIcon ProcessIcon { get; }

        private SignerServer(ProcessIcon processIcon)
        {
            string parentOfAPPDATA = Directory.GetParent(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)).FullName;
            if (Environment.OSVersion.Version.Major >= 6)
            { //VISTA ve sonrasi     
                parentOfAPPDATA = Directory.GetParent(parentOfAPPDATA).ToString() + "\\SELTATIAWebSocketSigner";
            }

            string logDir = parentOfAPPDATA + "\\logs";
            if (!Directory.Exists(logDir))
                Directory.CreateDirectory(logDir);
            // Set before Configure so the property already exists when log4net.xml is loaded.
            log4net.GlobalContext.Properties["LogDir"] = logDir;
            log4net.Config.XmlConfigurator.Configure(new FileInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log4net.xml")));

            ProcessIcon = processIcon;
            _logger = new WebSocketLogger();
        }

        public static SignerServer getInstance(ProcessIcon processIcon)
        {
            if (_instance == null)
            {
                _instance = new SignerServer(processIcon);
            }
            return _instance;
        }

        public static SignerServer getInstance()
        {
            return _instance;
        }
        public void StartServer(int port, string profile)
        {
            SignerUtils.ControlAndSaveDefaultCertStore(WebSocketLogger.GetLogger());
            if (profile.Equals("prod")) // dev serves ws:// and needs no certificate
            {
            X509Store store = new X509Store(StoreName.Root, StoreLocation.LocalMachine);//Computer certificates
            store.Open(OpenFlags.ReadOnly);
            X509Certificate2 cert = GetCertificate();
            // The thumbprint lookup uses validOnly false, so an expired or untrusted copy still
            // counts as installed and is not added twice.
            if (store.Certificates.Find(X509FindType.FindByThumbprint, cert.Thumbprint, false).Count == 0)
                AddCertificateToStore(cert, store);
            else
                _logger.Information(GetType(), "Sertifika zaten yüklenmiş durumda");
            }

            _serverThread = new Thread(new ParameterizedThreadStart(StartServerThread));
            // ParameterizedThreadStart takes one object, so port and profile travel as a two-item
            // list. StartServerThread reads them back by index 0 and 1.
            _serverThread.Start(new List<object> { port, profile });

            // Runs on the calling thread after the server thread has started, so its message box
            // blocks StartServer while the server already listens.
            if (profile.Equals("prod"))
                VersionControl();

            Thread updateCertStore = new Thread(new ThreadStart(UpdateCertStore));
            updateCertStore.Start();

        }

        /// <summary>
        /// Reopens the store for writing. Adding to the LocalMachine root store needs administrator
        /// rights; without them Add throws out of StartServer.
        /// </summary>
        private void AddCertificateToStore(X509Certificate2 cert, X509Store store)
        {
            store.Open(OpenFlags.ReadWrite);
            store.Add(cert);
        }
        private void StartServerThread(object args)
        {
            var servantParams = args as List<object>;
            var port = (int)servantParams.ElementAt(0);
            var profile = (string)servantParams.ElementAt(1);
            try
            {
                // The server

                using (WebServer server = new WebServer(new ServiceFactory(_logger), _logger))
                {
                    if (profile.Equals("prod"))
                    {
                        var cert = GetCertificate();
                        server.Listen(port, cert);
                        ProcessIcon.ShowToolTip("BRIREDOR E-İmza Uygulaması (Web Socket) başlatıldı", ToolTipIcon.Info);
                        _stop = false;
                        // Opens the local page through explorer: https in prod, http in dev below.
                        Process.Start("explorer", "https://localhost:" + port);
                        // When StopServer sets _stop from another thread, the loop ends and the
                        // using block disposes the server.
                        while (!_stop)
                            Thread.Sleep(1000);
                    }
                    else
                    {
                        server.Listen(port);
                        ProcessIcon.ShowToolTip("BRIREDOR E-İmza Uygulaması (Web Socket) başlatıldı", ToolTipIcon.Info);
                        Process.Start("explorer", "http://localhost:" + port);
                        while (!_stop)
                            Thread.Sleep(1000);
                    }

                    ProcessIcon.ShowToolTip("BRIREDOR E-İmza Uygulaması durduruldu", ToolTipIcon.Info);
                }
            }
            catch (Exception err)
            {
                // Any startup or runtime failure is logged, shows an error balloon, and ends the
                // whole process with exit code 0.
                _logger.Error(typeof(Program), err);
                ProcessIcon.ShowToolTip("BRIREDOR E-İmza Uyrulaması BAŞLATILAMADI", ToolTipIcon.Error);
                System.Environment.Exit(0);
            }

        }

        private void UpdateCertStore()
        {
            SignerUtils.UpdateCertStore(WebSocketLogger.GetLogger());
        }

        private void VersionControl()
        {
            var version = Assembly.GetEntryAssembly().GetName().Version;
            var newVersion = Util.VersionControl(WebSocketLogger.GetLogger());

            // A null or empty result means no published version was obtained. The user is warned
            // but startup continues.
            if (string.IsNullOrEmpty(newVersion))
            {
                MessageBox.Show(string.Format("E-İmza uygulamasının güncel sürümünü kullandığınızdan emin olunuz. Mevcut: {0}", version.ToString()), "Versiyon kontrol hatası !");
                return;
            }

            // This compares the version strings with culture rules, not their numeric parts. A
            // negative result shows the warning and exits the process.
            if (version.ToString().CompareTo(newVersion) < 0)
            {
                MessageBox.Show(string.Format("E-İmza uygulamasının daha yeni bir versiyonu mevcut. Lütfen yeni versiyonu kurunuz. \n\rMevcut: {0} \n\rGüncel: {1}", version.ToString(), newVersion), "Güncelleme gerekli !", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Environment.Exit(0);
            }
        }

        /// <summary>
        /// Copies the embedded PKCS#12 resource into memory in 16 KB chunks and opens it with its
        /// password. It is called for the store check and again on the server thread, giving two
        /// separate objects. If the resource name is absent, the stream is null and Read throws.
        /// </summary>
        private X509Certificate2 GetCertificate()
        {
            Assembly myAssembly = Assembly.GetExecutingAssembly();
            string resource = "WebSocketSigner.Resources.wsscert.p12";
            byte[] buffer = new byte[16 * 1024];
            using (Stream stream = myAssembly.GetManifestResourceStream(resource))
            using (var ms = new MemoryStream())
            {
                int read;
                while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    ms.Write(buffer, 0, read);
                }                
                String pass = "<certificate-password>";
                X509Certificate2 cert = new X509Certificate2(ms.ToArray(), pass);
                _logger.Information(typeof(Program), "Successfully loaded certificate");
                return cert;
            }
        }

        public void StopServer()
        {
            _stop = true;
        }
    }
}
