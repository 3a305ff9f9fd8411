using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using SignLib;
using tr.gov.galrebex.renvevik.esya.api.cmssignature.example.util;
using tr.gov.galrebex.renvevik.esya.api.smartcard.pkcs11;

namespace Selvofen.Imzala.Forms
{
    /// <summary>
    /// Signing dialog: asks the card PIN and signs the given data with the card through SignLib
    /// (SignHelper.SignContent: detached CAdES-BES, Base64 in SignResult.msj).
    /// </summary>
    public partial class FrmImzala : Form
    {
        private readonly string data;
        private readonly bool kartKontrol;

        public IslemSonuc SignResult { get; private set; }

        /// <param name="data">Text to sign (written UTF-8).</param>
        /// <param name="kartKontrol">Check for an inserted card before showing the dialog.</param>
        public FrmImzala(string data, bool kartKontrol)
        {
            InitializeComponent();
            this.data = data;
            this.kartKontrol = kartKontrol;
            SignResult = new IslemSonuc { sonuc = false, msj = "İmzalama iptal edildi." };
        }

        /// <summary>
        /// True when a terminal holds a card (card types from the SmartCardConfig setting).
        /// </summary>
        public static bool KartTakiliMi()
        {
            return SmartOp.getCardTerminals().Length > 0;
        }

        /// <summary>
        /// Shows the dialog; OK once signed. Abort without a card when the check is asked for.
        /// </summary>
        public DialogResult IslemYap()
        {
            if (kartKontrol && !KartTakiliMi())
            {
                SignResult = new IslemSonuc { sonuc = false, msj = "Akıllı kart takılı değil." };
                return DialogResult.Abort;
            }
            return ShowDialog();
        }

        private void btnImzala_Click(object sender, EventArgs e)
        {
            string folder = Path.Combine(Path.GetTempPath(), "imzala-" + Guid.NewGuid().ToString("N"));
            try
            {
                Directory.CreateDirectory(folder);
                string path = Path.Combine(folder, "veri.xml");
                File.WriteAllText(path, data, new UTF8Encoding(false));
                SignResult = new SignHelper().SignContent(path, txtPin.Text, SmartCardManager.getInstance());
            }
            catch (Exception ex)
            {
                SignResult = new IslemSonuc { sonuc = false, msj = ex.Message };
            }
            finally
            {
                if (Directory.Exists(folder))
                    Directory.Delete(folder, true);
            }
            if (SignResult.sonuc)
                DialogResult = DialogResult.OK;
            else
                lblMesaj.Text = SignResult.msj;
        }

        private void btnIptal_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }
    }
}
