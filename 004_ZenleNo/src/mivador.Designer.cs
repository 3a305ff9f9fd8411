using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZenleNo
{
    partial class mivador
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblInfo = new System.Windows.Forms.Label();
            this.cmbTerminals = new System.Windows.Forms.ComboBox();
            this.lblCertificate = new System.Windows.Forms.Label();
            this.txtPin = new System.Windows.Forms.TextBox();
            this.pnlKeypad = new System.Windows.Forms.FlowLayoutPanel();
            this.btnClear = new ZenleNo.UIExtensions.MivaDorButton();
            this.txtCode = new System.Windows.Forms.TextBox();
            this.btnSign = new ZenleNo.UIExtensions.MivaDorButton();
            this.btnProxy = new ZenleNo.UIExtensions.MivaDorButton();
            this.lblStatus = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblInfo
            // 
            this.lblInfo.ForeColor = System.Drawing.ColorTranslator.FromHtml(Constants.textColor);
            this.lblInfo.Location = new System.Drawing.Point(12, 9);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(360, 32);
            this.lblInfo.TabIndex = 0;
            this.lblInfo.Text = Constants.infoText;
            // 
            // cmbTerminals
            // 
            this.cmbTerminals.DisplayMember = "Name";
            this.cmbTerminals.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTerminals.Location = new System.Drawing.Point(12, 48);
            this.cmbTerminals.Name = "cmbTerminals";
            this.cmbTerminals.Size = new System.Drawing.Size(360, 21);
            this.cmbTerminals.TabIndex = 1;
            this.cmbTerminals.SelectedIndexChanged += new System.EventHandler(this.cmbTerminals_SelectedIndexChanged);
            // 
            // lblCertificate
            // 
            this.lblCertificate.ForeColor = System.Drawing.ColorTranslator.FromHtml(Constants.textColor);
            this.lblCertificate.Location = new System.Drawing.Point(12, 74);
            this.lblCertificate.Name = "lblCertificate";
            this.lblCertificate.Size = new System.Drawing.Size(360, 20);
            this.lblCertificate.TabIndex = 2;
            // 
            // txtPin
            // 
            this.txtPin.Location = new System.Drawing.Point(12, 100);
            this.txtPin.Name = "txtPin";
            this.txtPin.PasswordChar = '*';
            this.txtPin.ReadOnly = true;
            this.txtPin.Size = new System.Drawing.Size(130, 20);
            this.txtPin.TabIndex = 3;
            // 
            // pnlKeypad
            // 
            this.pnlKeypad.BackColor = System.Drawing.ColorTranslator.FromHtml(Constants.keypadBackColor);
            this.pnlKeypad.Location = new System.Drawing.Point(12, 126);
            this.pnlKeypad.Name = "pnlKeypad";
            this.pnlKeypad.Size = new System.Drawing.Size(114, 148);
            this.pnlKeypad.TabIndex = 4;
            // 
            // btnClear
            // 
            this.btnClear.Location = new System.Drawing.Point(148, 98);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(60, 24);
            this.btnClear.TabIndex = 5;
            this.btnClear.Text = "SİL";
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // txtCode
            // 
            this.txtCode.Location = new System.Drawing.Point(242, 100);
            this.txtCode.MaxLength = 6;
            this.txtCode.Name = "txtCode";
            this.txtCode.Size = new System.Drawing.Size(130, 20);
            this.txtCode.TabIndex = 6;
            // 
            // btnSign
            // 
            this.btnSign.Location = new System.Drawing.Point(242, 212);
            this.btnSign.Name = "btnSign";
            this.btnSign.Size = new System.Drawing.Size(130, 28);
            this.btnSign.TabIndex = 7;
            this.btnSign.Text = "İMZALA";
            this.btnSign.Click += new System.EventHandler(this.btnSign_Click);
            // 
            // btnProxy
            // 
            this.btnProxy.Location = new System.Drawing.Point(242, 246);
            this.btnProxy.Name = "btnProxy";
            this.btnProxy.Size = new System.Drawing.Size(130, 28);
            this.btnProxy.TabIndex = 8;
            this.btnProxy.Text = "PROXY";
            this.btnProxy.Click += new System.EventHandler(this.btnProxy_Click);
            // 
            // lblStatus
            // 
            this.lblStatus.ForeColor = System.Drawing.ColorTranslator.FromHtml(Constants.textColor);
            this.lblStatus.Location = new System.Drawing.Point(12, 282);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(360, 20);
            this.lblStatus.TabIndex = 9;
            // 
            // mivador
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.ColorTranslator.FromHtml(Constants.mainBackColor);
            this.ClientSize = new System.Drawing.Size(384, 310);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.btnProxy);
            this.Controls.Add(this.btnSign);
            this.Controls.Add(this.txtCode);
            this.Controls.Add(this.btnClear);
            this.Controls.Add(this.pnlKeypad);
            this.Controls.Add(this.txtPin);
            this.Controls.Add(this.lblCertificate);
            this.Controls.Add(this.cmbTerminals);
            this.Controls.Add(this.lblInfo);
            this.Name = "mivador";
            this.Text = "ZenleNo";
            this.Load += new System.EventHandler(this.mivador_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.mivador_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.ComboBox cmbTerminals;
        private System.Windows.Forms.Label lblCertificate;
        private System.Windows.Forms.TextBox txtPin;
        private System.Windows.Forms.FlowLayoutPanel pnlKeypad;
        private ZenleNo.UIExtensions.MivaDorButton btnClear;
        private System.Windows.Forms.TextBox txtCode;
        private ZenleNo.UIExtensions.MivaDorButton btnSign;
        private ZenleNo.UIExtensions.MivaDorButton btnProxy;
        private System.Windows.Forms.Label lblStatus;
    }
}
