namespace Selvofen.Imzala.Forms
{
    partial class FrmImzala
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
            this.lblPin = new System.Windows.Forms.Label();
            this.txtPin = new System.Windows.Forms.TextBox();
            this.btnImzala = new System.Windows.Forms.Button();
            this.btnIptal = new System.Windows.Forms.Button();
            this.lblMesaj = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblPin
            // 
            this.lblPin.AutoSize = true;
            this.lblPin.Location = new System.Drawing.Point(13, 16);
            this.lblPin.Name = "lblPin";
            this.lblPin.Size = new System.Drawing.Size(70, 13);
            this.lblPin.TabIndex = 0;
            this.lblPin.Text = "Kart PIN Kodu";
            // 
            // txtPin
            // 
            this.txtPin.Location = new System.Drawing.Point(100, 13);
            this.txtPin.Name = "txtPin";
            this.txtPin.PasswordChar = '*';
            this.txtPin.Size = new System.Drawing.Size(160, 20);
            this.txtPin.TabIndex = 1;
            // 
            // btnImzala
            // 
            this.btnImzala.Location = new System.Drawing.Point(104, 45);
            this.btnImzala.Name = "btnImzala";
            this.btnImzala.Size = new System.Drawing.Size(75, 23);
            this.btnImzala.TabIndex = 2;
            this.btnImzala.Text = "İmzala";
            this.btnImzala.UseVisualStyleBackColor = true;
            this.btnImzala.Click += new System.EventHandler(this.btnImzala_Click);
            // 
            // btnIptal
            // 
            this.btnIptal.Location = new System.Drawing.Point(185, 45);
            this.btnIptal.Name = "btnIptal";
            this.btnIptal.Size = new System.Drawing.Size(75, 23);
            this.btnIptal.TabIndex = 3;
            this.btnIptal.Text = "İptal";
            this.btnIptal.UseVisualStyleBackColor = true;
            this.btnIptal.Click += new System.EventHandler(this.btnIptal_Click);
            // 
            // lblMesaj
            // 
            this.lblMesaj.Location = new System.Drawing.Point(13, 78);
            this.lblMesaj.Name = "lblMesaj";
            this.lblMesaj.Size = new System.Drawing.Size(247, 40);
            this.lblMesaj.TabIndex = 4;
            // 
            // FrmImzala
            // 
            this.AcceptButton = this.btnImzala;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnIptal;
            this.ClientSize = new System.Drawing.Size(274, 127);
            this.Controls.Add(this.lblMesaj);
            this.Controls.Add(this.btnIptal);
            this.Controls.Add(this.btnImzala);
            this.Controls.Add(this.txtPin);
            this.Controls.Add(this.lblPin);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmImzala";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "E-İmza";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblPin;
        private System.Windows.Forms.TextBox txtPin;
        private System.Windows.Forms.Button btnImzala;
        private System.Windows.Forms.Button btnIptal;
        private System.Windows.Forms.Label lblMesaj;
    }
}
