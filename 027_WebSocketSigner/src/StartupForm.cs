using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using WebSocketSigner.Properties;

namespace WebSocketSigner
{
    public partial class StartupForm : Form
    {
        private ProcessIcon _processIcon;
        int _port = 8543;

        public StartupForm(ProcessIcon processIcon, int port)
        {

            this._processIcon = processIcon;
            this._port = port;
            InitializeComponent();
            CheckForIllegalCrossThreadCalls = false;
        }

        private void btnOpenLogFolder_Click(object sender, EventArgs e)
        {
            // The base is the parent of the ApplicationData folder. On Windows major version 6 and
            // later it goes one level higher and appends SELTATIAWebSocketSigner; below 6, logs
            // sits directly under the first parent.
            string etaxProg = Directory.GetParent(System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)).FullName;
            if (Environment.OSVersion.Version.Major >= 6)
            {
                etaxProg = Directory.GetParent(etaxProg).ToString() + "\\SELTATIAWebSocketSigner";
            }
            string logFolder = etaxProg + "\\logs";
            Process.Start("explorer", "\"" + logFolder + "\""); // quoted: the path is one argument (Mono's argument parsing drops unquoted backslashes)
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            // Only Yes stops the server and exits. No and Cancel leave it running.
            if (MessageBox.Show("Uygulamayı kapatırsanız imzalama aracı desteği gereken işlemleri yapamayacaksınız.\n" + "Uygulamayı kapatmak istediğinizden emin misiniz?", "Uyarı", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation) == DialogResult.Yes)
            {
                // The server is stopped before the message loop ends.
                SignerServer.getInstance(_processIcon).StopServer();
                Application.Exit();
            }
        }

        private void btnSendToTray_Click(object sender, EventArgs e)
        {
            this.Visible = false;
        }

        private void panel1_DoubleClick(object sender, EventArgs e)
        {
            // Opens the local endpoint on the port passed to the constructor.
            Process.Start("explorer", "https://localhost:" + this._port);
        }
    }
}
