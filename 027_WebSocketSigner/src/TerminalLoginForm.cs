/*
 * Lets the user pick a card and a certificate on it and type a PIN, then hands the two list
 * positions and the PIN to the ESignerManager singleton. The card list is filled once, when the
 * form is built. Each change of card refills the certificate list for that card. Because OK passes
 * list indexes rather than names, both lists must keep the order in which the manager returned
 * them.
 */
using System;
using System.Windows.Forms;
using ESigner;

namespace WebSocketSigner
{
    /// <summary>
    /// Asks for the card (terminal), the certificate on it and the PIN when a signing starts without a chosen
    /// certificate; OK selects them in 005's ESignerManager (logged-in selection), Cancel leaves it not ready.
    /// </summary>
    public partial class TerminalLoginForm : Form
    {
        public TerminalLoginForm(Form owner)
        {
            InitializeComponent();
            cmbTerminal.Items.AddRange(ESignerManager.GetInstance().GetTerminalNames().ToArray());
            // Setting SelectedIndex raises cmbTerminal_SelectedIndexChanged, which is wired in
            // InitializeComponent, so the first card's certificates load here. With no cards, both
            // lists stay empty and OK only shows the warning.
            if (cmbTerminal.Items.Count > 0)
                cmbTerminal.SelectedIndex = 0;
        }

        private void cmbTerminal_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing first keeps the certificates of the previous card out, so that certificate
            // indexes match the manager's list for the newly chosen card.
            cmbCertificate.Items.Clear();
            cmbCertificate.Items.AddRange(ESignerManager.GetInstance().GetTerminalCertificateNames(cmbTerminal.SelectedIndex).ToArray());
            if (cmbCertificate.Items.Count > 0)
                cmbCertificate.SelectedIndex = 0;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // The PIN is only checked for being non-empty. On any gap, the form stays open.
            if (cmbTerminal.SelectedIndex < 0 || cmbCertificate.SelectedIndex < 0 || txtPin.Text.Length == 0)
            {
                MessageBox.Show(this, "Kart, sertifika ve şifre seçiniz.", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // DialogResult is set only after SelectCertificate returns, so if it throws, the form
            // is left open without an OK result.
            ESignerManager.GetInstance().SelectCertificate(cmbTerminal.SelectedIndex, cmbCertificate.SelectedIndex, txtPin.Text);
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Esc reaches this handler too, through CancelButton, just as Enter reaches btnOk_Click
        /// through AcceptButton.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.cmbTerminal = new System.Windows.Forms.ComboBox();
            this.cmbCertificate = new System.Windows.Forms.ComboBox();
            this.txtPin = new System.Windows.Forms.TextBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Text = "Kart";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 45);
            this.label2.Name = "label2";
            this.label2.Text = "Sertifika";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 75);
            this.label3.Name = "label3";
            this.label3.Text = "Şifre";
            // 
            // cmbTerminal
            // 
            this.cmbTerminal.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTerminal.Location = new System.Drawing.Point(80, 12);
            this.cmbTerminal.Name = "cmbTerminal";
            this.cmbTerminal.Size = new System.Drawing.Size(290, 21);
            this.cmbTerminal.TabIndex = 0;
            this.cmbTerminal.SelectedIndexChanged += new System.EventHandler(this.cmbTerminal_SelectedIndexChanged);
            // 
            // cmbCertificate
            // 
            this.cmbCertificate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCertificate.Location = new System.Drawing.Point(80, 42);
            this.cmbCertificate.Name = "cmbCertificate";
            this.cmbCertificate.Size = new System.Drawing.Size(290, 21);
            this.cmbCertificate.TabIndex = 1;
            // 
            // txtPin
            // 
            this.txtPin.Location = new System.Drawing.Point(80, 72);
            this.txtPin.Name = "txtPin";
            this.txtPin.PasswordChar = '*';
            this.txtPin.Size = new System.Drawing.Size(150, 20);
            this.txtPin.TabIndex = 2;
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(214, 105);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 3;
            this.btnOk.Text = "Tamam";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(295, 105);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "İptal";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // TerminalLoginForm
            // 
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(384, 140);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.txtPin);
            this.Controls.Add(this.cmbCertificate);
            this.Controls.Add(this.cmbTerminal);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "TerminalLoginForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Akıllı Kart Girişi";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cmbTerminal;
        private System.Windows.Forms.ComboBox cmbCertificate;
        private System.Windows.Forms.TextBox txtPin;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
    }
}
