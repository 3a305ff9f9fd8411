/*
 * Loads saved proxy settings from a JSON text file into the form's controls, keeps each dependent
 * input enabled only while its checkbox is checked, and on save writes the values back as JSON and
 * has the owning mivador form restart the application. SaveProxy and GetProxyInfo each work out
 * the file path the same way, so changing one without the other would make saving and loading use
 * different files. If the write fails, the settings are handed to the owner's
 * sessionProxyInformation instead.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using Newtonsoft.Json;
using ZenleNo;

namespace ZenleNo
{
    public partial class Proxy : Form
    {
        public Proxy()
        {
            InitializeComponent();
            // This must run after InitializeComponent, because it sets the controls that method
            // creates.
            FillInputs();
        }

        private void FillInputs()
        {
            Model.ProxyInformation info = GetProxyInfo();
            // GetProxyInfo returns null when the file is missing or unreadable, so every dependent
            // input is disabled and chkUseProxy stays unchecked.
            if (info == null)
                DisableInputs();
            else
            {
                this.chkUseProxy.Checked = info.UseProxy;
                this.txtProxyAddress.Enabled = info.UseProxy;
                this.txtProxyPort.Enabled = info.UseProxy;
                this.txtProxyBypassList.Enabled = info.UseProxy;
                this.chkUseProxyUser.Enabled = info.UseProxy;
                // The credential boxes follow UseProxyUser on its own, independent of UseProxy.
                this.txtProxyUserName.Enabled = info.UseProxyUser;
                this.txtProxyPassword.Enabled = info.UseProxyUser;
                this.txtProxyAddress.Text = info.ProxyServer;
                this.txtProxyPort.Text = info.ProxyPort;
                this.txtProxyBypassList.Text = info.ProxyByPass;
                this.chkUseProxyUser.Checked = info.UseProxyUser;
                this.txtProxyUserName.Text = info.ProxyUserName;
                this.txtProxyPassword.Text = info.ProxyPassword;
            }
        }

        /// <summary>
        /// Typed text is kept. Unchecking chkUseProxyUser raises its CheckedChanged handler when it
        /// was checked, which disables the credential boxes a second time.
        /// </summary>
        private void DisableInputs()
        {
            this.txtProxyAddress.Enabled = false;
            this.txtProxyPort.Enabled = false;
            this.chkUseProxyUser.Enabled = false;
            this.txtProxyUserName.Enabled = false;
            this.txtProxyPassword.Enabled = false;
            this.txtProxyBypassList.Enabled = false;
            this.chkUseProxyUser.Checked = false;
        }

        private void chkUseProxy_CheckedChanged(object sender, EventArgs e)
        {
            // Re-enabling leaves the user name and password disabled until chkUseProxyUser is
            // checked again.
            if (chkUseProxy.Checked)
            {
                this.txtProxyAddress.Enabled = true;
                this.txtProxyPort.Enabled = true;
                this.txtProxyBypassList.Enabled = true;
                this.chkUseProxyUser.Enabled = true;
            }
            else
                DisableInputs();
        }

        private void chkUseProxyUser_CheckedChanged(object sender, EventArgs e)
        {
            this.txtProxyUserName.Enabled = chkUseProxyUser.Checked;
            this.txtProxyPassword.Enabled = chkUseProxyUser.Checked;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            SaveProxy();
            Close();
        }

        private void SaveProxy()
        {
            // Owner must be a mivador form, since the session fallback and the restart both go
            // through it.
            mivador _mivador = (mivador)Owner;
            Model.ProxyInformation information = new Model.ProxyInformation();
            information.ProxyPassword = this.txtProxyPassword.Text;
            information.ProxyPort = this.txtProxyPort.Text;
            information.ProxyServer = this.txtProxyAddress.Text;
            information.ProxyUserName = this.txtProxyUserName.Text;
            information.UseProxyUser = chkUseProxyUser.Checked;
            information.UseProxy = chkUseProxy.Checked;
            information.ProxyByPass = txtProxyBypassList.Text;

            try
            {
                string json = JsonConvert.SerializeObject(information);
                string path = Directory.GetCurrentDirectory();
                // A working directory containing "x86" or "Program Files" uses Proxy/proxyInfo.txt
                // beneath it. Any other directory, such as a build output folder, goes two levels
                // up.
                string configPath = path.Contains("x86") || path.Contains("Program Files") ? "Proxy/proxyInfo.txt" : "../../Proxy/proxyInfo.txt";
                File.WriteAllText(configPath, json);
            }
            catch(Exception)
            {
                // An exception from serializing or writing stores the settings in memory on the
                // owner instead.
                _mivador.sessionProxyInformation = information;
            }
          

            // The restart happens whether the file was written or not.
            _mivador.RestartApplication();
        }

        private Model.ProxyInformation GetProxyInfo()
        {
            string path = Directory.GetCurrentDirectory();
            string configPath = path.Contains("x86") || path.Contains("Program Files") ? "Proxy/proxyInfo.txt" : "../../Proxy/proxyInfo.txt";

            try
            {
              string json =  File.ReadAllText(configPath);
              Model.ProxyInformation information = JsonConvert.DeserializeObject<Model.ProxyInformation>(json);
              return information;
            }
            catch (Exception)
            {
                // Any exception, such as a missing file or bad JSON, is reported as null.
                return null;
            }
        }
    }
}
