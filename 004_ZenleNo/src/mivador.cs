using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;
using log4net;
using Microsoft.Win32;
using ZenleNo.Model;
using ZenleNo.UIExtensions;
using tr.gov.galrebex.renvevik.esya.api.asn.x509;
using tr.gov.galrebex.renvevik.esya.api.common.crypto;
using tr.gov.galrebex.renvevik.esya.api.crypto.alg;
using tr.gov.galrebex.renvevik.esya.api.signature;
using tr.gov.galrebex.renvevik.esya.api.signature.config;
using tr.gov.galrebex.renvevik.esya.api.smartcard.pkcs11;

namespace ZenleNo
{
    /// <summary>
    /// Main window: the user picks a card reader (its signature certificate is taken from the card), types the
    /// card PIN on the keypad and the 6-digit code the web page shows; the program fetches the data that code
    /// stands for from the KEP server (setting KepServerAddress), signs it as CAdES and sends the signature back.
    /// </summary>
    public partial class mivador : Form
    {
        /// <summary>Proxy settings of this session, when the Proxy screen could not write its file.</summary>
        public ProxyInformation sessionProxyInformation;
        private SmartCardManager manager;
        private ECertificate certificate;
        private readonly JsonConverterUtil json = new JsonConverterUtil();

        public mivador()
        {
            InitializeComponent();
            for (int i = 1; i <= 10; i++)
            {
                KeypadButton key = new KeypadButton("btnKey" + i % 10);
                key.Click += btnKey_Click;
                pnlKeypad.Controls.Add(key);
            }
        }

        private void mivador_Load(object sender, EventArgs e)
        {
            try
            {
                // Constants starts here (config files, log4net, licence); .NET 4.5 is release 378389 and later.
                LogManager.GetLogger(typeof(mivador)).Info("ROOT " + Constants.ROOT);
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(Constants.subkey))
                    if (key == null || Convert.ToInt32(key.GetValue("Release", 0)) < 378389)
                        throw new NotSupportedException(Constants.GetDescription(Constants.ErrorTypes.FrameworkVersion));
                RestartApplication();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ErrorText(ex), Text);
                BeginInvoke(new Action(Close));
            }
        }

        /// <summary>Starts the window over: the readers are listed again and the next requests use the saved proxy.</summary>
        public void RestartApplication()
        {
            string[] names = SmartOp.getCardTerminals();
            cmbTerminals.Items.Clear();
            for (int i = 0; i < names.Length; i++)
                cmbTerminals.Items.Add(new Terminals { Name = names[i], Index = i, TotalCount = names.Length });
            if (names.Length > 0)
                cmbTerminals.SelectedIndex = 0;
        }

        private void cmbTerminals_SelectedIndexChanged(object sender, EventArgs e)
        {
            mivador_FormClosed(sender, null);
            manager = null;
            certificate = null;
            lblCertificate.Text = "";
            if (cmbTerminals.SelectedItem == null)
                return;
            try
            {
                SmartCardManager.reset();
                manager = SmartCardManager.getInstance((Terminals)cmbTerminals.SelectedItem);
                certificate = manager.getSignatureCertificate(Constants.getCheckQCStatement(), false);
                lblCertificate.Text = certificate == null ? Constants.noCertificateText : certificate.getSubject().getCommonNameAttribute();
            }
            catch (Exception ex)
            {
                lblCertificate.Text = ErrorText(ex);
            }
        }

        /// <summary>Closes the card's session (the PKCS#11 module is let go when no one else holds it).</summary>
        private void mivador_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (manager != null)
                manager.getBasicSmartCard().closeSession();
        }

        private void btnKey_Click(object sender, EventArgs e)
        {
            txtPin.Text += ((Button)sender).Text;
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            txtPin.Text = "";
        }

        private void btnProxy_Click(object sender, EventArgs e)
        {
            new Proxy().ShowDialog(this);
        }

        private void btnSign_Click(object sender, EventArgs e)
        {
            try
            {
                if (certificate == null)
                    throw new Exception(Constants.noCertificateText);
                BaseSigner signer = manager.getSigner(txtPin.Text, certificate);
                try
                {
                    SignModel model = new SignModel { tc = certificate.getSubject().getSerialNumberAttribute(), mime = "application/pkcs7-signature" };
                    byte[] data = Request("kep/" + txtCode.Text, Encoding.UTF8.GetBytes(json.Serialize(model)));
                    TimeStampInfo timeStamp = json.Deserialize<TimeStampInfo>(Encoding.UTF8.GetString(Request("kep/timestamp", null)));

                    Context context = Constants.createContext(new MemoryStream(data));
                    SignatureContainer container = SignatureFactory.createContainer(Constants.signatureFormat, context);
                    Signature signature = container.createSignature(certificate);
                    signature.setSigningTime(DateTime.Now);
                    signature.sign(signer);
                    if (!string.IsNullOrEmpty(timeStamp.HostUrl))
                    {
                        context.getConfig().setTimestampConfig(new TimestampConfig(timeStamp.HostUrl, timeStamp.CustomerId.ToString(), timeStamp.Password, DigestAlg.SHA256));
                        signature.upgrade(SignatureType.ES_T);
                    }
                    MemoryStream signed = new MemoryStream();
                    container.write(signed);
                    lblStatus.Text = Encoding.UTF8.GetString(Request("kep/" + txtCode.Text + "/signature", signed.ToArray()));
                }
                finally
                {
                    manager.logout();
                }
            }
            catch (Exception ex)
            {
                lblStatus.Text = "";
                MessageBox.Show(this, ErrorText(ex), Text);
            }
            txtPin.Text = "";
        }

        /// <summary>A request to the KEP server with the application key, through the proxy of the Proxy screen; POST when there is a body.</summary>
        private byte[] Request(string aPath, byte[] aBody)
        {
            Uri address = new Uri(new Uri(ConfigurationManager.AppSettings["KepServerAddress"]), aPath);
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(address);
            request.Headers[Constants.TokenHeaderName] = Constants.ApplicationKey;
            ProxyInformation session = sessionProxyInformation;
            NTLMProxy saved = new NTLMProxy();
            if (session == null)
                request.Proxy = saved.GetProxy(address) == null ? null : saved;  // no proxy saved: direct (Mono fails on a null proxy address)
            else
                request.Proxy = session.UseProxy ? new WebProxy(session.ProxyServer + ":" + session.ProxyPort, false, null, new NetworkCredential(session.ProxyUserName, session.ProxyPassword)) : null;
            if (aBody != null)
            {
                request.Method = "POST";
                using (Stream body = request.GetRequestStream())
                    body.Write(aBody, 0, aBody.Length);
            }
            using (WebResponse response = request.GetResponse())
            using (MemoryStream answer = new MemoryStream())
            {
                response.GetResponseStream().CopyTo(answer);
                return answer.ToArray();
            }
        }

        /// <summary>The text shown for a failure: the server's answer, ErrorTypes' text, else the failure's own message.</summary>
        private static string ErrorText(Exception aError)
        {
            if (aError is TypeInitializationException)
                return aError.InnerException.Message;
            WebException web = aError as WebException;
            if (web != null && web.Response == null)
                return Constants.GetDescription(Constants.ErrorTypes.ClientException);
            if (web != null)
                using (StreamReader answer = new StreamReader(web.Response.GetResponseStream()))
                    return answer.ReadToEnd();
            return Constants.GetDescription(Constants.ErrorTypes.Exception) ?? aError.Message;
        }
    }
}
