using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZenleNo
{
    partial class Proxy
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
            this.chkUseProxy = new System.Windows.Forms.CheckBox();
            this.lblProxyAddress = new System.Windows.Forms.Label();
            this.lblProxyPort = new System.Windows.Forms.Label();
            this.txtProxyAddress = new System.Windows.Forms.TextBox();
            this.txtProxyPort = new System.Windows.Forms.TextBox();
            this.chkUseProxyUser = new System.Windows.Forms.CheckBox();
            this.lblUserName = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.txtProxyUserName = new System.Windows.Forms.TextBox();
            this.txtProxyPassword = new System.Windows.Forms.TextBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.lblProxyByPassList = new System.Windows.Forms.Label();
            this.txtProxyBypassList = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // chkUseProxy
            // 
            this.chkUseProxy.AutoSize = true;
            this.chkUseProxy.Location = new System.Drawing.Point(13, 24);
            this.chkUseProxy.Name = "chkUseProxy";
            this.chkUseProxy.Size = new System.Drawing.Size(84, 17);
            this.chkUseProxy.TabIndex = 0;
            this.chkUseProxy.Text = "Proxy Kullan";
            this.chkUseProxy.UseVisualStyleBackColor = true;
            this.chkUseProxy.CheckedChanged += new System.EventHandler(this.chkUseProxy_CheckedChanged);
            // 
            // lblProxyAddress
            // 
            this.lblProxyAddress.AutoSize = true;
            this.lblProxyAddress.Location = new System.Drawing.Point(55, 48);
            this.lblProxyAddress.Name = "lblProxyAddress";
            this.lblProxyAddress.Size = new System.Drawing.Size(65, 13);
            this.lblProxyAddress.TabIndex = 1;
            this.lblProxyAddress.Text = "Proxy Adresi";
            // 
            // lblProxyPort
            // 
            this.lblProxyPort.AutoSize = true;
            this.lblProxyPort.Location = new System.Drawing.Point(55, 74);
            this.lblProxyPort.Name = "lblProxyPort";
            this.lblProxyPort.Size = new System.Drawing.Size(61, 13);
            this.lblProxyPort.TabIndex = 2;
            this.lblProxyPort.Text = "Proxy Portu";
            // 
            // txtProxyAddress
            // 
            this.txtProxyAddress.Location = new System.Drawing.Point(236, 45);
            this.txtProxyAddress.Name = "txtProxyAddress";
            this.txtProxyAddress.Size = new System.Drawing.Size(242, 20);
            this.txtProxyAddress.TabIndex = 3;
            // 
            // txtProxyPort
            // 
            this.txtProxyPort.Location = new System.Drawing.Point(236, 71);
            this.txtProxyPort.Name = "txtProxyPort";
            this.txtProxyPort.Size = new System.Drawing.Size(66, 20);
            this.txtProxyPort.TabIndex = 4;
            // 
            // chkUseProxyUser
            // 
            this.chkUseProxyUser.AutoSize = true;
            this.chkUseProxyUser.Location = new System.Drawing.Point(59, 129);
            this.chkUseProxyUser.Name = "chkUseProxyUser";
            this.chkUseProxyUser.Size = new System.Drawing.Size(170, 17);
            this.chkUseProxyUser.TabIndex = 5;
            this.chkUseProxyUser.Text = "Kullanıcı Yetkilendirmesi Kullan";
            this.chkUseProxyUser.UseVisualStyleBackColor = true;
            this.chkUseProxyUser.CheckedChanged += new System.EventHandler(this.chkUseProxyUser_CheckedChanged);
            // 
            // lblUserName
            // 
            this.lblUserName.AutoSize = true;
            this.lblUserName.Location = new System.Drawing.Point(85, 163);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Size = new System.Drawing.Size(93, 13);
            this.lblUserName.TabIndex = 6;
            this.lblUserName.Text = "Proxy Kullanıcı Adı";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(85, 190);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(106, 13);
            this.label1.TabIndex = 7;
            this.label1.Text = "Proxy Kullanıcı Şifresi";
            // 
            // txtProxyUserName
            // 
            this.txtProxyUserName.Location = new System.Drawing.Point(236, 160);
            this.txtProxyUserName.Name = "txtProxyUserName";
            this.txtProxyUserName.Size = new System.Drawing.Size(162, 20);
            this.txtProxyUserName.TabIndex = 8;
            // 
            // txtProxyPassword
            // 
            this.txtProxyPassword.Location = new System.Drawing.Point(236, 186);
            this.txtProxyPassword.Name = "txtProxyPassword";
            this.txtProxyPassword.PasswordChar = '*';
            this.txtProxyPassword.Size = new System.Drawing.Size(162, 20);
            this.txtProxyPassword.TabIndex = 9;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(614, 227);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 10;
            this.btnCancel.Text = "İPTAL";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(695, 227);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 11;
            this.btnSave.Text = "KAYDET";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // lblProxyByPassList
            // 
            this.lblProxyByPassList.AutoSize = true;
            this.lblProxyByPassList.Location = new System.Drawing.Point(55, 100);
            this.lblProxyByPassList.Name = "lblProxyByPassList";
            this.lblProxyByPassList.Size = new System.Drawing.Size(175, 13);
            this.lblProxyByPassList.TabIndex = 12;
            this.lblProxyByPassList.Text = "Proxy Bypass Listesi(virgülle ayırınız)";
            // 
            // txtProxyBypassList
            // 
            this.txtProxyBypassList.Location = new System.Drawing.Point(236, 97);
            this.txtProxyBypassList.Name = "txtProxyBypassList";
            this.txtProxyBypassList.Size = new System.Drawing.Size(540, 20);
            this.txtProxyBypassList.TabIndex = 13;
            // 
            // Proxy
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(782, 262);
            this.Controls.Add(this.txtProxyBypassList);
            this.Controls.Add(this.lblProxyByPassList);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.txtProxyPassword);
            this.Controls.Add(this.txtProxyUserName);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblUserName);
            this.Controls.Add(this.chkUseProxyUser);
            this.Controls.Add(this.txtProxyPort);
            this.Controls.Add(this.txtProxyAddress);
            this.Controls.Add(this.lblProxyPort);
            this.Controls.Add(this.lblProxyAddress);
            this.Controls.Add(this.chkUseProxy);
            this.Name = "Proxy";
            this.Text = "Proxy Ayarları";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox chkUseProxy;
        private System.Windows.Forms.Label lblProxyAddress;
        private System.Windows.Forms.Label lblProxyPort;
        private System.Windows.Forms.TextBox txtProxyAddress;
        private System.Windows.Forms.TextBox txtProxyPort;
        private System.Windows.Forms.CheckBox chkUseProxyUser;
        private System.Windows.Forms.Label lblUserName;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtProxyUserName;
        private System.Windows.Forms.TextBox txtProxyPassword;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Label lblProxyByPassList;
        private System.Windows.Forms.TextBox txtProxyBypassList;
    }
}
