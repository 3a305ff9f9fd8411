/*
 * Drives a smart-card signing dialog that gets its job in one of two ways: InputFiles set before
 * the form loads, or an INI file named on the command line. It opens a PKCS#11 session on a chosen
 * reader and lists the card's qualified certificates. Selecting a certificate validates it, and
 * only a valid one enables btnImza. The PIN is built in txtPin.Tag while txtPin.Text shows a mask.
 * Sign logs in, rewrites the free-text annotations of the last input PDF with signer data, and
 * writes a CMS BES signature for each input into modDrasaRex.tmpDir. Outcomes go to an
 * imzasonuc.ini file, and a "dogrula" job runs modDrasaRex.Dogrula instead of signing.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using O2S.Components.PDFView4NET;
using O2S.Components.PDFView4NET.Annotations;
using DrasaRex.My;
using tr.gov.galrebex.renvevik.esya.api.cmssignature.signature;
using tr.gov.galrebex.renvevik.esya.api.cmssignature;
using tr.gov.galrebex.renvevik.esya.api.cmssignature.attribute;
using tr.gov.galrebex.renvevik.esya.api.common.crypto;
using tr.gov.galrebex.renvevik.esya.api.asn.x509;
using tr.gov.galrebex.renvevik.esya.api.smartcard.pkcs11;
using tr.gov.galrebex.renvevik.esya.api.cmssignature.validation;
using tr.gov.galrebex.renvevik.esya.api.certificate.validation.policy;
using tr.gov.galrebex.renvevik.esya.api.smartcard.gui;
using iaik.pkcs.pkcs11.wrapper;
using tr.gov.galrebex.renvevik.esya.api.common.util;
using tr.gov.galrebex.renvevik.esya.asn.util;

namespace DrasaRex
{
	[global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
	public class frmPin : System.Windows.Forms.Form
	{

		/// <summary>
		/// Pairs a card certificate with the text cboSer shows for it. ToString returns strValue,
		/// which is why the combo box displays that text, and CertValue is read back when the
		/// selection changes and again in Sign.
		/// </summary>
		public class CertComboItem
		{
			private string m_strValue;

			private ECertificate m_CertValue;
			public CertComboItem()
			{
			}

			public string strValue {
				get { return m_strValue; }
				set { m_strValue = value; }
			}

			public ECertificate CertValue {
				get { return m_CertValue; }
				set { m_CertValue = value; }
			}

			public override string ToString()
			{
				return strValue;
			}
		}
		//Form overrides dispose to clean up the component list.
		[System.Diagnostics.DebuggerNonUserCode()]
		protected override void Dispose(bool disposing)
		{
			try {
				// Designer components are released only on an explicit Dispose(true). base.Dispose
				// sits in finally so the form is still torn down if that call throws.
				if (disposing && components != null) {
					components.Dispose();
				}
			} finally {
				base.Dispose(disposing);
			}
		}

		//Required by the Windows Form Designer
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// The attributes stop the JIT from inlining or optimizing this method. When
		/// modDrasaRex.PassedForTests is set, nothing is loaded. Otherwise Bes_lisans.xml must sit
		/// in the application directory, or the FileStream constructor throws before LicenseUtil is
		/// called. frmPin_Load calls this only on the command-line path, before any card work.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining | System.Runtime.CompilerServices.MethodImplOptions.NoOptimization)]
		public static void setLicence()
		{
			if (modDrasaRex.PassedForTests) return;
			using (Stream licenceStream = new FileStream(MyProject.Application.Info.DirectoryPath + "\\Bes_lisans.xml", FileMode.Open, FileAccess.Read)) {
				LicenseUtil.setLicenseXml(licenceStream);
			}
		}

		/// <summary>
		/// Rewrites, in place, the free-text annotations whose Author starts with "5" on every
		/// page. It replaces fixed marker strings with mCertOwner, mCertSerialNumber and SignTime.
		/// This means SertifikaDetay must already have set the owner and serial, and Sign must have
		/// set SignTime before calling it.
		/// </summary>
		public void NitelikliEkle(string PicFileName)
		{
			//Create a new PDF object
			PDFDocument PDF = new PDFDocument();
			//Set your license serial number
			PDF.SerialNumber = "YOUR-PDFVIEW4NET-SERIAL-NUMBER";
			//Load the PDF document to work on
			PDF.FilePath = PicFileName;
			var strYazi = "";
			//Go throuh all the pages of the PDF document
			for (int i = 0; i <= PDF.Pages.Count - 1; i++) {
				//Get annotations in the PDF page
				for (int j = PDF.Pages[i].Annotations.Count - 1; j >= 0; j -= 1) {
					PDFAnnotation objAnnot = PDF.Pages[i].Annotations[j];
					if (objAnnot.Type == PDFAnnotationType.FreeText) {
						PDFFreeTextAnnotation ftA = (PDFFreeTextAnnotation)objAnnot;
						// Reset for each annotation so an empty Author cannot reuse the previous
						// annotation's first character.
						strYazi = "";
						// Only the first character is compared: an Author of "5abc" gives "5". An
						// empty Author leaves "" and matches no case, so that annotation is left
						// unchanged.
						if (ftA.Author.Length > 0) { strYazi = ftA.Author.ToLower().Substring(0, 1); }
						switch (strYazi) {
							case "5":
								var strAcik = ftA.Contents;
								strAcik = strAcik.Replace("XXXXXXXXXXXXXXXXXXXXXXXXXXXXXX", mCertOwner);
								strAcik = strAcik.Replace("YYYYYYYYYY", mCertSerialNumber);
								// SignTime is kept in UTC. Here it is shown in local time using
								// the current culture's format.
								strAcik = strAcik.Replace("ZZZZZZZZZZ", SignTime.ToLocalTime().ToString());
								ftA.Contents = strAcik;
								break;
						}
					}
				}
			}
			//Save the PDF document
			PDF.Save(PicFileName + ".5070");
			//Clean up
			PDF.Close();
			PDF.Dispose();
			// The original file is deleted only after Save has written the sibling copy, and the
			// document object is closed first. The copy is then moved onto the original name, so
			// callers still find the stamped PDF at the same path.
			File.Delete(PicFileName);
			File.Move(PicFileName + ".5070", PicFileName);
		}

		/// <summary>
		/// Serial number read from the card when the session opens.
		/// </summary>
		private string mSerialNumber;
		/// <summary>
		/// Comes from the result INI "serino" on load, then from the selected certificate once
		/// SertifikaDetay validates it. It is blanked when that certificate is invalid.
		/// </summary>
		private string mCertSerialNumber;
		/// <summary>
		/// CN of the selected valid certificate; blanked for an invalid one. Used in annotations
		/// and the result INI.
		/// </summary>
		private string mCertOwner;
		private int mSlotCount;
		/// <summary>
		/// Captured once per Sign call so the signing-time attribute and the annotation text of
		/// every file share one instant.
		/// </summary>
		private DateTime SignTime;
		/// <summary>
		/// Must be one of the three strings SessionStart switches on, because it picks the
		/// P11SmartCard card type.
		/// </summary>
		public string KartTuru;
		/// <summary>
		/// Either set by the caller before the form loads, which makes frmPin_Load skip INI
		/// parsing, or filled from the job INI's dosyasay and dosyaN keys.
		/// </summary>
		public string[] InputFiles;
		protected IBaseSmartCard bsc;
		protected BaseSigner mSigner;
		/// <summary>
		/// True only between a successful openSession and FormClosing. It guards against opening a
		/// second session and against closing one that never opened.
		/// </summary>
		private bool SessionOpen;
		private ECertificate mSignatureCert;
		/// <summary>
		/// Result INI. btnIptal_Click and Sign write to it, so frmPin_Load must assign it before
		/// either can run.
		/// </summary>
		private modDrasaRex.IniFile iniSonuc;
		private bool bDebug;
		private int img1IHeight;
		private int img1IWidth;
		private string str5070;
		private int l;
		private int t;
		private int r;
		private int B;

		/// <summary>
		/// Lists card terminals through SmartOp. With none, it reports the problem and returns with
		/// SessionOpen still false. One terminal is used directly; several open a SlotList dialog,
		/// and cancelling returns without a session. PKCS#11 and IO failures are rethrown wrapped
		/// in SmartCardException, so callers handle a single exception type.
		/// </summary>
		private void SessionStart()
		{
			int selectedIndex;
			string selectedSlot;

			try {
				string[] cardTerminals = SmartOp.getCardTerminals();
				mSlotCount = 0;
				if (cardTerminals == null || cardTerminals.Length == 0) {
					lblDurum.Text = "Bilgisayarınıza takılı akılı kart okuyucu bulunamadı !";
					MessageBox.Show(lblDurum.Text);
					return;
				}

				mSlotCount = cardTerminals.Length;

				selectedIndex = 0;
				// Example: a single terminal "R1" is used as index 0 and no dialog appears.
				if (cardTerminals.Length == 1) {
					selectedSlot = cardTerminals[selectedIndex];
				} else {
					selectedIndex = askOption(null, null, cardTerminals, "Okuyucu Listesi", new[] {
						"Tamam"
					});
					if (selectedIndex < 0) {
						return;
					}
					selectedSlot = cardTerminals[selectedIndex];
				}

				switch (KartTuru) {
					case "LANRITEC":
						bsc = new P11SmartCard(CardType.DALRARA);
						break;
					case "SIEMENS":
						bsc = new P11SmartCard(CardType.TKART);
						break;
					case "ETUGRA":
						bsc = new P11SmartCard(CardType.SAFESIGN);
						break;
				}
				// The value getmObj1 returns for the chosen terminal name is what openSession
				// receives as the slot.
				bsc.openSession(SmartOp.getSlotAndCardType(selectedSlot).getmObj1());
				mSerialNumber = StringUtil.ToString(bsc.getSerial());
				// Set only after openSession and getSerial have both succeeded.
				SessionOpen = true;
			} catch (SmartCardException ex) {
				throw ex;
			} catch (PKCS11Exception pe) {
				throw new SmartCardException("Pkcs11 exception", pe);
			} catch (IOException ioe) {
				throw new SmartCardException("Smart Card IO exception", ioe);
			}
		}

		/// <summary>
		/// Opens a session if none is open, then fills cboSer with the card's qualified signature
		/// certificates and skips any others. If the session still could not open (no reader, or
		/// the dialog was cancelled), the combo stays empty and nothing is thrown. Throws when the
		/// card has no signature certificates or none of them is qualified.
		/// </summary>
		private void SertifikaDoldur()
		{

			if (!SessionOpen) {
				if (bDebug) MessageBox.Show("SessionStart Başla");
				SessionStart();
				if (bDebug) MessageBox.Show("SessionStart Bit");
			}
			cboSer.Items.Clear();
			if (SessionOpen) {
				List<byte[]> list = bsc.getSignatureCertificates();
				if (list != null && list.Count == 0) {
					throw new global::System.Exception("Kartta sertifika bulunmuyor");
				}
				List<ECertificate> lstNitelikli = new List<ECertificate>();

				// A certificate that fails to parse shows a message and ends the loop, but the
				// entries already added are kept.
				try {
					foreach (byte[] byteCert in list) {
						ECertificate eCert = new ECertificate(byteCert);
						if (eCert.isQualifiedCertificate()) {
							lstNitelikli.Add(eCert);
							CertComboItem cbo = new CertComboItem();
							cbo.CertValue = eCert;
							// A subject with CN=A B and SERIALNUMBER=123 is shown as "A B (123)".
							cbo.strValue = modDrasaRex.ParseAndGet("CN", eCert.asX509Certificate2().Subject) + " (" + modDrasaRex.ParseAndGet("SERIALNUMBER", eCert.asX509Certificate2().Subject) + ")";
							cboSer.Items.Add(cbo);
						}
					}
				} catch (Exception ex) {
					MessageBox.Show("Karttaki sertifika(lar) okunamıyor ! Hata:" + ex.Message);
				}

				if (lstNitelikli.Count == 0) {
					throw new global::System.Exception("Kartta nitelikli sertifika bulunmuyor");
				}
				// Moving the selection from none to 0 raises SelectedIndexChanged. That runs
				// SertifikaDetay, which decides whether btnImza is enabled.
				cboSer.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// Returns -1 unless the SlotList dialog closes with OK; otherwise returns the index the
		/// dialog reports as selected.
		/// </summary>
		public static int askOption(System.Windows.Forms.Control aParent, System.Drawing.Icon aIcon, string[] aSecenekList, string aBaslik, string[] aOptions)
		{
			System.Windows.Forms.DialogResult result;
			var secenekform = new SlotList(null, aIcon, aSecenekList, aBaslik);
			result = secenekform.ShowDialog();
			if (result != System.Windows.Forms.DialogResult.OK) {
				return -1;
			}
			return secenekform.getSelectedIndex();
		}

		/// <summary>
		/// The Load and FormClosing handlers are attached first. InitializeComponent then assigns
		/// each control through its property, and the property setters attach the click and change
		/// handlers.
		/// </summary>
		public frmPin()
		{
			FormClosing += frmPin_FormClosing;
			Load += frmPin_Load;

			SessionOpen = false;
			InitializeComponent();
			bDebug = false;

		}

		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.  
		//Do not modify it using the code editor.
		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPin));
			this.pUst = new System.Windows.Forms.Panel();
			this.lblUyari = new System.Windows.Forms.Label();
			this.pAlt = new System.Windows.Forms.Panel();
			this.lblDurum = new System.Windows.Forms.Label();
			this.pSag = new System.Windows.Forms.Panel();
			this.chkSerbest = new System.Windows.Forms.CheckBox();
			this.btnIptal = new System.Windows.Forms.Button();
			this.btnImza = new System.Windows.Forms.Button();
			this.bSil = new System.Windows.Forms.Button();
			this.b10 = new System.Windows.Forms.Button();
			this.b9 = new System.Windows.Forms.Button();
			this.b8 = new System.Windows.Forms.Button();
			this.b7 = new System.Windows.Forms.Button();
			this.b6 = new System.Windows.Forms.Button();
			this.b5 = new System.Windows.Forms.Button();
			this.b4 = new System.Windows.Forms.Button();
			this.b3 = new System.Windows.Forms.Button();
			this.b2 = new System.Windows.Forms.Button();
			this.b1 = new System.Windows.Forms.Button();
			this.pPin = new System.Windows.Forms.Panel();
			this.txtPin = new System.Windows.Forms.TextBox();
			this.lblPin = new System.Windows.Forms.Label();
			this.pSol = new System.Windows.Forms.Panel();
			this.picGecerli = new System.Windows.Forms.PictureBox();
			this.lblGecerli = new System.Windows.Forms.Label();
			this.rbDetay = new System.Windows.Forms.RichTextBox();
			this.Label2 = new System.Windows.Forms.Label();
			this.cboSer = new System.Windows.Forms.ComboBox();
			this.Label1 = new System.Windows.Forms.Label();
			this.pUst.SuspendLayout();
			this.pAlt.SuspendLayout();
			this.pSag.SuspendLayout();
			this.pPin.SuspendLayout();
			this.pSol.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.picGecerli).BeginInit();
			this.SuspendLayout();
			//
			//pUst
			//
			this.pUst.Controls.Add(this.lblUyari);
			this.pUst.Dock = System.Windows.Forms.DockStyle.Top;
			this.pUst.Location = new System.Drawing.Point(0, 0);
			this.pUst.Margin = new System.Windows.Forms.Padding(4);
			this.pUst.Name = "pUst";
			this.pUst.Size = new System.Drawing.Size(571, 42);
			this.pUst.TabIndex = 0;
			//
			//lblUyari
			//
			this.lblUyari.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblUyari.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(162));
			this.lblUyari.ForeColor = System.Drawing.Color.DarkRed;
			this.lblUyari.Location = new System.Drawing.Point(0, 0);
			this.lblUyari.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblUyari.Name = "lblUyari";
			this.lblUyari.Size = new System.Drawing.Size(571, 42);
			this.lblUyari.TabIndex = 0;
			this.lblUyari.Text = "Şu anda 5070 sayılı kanuna göre elle atılan imza ile aynı hukukî sonucu doğuran 'G" + "üvenli Elekronik İmza' oluşturmak üzeresiniz.";
			this.lblUyari.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//
			//pAlt
			//
			this.pAlt.Controls.Add(this.lblDurum);
			this.pAlt.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pAlt.Location = new System.Drawing.Point(0, 387);
			this.pAlt.Margin = new System.Windows.Forms.Padding(4);
			this.pAlt.Name = "pAlt";
			this.pAlt.Size = new System.Drawing.Size(571, 37);
			this.pAlt.TabIndex = 1;
			//
			//lblDurum
			//
			this.lblDurum.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblDurum.Location = new System.Drawing.Point(0, 0);
			this.lblDurum.Name = "lblDurum";
			this.lblDurum.Size = new System.Drawing.Size(571, 37);
			this.lblDurum.TabIndex = 0;
			this.lblDurum.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//
			//pSag
			//
			this.pSag.Controls.Add(this.chkSerbest);
			this.pSag.Controls.Add(this.btnIptal);
			this.pSag.Controls.Add(this.btnImza);
			this.pSag.Controls.Add(this.bSil);
			this.pSag.Controls.Add(this.b10);
			this.pSag.Controls.Add(this.b9);
			this.pSag.Controls.Add(this.b8);
			this.pSag.Controls.Add(this.b7);
			this.pSag.Controls.Add(this.b6);
			this.pSag.Controls.Add(this.b5);
			this.pSag.Controls.Add(this.b4);
			this.pSag.Controls.Add(this.b3);
			this.pSag.Controls.Add(this.b2);
			this.pSag.Controls.Add(this.b1);
			this.pSag.Controls.Add(this.pPin);
			this.pSag.Dock = System.Windows.Forms.DockStyle.Right;
			this.pSag.Location = new System.Drawing.Point(357, 42);
			this.pSag.Margin = new System.Windows.Forms.Padding(4);
			this.pSag.Name = "pSag";
			this.pSag.Size = new System.Drawing.Size(214, 345);
			this.pSag.TabIndex = 2;
			//
			//chkSerbest
			//
			this.chkSerbest.AutoSize = true;
			this.chkSerbest.Location = new System.Drawing.Point(8, 255);
			this.chkSerbest.Name = "chkSerbest";
			this.chkSerbest.Size = new System.Drawing.Size(146, 20);
			this.chkSerbest.TabIndex = 13;
			this.chkSerbest.Text = "Klavyeden Pin Girişi";
			this.chkSerbest.UseVisualStyleBackColor = true;
			//
			//btnIptal
			//
			this.btnIptal.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnIptal.Font = new System.Drawing.Font("Tahoma", 12.0f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(162));
			this.btnIptal.Location = new System.Drawing.Point(139, 288);
			this.btnIptal.Name = "btnIptal";
			this.btnIptal.Size = new System.Drawing.Size(67, 46);
			this.btnIptal.TabIndex = 1;
			this.btnIptal.Text = "İptal";
			this.btnIptal.UseVisualStyleBackColor = true;
			//
			//btnImza
			//
			this.btnImza.Enabled = false;
			this.btnImza.Font = new System.Drawing.Font("Tahoma", 12.0f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(162));
			this.btnImza.Location = new System.Drawing.Point(8, 288);
			this.btnImza.Name = "btnImza";
			this.btnImza.Size = new System.Drawing.Size(110, 46);
			this.btnImza.TabIndex = 0;
			this.btnImza.Text = "İmzala";
			this.btnImza.UseVisualStyleBackColor = true;
			//
			//bSil
			//
			this.bSil.Font = new System.Drawing.Font("Microsoft Sans Serif", 12.0f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(162));
			this.bSil.Location = new System.Drawing.Point(76, 203);
			this.bSil.Name = "bSil";
			this.bSil.Size = new System.Drawing.Size(130, 46);
			this.bSil.TabIndex = 12;
			this.bSil.Text = "< Sil";
			this.bSil.UseVisualStyleBackColor = true;
			//
			//b10
			//
			this.b10.Font = new System.Drawing.Font("Microsoft Sans Serif", 12.0f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(162));
			this.b10.Location = new System.Drawing.Point(8, 203);
			this.b10.Name = "b10";
			this.b10.Size = new System.Drawing.Size(62, 46);
			this.b10.TabIndex = 11;
			this.b10.Text = "0";
			this.b10.UseVisualStyleBackColor = true;
			//
			//b9
			//
			this.b9.Font = new System.Drawing.Font("Microsoft Sans Serif", 12.0f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(162));
			this.b9.Location = new System.Drawing.Point(144, 151);
			this.b9.Name = "b9";
			this.b9.Size = new System.Drawing.Size(62, 46);
			this.b9.TabIndex = 10;
			this.b9.Text = "9";
			this.b9.UseVisualStyleBackColor = true;
			//
			//b8
			//
			this.b8.Font = new System.Drawing.Font("Microsoft Sans Serif", 12.0f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(162));
			this.b8.Location = new System.Drawing.Point(76, 151);
			this.b8.Name = "b8";
			this.b8.Size = new System.Drawing.Size(62, 46);
			this.b8.TabIndex = 9;
			this.b8.Text = "8";
			this.b8.UseVisualStyleBackColor = true;
			//
			//b7
			//
			this.b7.Font = new System.Drawing.Font("Microsoft Sans Serif", 12.0f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(162));
			this.b7.Location = new System.Drawing.Point(8, 151);
			this.b7.Name = "b7";
			this.b7.Size = new System.Drawing.Size(62, 46);
			this.b7.TabIndex = 8;
			this.b7.Text = "7";
			this.b7.UseVisualStyleBackColor = true;
			//
			//b6
			//
			this.b6.Font = new System.Drawing.Font("Microsoft Sans Serif", 12.0f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(162));
			this.b6.Location = new System.Drawing.Point(144, 99);
			this.b6.Name = "b6";
			this.b6.Size = new System.Drawing.Size(62, 46);
			this.b6.TabIndex = 7;
			this.b6.Text = "6";
			this.b6.UseVisualStyleBackColor = true;
			//
			//b5
			//
			this.b5.Font = new System.Drawing.Font("Microsoft Sans Serif", 12.0f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(162));
			this.b5.Location = new System.Drawing.Point(76, 99);
			this.b5.Name = "b5";
			this.b5.Size = new System.Drawing.Size(62, 46);
			this.b5.TabIndex = 6;
			this.b5.Text = "5";
			this.b5.UseVisualStyleBackColor = true;
			//
			//b4
			//
			this.b4.Font = new System.Drawing.Font("Microsoft Sans Serif", 12.0f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(162));
			this.b4.Location = new System.Drawing.Point(8, 99);
			this.b4.Name = "b4";
			this.b4.Size = new System.Drawing.Size(62, 46);
			this.b4.TabIndex = 5;
			this.b4.Text = "4";
			this.b4.UseVisualStyleBackColor = true;
			//
			//b3
			//
			this.b3.Font = new System.Drawing.Font("Microsoft Sans Serif", 12.0f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(162));
			this.b3.Location = new System.Drawing.Point(144, 47);
			this.b3.Name = "b3";
			this.b3.Size = new System.Drawing.Size(62, 46);
			this.b3.TabIndex = 4;
			this.b3.Text = "3";
			this.b3.UseVisualStyleBackColor = true;
			//
			//b2
			//
			this.b2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12.0f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(162));
			this.b2.Location = new System.Drawing.Point(76, 47);
			this.b2.Name = "b2";
			this.b2.Size = new System.Drawing.Size(62, 46);
			this.b2.TabIndex = 3;
			this.b2.Text = "2";
			this.b2.UseVisualStyleBackColor = true;
			//
			//b1
			//
			this.b1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12.0f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(162));
			this.b1.Location = new System.Drawing.Point(8, 47);
			this.b1.Name = "b1";
			this.b1.Size = new System.Drawing.Size(62, 46);
			this.b1.TabIndex = 2;
			this.b1.Text = "1";
			this.b1.UseVisualStyleBackColor = true;
			//
			//pPin
			//
			this.pPin.Controls.Add(this.txtPin);
			this.pPin.Controls.Add(this.lblPin);
			this.pPin.Dock = System.Windows.Forms.DockStyle.Top;
			this.pPin.Location = new System.Drawing.Point(0, 0);
			this.pPin.Name = "pPin";
			this.pPin.Size = new System.Drawing.Size(214, 41);
			this.pPin.TabIndex = 1;
			//
			//txtPin
			//
			this.txtPin.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(162));
			this.txtPin.Location = new System.Drawing.Point(76, 3);
			this.txtPin.Name = "txtPin";
			this.txtPin.PasswordChar = '#';
			this.txtPin.ReadOnly = true;
			this.txtPin.Size = new System.Drawing.Size(126, 24);
			this.txtPin.TabIndex = 1;
			//
			//lblPin
			//
			this.lblPin.AutoSize = true;
			this.lblPin.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(162));
			this.lblPin.Location = new System.Drawing.Point(5, 9);
			this.lblPin.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblPin.Name = "lblPin";
			this.lblPin.Size = new System.Drawing.Size(73, 16);
			this.lblPin.TabIndex = 0;
			this.lblPin.Text = "Pin Kodu:";
			//
			//pSol
			//
			this.pSol.Controls.Add(this.picGecerli);
			this.pSol.Controls.Add(this.lblGecerli);
			this.pSol.Controls.Add(this.rbDetay);
			this.pSol.Controls.Add(this.Label2);
			this.pSol.Controls.Add(this.cboSer);
			this.pSol.Controls.Add(this.Label1);
			this.pSol.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pSol.Location = new System.Drawing.Point(0, 42);
			this.pSol.Name = "pSol";
			this.pSol.Size = new System.Drawing.Size(357, 345);
			this.pSol.TabIndex = 3;
			//
			//picGecerli
			//
			this.picGecerli.ErrorImage = ((System.Drawing.Image)resources.GetObject("picGecerli.ErrorImage"));
			this.picGecerli.Location = new System.Drawing.Point(16, 272);
			this.picGecerli.Name = "picGecerli";
			this.picGecerli.Size = new System.Drawing.Size(48, 48);
			this.picGecerli.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.picGecerli.TabIndex = 7;
			this.picGecerli.TabStop = false;
			//
			//lblGecerli
			//
			this.lblGecerli.AutoSize = true;
			this.lblGecerli.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(162));
			this.lblGecerli.Location = new System.Drawing.Point(71, 288);
			this.lblGecerli.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblGecerli.Name = "lblGecerli";
			this.lblGecerli.Size = new System.Drawing.Size(0, 16);
			this.lblGecerli.TabIndex = 6;
			//
			//rbDetay
			//
			this.rbDetay.Location = new System.Drawing.Point(16, 83);
			this.rbDetay.Name = "rbDetay";
			this.rbDetay.Size = new System.Drawing.Size(324, 183);
			this.rbDetay.TabIndex = 5;
			this.rbDetay.Text = "";
			//
			//Label2
			//
			this.Label2.AutoSize = true;
			this.Label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(162));
			this.Label2.Location = new System.Drawing.Point(13, 63);
			this.Label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.Label2.Name = "Label2";
			this.Label2.Size = new System.Drawing.Size(136, 16);
			this.Label2.TabIndex = 4;
			this.Label2.Text = "Sertifika Detayları:";
			//
			//cboSer
			//
			this.cboSer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboSer.FormattingEnabled = true;
			this.cboSer.Location = new System.Drawing.Point(16, 29);
			this.cboSer.Name = "cboSer";
			this.cboSer.Size = new System.Drawing.Size(324, 24);
			this.cboSer.TabIndex = 3;
			//
			//Label1
			//
			this.Label1.AutoSize = true;
			this.Label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(162));
			this.Label1.Location = new System.Drawing.Point(13, 9);
			this.Label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.Label1.Name = "Label1";
			this.Label1.Size = new System.Drawing.Size(160, 16);
			this.Label1.TabIndex = 2;
			this.Label1.Text = "İmzalayacak Sertifika:";
			//
			//frmPin
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(8.0f, 16.0f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnIptal;
			this.ClientSize = new System.Drawing.Size(571, 424);
			this.Controls.Add(this.pSol);
			this.Controls.Add(this.pSag);
			this.Controls.Add(this.pAlt);
			this.Controls.Add(this.pUst);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(162));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Margin = new System.Windows.Forms.Padding(4);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmPin";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Elektronik İmza İşlemi";
			this.pUst.ResumeLayout(false);
			this.pAlt.ResumeLayout(false);
			this.pSag.ResumeLayout(false);
			this.pSag.PerformLayout();
			this.pPin.ResumeLayout(false);
			this.pPin.PerformLayout();
			this.pSol.ResumeLayout(false);
			this.pSol.PerformLayout();
			((System.ComponentModel.ISupportInitialize)this.picGecerli).EndInit();
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Designer-style control properties: each setter is Synchronized and, where an event is
		/// handled, moves the handler from the old control instance to the new one.
		/// </summary>
		internal virtual System.Windows.Forms.Panel pUst {
			get { return _pUst; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _pUst = value; }
		}

		private System.Windows.Forms.Panel _pUst;

		internal virtual System.Windows.Forms.Label lblUyari {
			get { return _lblUyari; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _lblUyari = value; }
		}

		private System.Windows.Forms.Label _lblUyari;

		internal virtual System.Windows.Forms.Panel pAlt {
			get { return _pAlt; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _pAlt = value; }
		}

		private System.Windows.Forms.Panel _pAlt;

		internal virtual System.Windows.Forms.Panel pSag {
			get { return _pSag; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _pSag = value; }
		}

		private System.Windows.Forms.Panel _pSag;

		/// <summary>
		/// The same detach-then-attach pattern, so replacing bSil keeps exactly one Click handler
		/// on the current button.
		/// </summary>
		internal virtual System.Windows.Forms.Button bSil {
			get { return _bSil; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				EventHandler value_Click = bSil_Click;
				if (_bSil != null) {
					_bSil.Click -= value_Click;
				}
				_bSil = value;
				if (_bSil != null) {
					_bSil.Click += value_Click;
				}
			}
		}

		private System.Windows.Forms.Button _bSil;

		/// <summary>
		/// All ten digit buttons share b1_Click, which reads the digit from the button's Text. b10,
		/// labelled "0", therefore adds 0.
		/// </summary>
		internal virtual System.Windows.Forms.Button b10 {
			get { return _b10; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				EventHandler value_Click = b1_Click;
				if (_b10 != null) {
					_b10.Click -= value_Click;
				}
				_b10 = value;
				if (_b10 != null) {
					_b10.Click += value_Click;
				}
			}
		}

		private System.Windows.Forms.Button _b10;
		internal virtual System.Windows.Forms.Button b9 {
			get { return _b9; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				EventHandler value_Click = b1_Click;
				if (_b9 != null) {
					_b9.Click -= value_Click;
				}
				_b9 = value;
				if (_b9 != null) {
					_b9.Click += value_Click;
				}
			}
		}

		private System.Windows.Forms.Button _b9;

		internal virtual System.Windows.Forms.Button b8 {
			get { return _b8; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				EventHandler value_Click = b1_Click;
				if (_b8 != null) {
					_b8.Click -= value_Click;
				}
				_b8 = value;
				if (_b8 != null) {
					_b8.Click += value_Click;
				}
			}
		}

		private System.Windows.Forms.Button _b8;

		internal virtual System.Windows.Forms.Button b7 {
			get { return _b7; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				EventHandler value_Click = b1_Click;
				if (_b7 != null) {
					_b7.Click -= value_Click;
				}
				_b7 = value;
				if (_b7 != null) {
					_b7.Click += value_Click;
				}
			}
		}

		private System.Windows.Forms.Button _b7;

		internal virtual System.Windows.Forms.Button b6 {
			get { return _b6; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				EventHandler value_Click = b1_Click;
				if (_b6 != null) {
					_b6.Click -= value_Click;
				}
				_b6 = value;
				if (_b6 != null) {
					_b6.Click += value_Click;
				}
			}
		}

		private System.Windows.Forms.Button _b6;

		internal virtual System.Windows.Forms.Button b5 {
			get { return _b5; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				EventHandler value_Click = b1_Click;
				if (_b5 != null) {
					_b5.Click -= value_Click;
				}
				_b5 = value;
				if (_b5 != null) {
					_b5.Click += value_Click;
				}
			}
		}

		private System.Windows.Forms.Button _b5;

		internal virtual System.Windows.Forms.Button b4 {
			get { return _b4; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				EventHandler value_Click = b1_Click;
				if (_b4 != null) {
					_b4.Click -= value_Click;
				}
				_b4 = value;
				if (_b4 != null) {
					_b4.Click += value_Click;
				}
			}
		}

		private System.Windows.Forms.Button _b4;

		internal virtual System.Windows.Forms.Button b3 {
			get { return _b3; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				EventHandler value_Click = b1_Click;
				if (_b3 != null) {
					_b3.Click -= value_Click;
				}
				_b3 = value;
				if (_b3 != null) {
					_b3.Click += value_Click;
				}
			}
		}

		private System.Windows.Forms.Button _b3;

		internal virtual System.Windows.Forms.Button b2 {
			get { return _b2; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				EventHandler value_Click = b1_Click;
				if (_b2 != null) {
					_b2.Click -= value_Click;
				}
				_b2 = value;
				if (_b2 != null) {
					_b2.Click += value_Click;
				}
			}
		}

		private System.Windows.Forms.Button _b2;

		internal virtual System.Windows.Forms.Button b1 {
			get { return _b1; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				EventHandler value_Click = b1_Click;
				if (_b1 != null) {
					_b1.Click -= value_Click;
				}
				_b1 = value;
				if (_b1 != null) {
					_b1.Click += value_Click;
				}
			}
		}

		private System.Windows.Forms.Button _b1;

		internal virtual System.Windows.Forms.Panel pPin {
			get { return _pPin; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _pPin = value; }
		}

		private System.Windows.Forms.Panel _pPin;

		internal virtual System.Windows.Forms.TextBox txtPin {
			get { return _txtPin; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _txtPin = value; }
		}

		private System.Windows.Forms.TextBox _txtPin;

		internal virtual System.Windows.Forms.Label lblPin {
			get { return _lblPin; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _lblPin = value; }
		}

		private System.Windows.Forms.Label _lblPin;

		internal virtual System.Windows.Forms.Panel pSol {
			get { return _pSol; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _pSol = value; }
		}

		private System.Windows.Forms.Panel _pSol;

		internal virtual System.Windows.Forms.Label Label2 {
			get { return _Label2; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _Label2 = value; }
		}

		private System.Windows.Forms.Label _Label2;

		/// <summary>
		/// Every selection change goes to cboSer_SelectedIndexChanged, which revalidates the chosen
		/// certificate.
		/// </summary>
		internal virtual System.Windows.Forms.ComboBox cboSer {
			get { return _cboSer; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				EventHandler value_SelectedIndexChanged = cboSer_SelectedIndexChanged;
				if (_cboSer != null) {
					_cboSer.SelectedIndexChanged -= value_SelectedIndexChanged;
				}
				_cboSer = value;
				if (_cboSer != null) {
					_cboSer.SelectedIndexChanged += value_SelectedIndexChanged;
				}
			}
		}

		private System.Windows.Forms.ComboBox _cboSer;

		internal virtual System.Windows.Forms.Label Label1 {
			get { return _Label1; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _Label1 = value; }
		}

		private System.Windows.Forms.Label _Label1;

		/// <summary>
		/// btnIptal is also the form's CancelButton, so pressing Escape clicks it and the cancel is
		/// written to the result INI as well.
		/// </summary>
		internal virtual System.Windows.Forms.Button btnIptal {
			get { return _btnIptal; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				EventHandler value_Click = btnIptal_Click;
				if (_btnIptal != null) {
					_btnIptal.Click -= value_Click;
				}
				_btnIptal = value;
				if (_btnIptal != null) {
					_btnIptal.Click += value_Click;
				}
			}
		}

		private System.Windows.Forms.Button _btnIptal;

		/// <summary>
		/// Disabled in InitializeComponent. Only SertifikaDetay enables it, and only for a
		/// certificate that passes validation.
		/// </summary>
		internal virtual System.Windows.Forms.Button btnImza {
			get { return _btnImza; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				EventHandler value_Click = btnImza_Click;
				if (_btnImza != null) {
					_btnImza.Click -= value_Click;
				}
				_btnImza = value;
				if (_btnImza != null) {
					_btnImza.Click += value_Click;
				}
			}
		}

		private System.Windows.Forms.Button _btnImza;

		internal virtual System.Windows.Forms.RichTextBox rbDetay {
			get { return _rbDetay; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _rbDetay = value; }
		}

		private System.Windows.Forms.RichTextBox _rbDetay;

		internal virtual System.Windows.Forms.Label lblDurum {
			get { return _lblDurum; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _lblDurum = value; }
		}

		private System.Windows.Forms.Label _lblDurum;

		internal virtual System.Windows.Forms.PictureBox picGecerli {
			get { return _picGecerli; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _picGecerli = value; }
		}

		private System.Windows.Forms.PictureBox _picGecerli;

		internal virtual System.Windows.Forms.Label lblGecerli {
			get { return _lblGecerli; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _lblGecerli = value; }
		}

		private System.Windows.Forms.Label _lblGecerli;

		/// <summary>
		/// Toggling the box writes the keyboard-entry choice to the result INI and switches txtPin
		/// between masked keypad mode and typed mode.
		/// </summary>
		internal virtual System.Windows.Forms.CheckBox chkSerbest {
			get { return _chkSerbest; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				EventHandler value_CheckedChanged = chkSerbest_CheckedChanged;
				if (_chkSerbest != null) {
					_chkSerbest.CheckedChanged -= value_CheckedChanged;
				}
				_chkSerbest = value;
				if (_chkSerbest != null) {
					_chkSerbest.CheckedChanged += value_CheckedChanged;
				}
			}
		}

		private System.Windows.Forms.CheckBox _chkSerbest;
		/// <summary>
		/// Runs on every close, including the Close calls inside frmPin_Load, so a card session
		/// opened during load is always closed here.
		/// </summary>
		private void frmPin_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			if (SessionOpen) {
				bsc.closeSession();
				SessionOpen = false;
			}
		}

		/// <summary>
		/// Supports two entry modes. With InputFiles preset, results go beside the first file and
		/// certificates are listed at once. Otherwise the first command-line argument must name a
		/// job INI whose islemkodu passes modDrasaRex.KodDogrula, and its "tur" value selects
		/// signing or verification. Any path that sets bRet false closes the form as soon as
		/// loading finishes.
		/// </summary>
		private void frmPin_Load(object sender, System.EventArgs e)
		{

			int j;

			modDrasaRex.IniFile iniDosya;
			var bRet = true;

			if (InputFiles != null) { // Imza.Imzala (COM) gave the card type and files: results go beside the files
				// Only the first file's folder is used, so the array needs at least one element.
				modDrasaRex.tmpDir = new FileInfo(InputFiles[0]).DirectoryName;
				iniSonuc = new modDrasaRex.IniFile(modDrasaRex.tmpDir + "\\imzasonuc.ini");
				txtPin.Tag = "";
				SertifikaDoldur();
				return;
			}
			ReadOnlyCollection<string> cmdArgs = MyProject.Application.CommandLineArgs;
			if (cmdArgs.Count > 0) {
				setLicence();
				txtPin.Tag = "";
				txtPin.Text = "";

				// Any extra command-line argument turns on the step-by-step debug message boxes.
				if (cmdArgs.Count > 1) {
					MessageBox.Show(Conversions.ToString(cmdArgs.Count));
					bDebug = true;
				}
				if (File.Exists(cmdArgs[0])) {
					if (cmdArgs.Count > 1)
						MessageBox.Show(cmdArgs[0]);
					FileInfo fileInfo = new FileInfo(cmdArgs[0]);
					iniDosya = new modDrasaRex.IniFile(cmdArgs[0]);
					modDrasaRex.tmpDir = fileInfo.DirectoryName;

					if (modDrasaRex.KodDogrula(iniDosya.ReadValue("imza", "islemkodu"))) {
						string cServis = iniDosya.ReadValue("imza", "tur");
						if (cmdArgs.Count > 1)
							MessageBox.Show(cServis);
						switch (cServis) {
							case "imza":
								this.str5070 = iniDosya.ReadValue("5070", "metin");
								this.img1IHeight = Conversions.ToInteger(iniDosya.ReadValue("5070", "iheight"));
								this.img1IWidth = Conversions.ToInteger(iniDosya.ReadValue("5070", "iwidth"));
								this.l = Conversions.ToInteger(iniDosya.ReadValue("5070", "l"));
								this.t = Conversions.ToInteger(iniDosya.ReadValue("5070", "t"));
								this.r = Conversions.ToInteger(iniDosya.ReadValue("5070", "r"));
								this.B = Conversions.ToInteger(iniDosya.ReadValue("5070", "b"));
								iniSonuc = new modDrasaRex.IniFile(modDrasaRex.tmpDir + "\\imzasonuc.ini");
								iniSonuc.WriteValue("imza", "sonuc", "");
								// Setting Checked raises chkSerbest_CheckedChanged whenever the
								// value changes. That handler writes the flag back and copies the
								// still-empty txtPin.Tag into txtPin.Text.
								if (iniSonuc.ReadValue("imza", "serbest") == "yes") {
									chkSerbest.Checked = true;
								} else {
									chkSerbest.Checked = false;
								}
								mCertSerialNumber = iniSonuc.ReadValue("imza", "serino");
								// The stored PIN is reused only when sontar is at most 15 minutes
								// old. An unreadable sontar becomes 2000-01-01 and is always too
								// old. Example: saved at 10:00 and now 10:14 gives 14, so it is
								// reused; at 10:20 it is not.
								string cPWD = iniSonuc.ReadValue("imza", "serino2");
								if (cPWD.Length > 0) {
									DateTime sonTar;
									if (!DateTime.TryParse(iniSonuc.ReadValue("imza", "sontar"), out sonTar)) {
										sonTar = Conversions.ToDate("2000-01-01");
									}
									if (DateAndTime.DateDiff(DateInterval.Minute, sonTar, DateTime.Now) <= 15) {
										txtPin.Tag = modDrasaRex.Decrypt(cPWD);
										if (chkSerbest.Checked == false) {
											// In keypad mode the PIN stays hidden: a six-character
											// PIN shows as "******".
											txtPin.Text = Strings.StrDup(txtPin.Tag.ToString().Length, "*");
											chkSerbest.Checked = false;
										} else {
											chkSerbest.Checked = true;
											txtPin.Text = Conversions.ToString(txtPin.Tag);
										}
									}
								}
								KartTuru = iniDosya.ReadValue("imza", "kart");
								if (cmdArgs.Count > 1)
									MessageBox.Show(KartTuru);
								int cCount = 0;
								// dosyasay=2 reads dosya1 and dosya2 into indexes 0 and 1. A
								// non-numeric value leaves cCount at 0, which closes the form
								// below.
								if (int.TryParse(iniDosya.ReadValue("imza", "dosyasay"), out cCount)) {
									this.InputFiles = new string[cCount - 1 + 1];
									j = 0;
									var loopTo = cCount - 1;
									for (j = 0; j <= loopTo; j++) {
										this.InputFiles[j] = iniDosya.ReadValue("imza", "dosya" + Conversions.ToString(j + 1));
									}
								}
								if (cmdArgs.Count > 1)
									MessageBox.Show(Conversions.ToString(cCount));
								if (cCount > 0) {
									if (cmdArgs.Count > 1)
										MessageBox.Show("Sertifikadoldur başla");
									SertifikaDoldur();
									if (cmdArgs.Count > 1)
										MessageBox.Show("Sertifikadoldur bit");
								} else {
									bRet = false;
								}
								break;
							// Verification writes to dogrulasonuc.ini rather than imzasonuc.ini.
							// The form always closes afterwards, whatever Dogrula returns.
							case "dogrula":
								iniSonuc = new modDrasaRex.IniFile(modDrasaRex.tmpDir + "\\dogrulasonuc.ini");
								iniSonuc.WriteValue("imza", "sonuc", "");
								string cDosya = iniDosya.ReadValue("imza", "dosya");
								if (cmdArgs.Count > 1)
									MessageBox.Show(cDosya);
								if (File.Exists(cDosya)) {
									if (cmdArgs.Count > 1)
										MessageBox.Show("Dosya Mevcut");
									if (modDrasaRex.Dogrula(cDosya, iniDosya.ReadValue("imza", "extract") == "yes")) {
									}
								} else {
									if (cmdArgs.Count > 1)
										MessageBox.Show("Dosya Bulunamadı");
								}
								bRet = false;
								break;
							default:
								bRet = false;
								break;
						}
					} else {
						if (cmdArgs.Count > 1)
							MessageBox.Show("Kod Doğrulama Hatası !");
						bRet = false;
					}
				} else {
					bRet = false;
				}

			} else {
				bRet = false;
			}

			// On these paths the form closes without any message unless debug mode is on.
			if (!bRet) {
				Close();
				return;
			}
		}

		/// <summary>
		/// Fires on every selection change, including the first one set by SertifikaDoldur.
		/// </summary>
		private void cboSer_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			CertComboItem cbo = (CertComboItem)cboSer.SelectedItem;
			SertifikaDetay(cbo.CertValue);
		}

		/// <summary>
		/// Lists the issuer's O field, validity dates and serial in rbDetay, then runs
		/// modDrasaRex.validateCert at the current UTC time; an empty result means valid. A valid
		/// certificate enables signing and supplies the serial and owner later used by
		/// NitelikliEkle and the result INI. If reading the certificate throws, only a message is
		/// shown and btnImza keeps its previous state.
		/// </summary>
		private void SertifikaDetay(ECertificate c)
		{

			this.rbDetay.Clear();
			try {
				this.AddRowRich("Üretici", modDrasaRex.ParseAndGet("O", c.getIssuer().stringValue()));
				this.AddRowRich("Başlangıç tarihi", c.getNotBefore().ToString());
				this.AddRowRich("Bitiş tarihi", c.getNotAfter().ToString());
				this.AddRowRich("Seri No", c.getSerialNumber().ToString());
				string cSonuc = modDrasaRex.validateCert(c, DateTime.UtcNow);
				if (cSonuc == "") {
					this.btnImza.Enabled = true;
					this.mCertSerialNumber = c.getSerialNumber().ToString();
					this.mCertOwner = modDrasaRex.ParseAndGet("CN", c.asX509Certificate2().Subject);
					this.picGecerli.Image = global::DrasaRex.My.Resources.Resources.certOK;
					this.lblGecerli.Text = "Sertifika Geçerli";
					this.lblGecerli.ForeColor = System.Drawing.Color.DarkGreen;
				} else {
					this.mCertSerialNumber = "";
					this.mCertOwner = "";
					this.btnImza.Enabled = false;
					this.picGecerli.Image = global::DrasaRex.My.Resources.Resources.certBroken;
					this.lblGecerli.Text = "Sertifika Geçersiz";
					this.lblGecerli.ForeColor = System.Drawing.Color.Red;
					MessageBox.Show(cSonuc);
				}
			} catch (Exception ex) {
				MessageBox.Show("Sertifika detayları okunamadı ! Sertifika kilitlenmiş olabilir ! Hata: " + ex.Message);
			}

		}

		/// <summary>
		/// Appends one "title: value" row, with the title in blue and the value in black. A line
		/// break goes before every row except the first. Example: an empty box plus ("Seri No",
		/// "12") gives "Seri No: 12", and the next row starts on a new line.
		/// </summary>
		private void AddRowRich(string Baslik, string Deger)
		{

			if (Strings.Len(rbDetay.Text) > 0) {
				// Moving the caret to the end and then setting SelectedText inserts at the end
				// using the current SelectionColor. That is why the position is reset before each
				// piece.
				rbDetay.SelectionStart = Strings.Len(rbDetay.Text);
				rbDetay.SelectedText = "\r\n";
			}

			rbDetay.SelectionStart = Strings.Len(rbDetay.Text);
			rbDetay.SelectionColor = System.Drawing.Color.Blue;
			rbDetay.SelectedText = Baslik + ": ";

			rbDetay.SelectionStart = Strings.Len(rbDetay.Text);
			rbDetay.SelectionColor = System.Drawing.Color.Black;
			rbDetay.SelectedText = Deger;
			rbDetay.Refresh();

		}

		/// <summary>
		/// Records the cancel both in modDrasaRex.strSonuc and in the result INI before closing.
		/// </summary>
		private void btnIptal_Click(object sender, System.EventArgs e)
		{
			modDrasaRex.strSonuc = "İPTAL";
			iniSonuc.WriteValue("imza", "sonuc", "İPTAL");
			Close();
		}

		/// <summary>
		/// Sign reads the PIN only from txtPin.Tag, so in keyboard mode the typed text is copied
		/// there first. OK is written and the form closes only when Sign succeeds; otherwise the
		/// form stays open for another try.
		/// </summary>
		private void btnImza_Click(object sender, System.EventArgs e)
		{
			if (chkSerbest.Checked == true) {
				txtPin.Tag = txtPin.Text;
			}
			if (txtPin.Tag.ToString().Length > 0) {
				if (Sign() == true) {
					modDrasaRex.strSonuc = "OK";
					iniSonuc.WriteValue("imza", "sonuc", "OK");
					Close();
				}
			} else {
				MessageBox.Show("Lütfen Pin Kodunu Tuşlayınız !");
			}
		}

		/// <summary>
		/// Each press appends "X" to the visible text, which PasswordChar shows as '#', and the
		/// real digit to Tag. ConcatenateObject turns "12" plus 3 into "123".
		/// </summary>
		private void b1_Click(object sender, System.EventArgs e)
		{
			Button cBut = (Button)sender;
			int i = int.Parse(cBut.Text);
			txtPin.Text = txtPin.Text + "X";
			txtPin.Tag = Operators.ConcatenateObject(txtPin.Tag, i);
		}

		private void bSil_Click(object sender, System.EventArgs e)
		{
			// Removes the last character from both Text and Tag so the mask length keeps matching
			// the PIN length.
			if (txtPin.Tag.ToString().Length > 0) {
				txtPin.Text = txtPin.Text.Remove(txtPin.Text.Length - 1, 1);
				txtPin.Tag = txtPin.Tag.ToString().Remove(txtPin.Tag.ToString().Length - 1, 1);
			}
		}

		/// <summary>
		/// Logs in with the PIN held in Tag. A LoginException clears the PIN and warns about a
		/// final try or a locked card. After a successful login, every input file gets its own CMS
		/// BES signature using the selected certificate with RSA-SHA256. All signatures share one
		/// signing-time attribute, and pre-signing certificate validation is turned off. Returns
		/// true only when login and every addSigner call succeed, and writes the outcome to the
		/// result INI.
		/// </summary>
		public bool Sign()
		{

			var bSonIm = false;
			bool bTst = false;
			int i = 0;

			lblDurum.Text = "";

			try {
				bsc.login(txtPin.Tag.ToString());
				bTst = true;
			} catch (tr.gov.galrebex.renvevik.esya.api.smartcard.pkcs11.LoginException e) {
				txtPin.Tag = "";
				txtPin.Text = "";

				MessageBox.Show(e.Message);
				if (e.isFinalTry())
					MessageBox.Show("Lütfen dikkat ! Son bir pin deneme hakkına sahipsiniz. Pin kodunu yine hatalı girerseniz kartınız kilitlenecektir.");
				if (e.isPinLocked())
					MessageBox.Show("Hatalı pin girişlerinden dolayı kartınız kilitlenmiş durumdadır. Lütfen elektronik imza kartını aldığınız kuruluş ile irtibata geçiniz.");
			}

			if (bTst == true) {

				Cursor = Cursors.WaitCursor;

				this.SignTime = DateTime.UtcNow;
				lblDurum.Text = "İmzalama İşlemi Devam Ediyor. Lütfen Bekleyiniz...";
				lblDurum.ForeColor = System.Drawing.SystemColors.ControlText;
				lblDurum.Refresh();

				tr.gov.galrebex.renvevik.esya.api.cmssignature.ISignable dataToSign;
				FileInfo fileClass;
				byte[] contentBytes;
				BaseSigner baseSigner;
				tr.gov.galrebex.renvevik.esya.api.cmssignature.validation.CertificateValidationException certValEx;
				byte[] signature;

				List<IAttribute> signingTimeAttributes = new List<IAttribute>();
				signingTimeAttributes.Add(new SigningTimeAttr(SignTime));

				//sertifika doğrulanıyor
				Dictionary<string, object> parameters = new Dictionary<string, object>();
				ValidationPolicy policy = modDrasaRex.GetPolicy();
				parameters[global::tr.gov.galrebex.renvevik.esya.api.cmssignature.attribute.EParameters.P_CERT_VALIDATION_POLICY] = policy;
				parameters[tr.gov.galrebex.renvevik.esya.api.cmssignature.attribute.EParameters.P_VALIDATE_CERTIFICATE_BEFORE_SIGNING] = false;

				string strSignedFile;
				for (i = 0; i <= InputFiles.Length - 1; i++) {
					strSignedFile = InputFiles[i];
					// Only the last file is stamped. Because stamping happens before its bytes are
					// read, that file's signature covers the rewritten PDF.
					if (i == InputFiles.Length - 1)
						NitelikliEkle(strSignedFile);

					fileClass = new FileInfo(strSignedFile);
					this.AddRowRich("İmzalanan Dosya:", fileClass.Name);

					//İmzalancak dosya oluşturuluyor
					contentBytes = AsnIO.dosyadanOKU(strSignedFile);

					dataToSign = new SignableByteArray(contentBytes);
					BaseSignedData sd = new BaseSignedData();
					sd.addContent(dataToSign);

					var addSignerSuccessful = true;

					// The selection is read again for each file but does not change while this
					// loop runs.
					CertComboItem cbo = (CertComboItem)cboSer.SelectedItem;
					mSignatureCert = cbo.CertValue;

					baseSigner = bsc.getSigner(this.mSignatureCert, Algorithms.SIGNATURE_RSA_SHA256);

					try {
						//signatureCertificate it should be the same certificate as in the smart card 
						sd.addSigner(ESignatureType.TYPE_BES, mSignatureCert, baseSigner, signingTimeAttributes, parameters);

					} catch (tr.gov.galrebex.renvevik.esya.api.cmssignature.validation.CertificateValidationException ex) {
						certValEx = ex;
						lblDurum.Text = certValEx.getCertStatusInfo().getDetailedMessage();
						lblDurum.ForeColor = System.Drawing.Color.Red;
						MessageBox.Show(lblDurum.Text);
						addSignerSuccessful = false;
						// One rejected certificate makes the whole call report failure, yet the
						// loop continues, and .imz files already written for earlier inputs stay
						// on disk.
						bTst = false;
					}

					if (addSignerSuccessful == true) {
						signature = sd.getEncoded();
						// Example: an input named doc.pdf produces doc.pdf.imz in
						// modDrasaRex.tmpDir.
						AsnIO.dosyayaz(signature, modDrasaRex.tmpDir + "\\" + fileClass.Name + ".imz");
					}

				}

				bsc.logout();

				Cursor = Cursors.Default;

			} else {
				// After a failed login the stored serial and PIN are cleared, so the next run
				// cannot reuse them.
				iniSonuc.WriteValue("imza", "serino", "");
				iniSonuc.WriteValue("imza", "serino2", "");
			}
			if (bTst == true) {
				lblDurum.Text = "İmzalama İşlemi Başarılı.";

				// On success the result INI gets the certificate serial, owner, signing time in
				// local time, and sontar set to now. sontar is the timestamp frmPin_Load checks
				// before reusing a PIN.
				iniSonuc.WriteValue("imza", "serino", mSignatureCert.getSerialNumber().ToString());
				iniSonuc.WriteValue("imza", "serino2", "");
				iniSonuc.WriteValue("imza", "sontar", DateTime.Now.ToString());
				iniSonuc.WriteValue("imza", "imzatar", this.SignTime.ToLocalTime().ToString());
				iniSonuc.WriteValue("imza", "owner", mCertOwner);
				bSonIm = true;
			} else {
				iniSonuc.WriteValue("imza", "serino", "");
				iniSonuc.WriteValue("imza", "serino2", "");
				iniSonuc.WriteValue("imza", "owner", "");

				lblDurum.Text = "İmzalama İşlemi Başarısız !";
				lblDurum.ForeColor = System.Drawing.Color.Red;
			}

			return bSonIm;
		}

		/// <summary>
		/// A local IniFile on tmpDir\imzasonuc.ini stores the keyboard-entry choice; it hides the
		/// iniSonuc field inside this method. Checking shows Tag in plain text and allows typing.
		/// Unchecking clears only the visible text and leaves Tag as it was, so later keypad
		/// presses append to the digits already held there.
		/// </summary>
		private void chkSerbest_CheckedChanged(object sender, System.EventArgs e)
		{
			modDrasaRex.IniFile iniSonuc;
			iniSonuc = new modDrasaRex.IniFile(modDrasaRex.tmpDir + "\\imzasonuc.ini");
			if (chkSerbest.Checked == true) {
				iniSonuc.WriteValue("imza", "serbest", "yes");
				txtPin.Text = Conversions.ToString(txtPin.Tag);
				txtPin.ReadOnly = false;
				txtPin.Focus();
			} else {
				iniSonuc.WriteValue("imza", "serbest", "");
				txtPin.Text = "";
				txtPin.ReadOnly = true;
			}
		}

		private void Button1_Click(object sender, System.EventArgs e)
		{
			btnImza.Enabled = true;
		}
	}
}
