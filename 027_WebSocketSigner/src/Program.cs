using log4net;
using System;
using System.Windows.Forms;

namespace WebSocketSigner
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            // Allows TLS 1.0 through 1.3 for every outgoing HttpWebRequest made by this process.
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls
                | System.Net.SecurityProtocolType.Tls11
                | System.Net.SecurityProtocolType.Tls12
                | System.Net.SecurityProtocolType.Tls13;

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            var profile = "prod";
            if(args.Length > 0)
                profile = args[0];

            // Only "prod" and "dev" are accepted. Any other first argument throws before the tray
            // icon exists.
            if (!profile.Equals("prod") && !profile.Equals("dev"))
                throw (new Exception("Profil Hatası !"));

            // The icon's window and the server share port 8543, so change both together.
            using (var processIcon = new ProcessIcon(8543))
            {
                // The tray icon and window are made on this thread before the server thread shows a balloon on them.
                processIcon.Display();
                SignerServer.getInstance(processIcon).StartServer(8543, profile);
                // Uygulama açıkken, programın sonlanmaması için application.run ile ayakta tutuyoruz.
                Application.Run();
            }
        }

    }
}
