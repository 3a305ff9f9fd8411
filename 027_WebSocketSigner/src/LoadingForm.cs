using System;
using System.Drawing;
using System.Windows.Forms;

namespace WebSocketSigner
{
    /// <summary>
    /// A small modal window with a message and an image, shown while the given work runs;
    /// it closes itself when the work ends.
    /// </summary>
    public partial class LoadingForm : Form
    {
        private readonly Action _action;
        private readonly Form _owner;

        public LoadingForm(string text, Bitmap image, Action action, Form owner)
        {
            _action = action;
            _owner = owner;
            InitializeComponent();
            lblText.Text = text;
            pictureBox1.Image = image;
        }

        private void LoadingForm_Shown(object sender, EventArgs e)
        {
            if (_owner != null && _owner.Visible)
                Location = new Point(_owner.Left + (_owner.Width - Width) / 2, _owner.Top + (_owner.Height - Height) / 2);
            // The work runs on this form's own thread once it is shown (its dialogs are modal over it): Mono's
            // X11 windowing crashes now and then when a third thread opens windows beside this one's.
            BeginInvoke(new Action(() =>
            {
                try
                {
                    _action();
                }
                finally
                {
                    Close();
                }
            }));
        }

        private void InitializeComponent()
        {
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lblText = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(12, 12);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(48, 48);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 0;
            // 
            // lblText
            // 
            this.lblText.AutoSize = true;
            this.lblText.Location = new System.Drawing.Point(72, 30);
            this.lblText.Name = "lblText";
            this.lblText.Size = new System.Drawing.Size(150, 13);
            this.lblText.TabIndex = 1;
            // 
            // LoadingForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(300, 72);
            this.ControlBox = false;
            this.Controls.Add(this.lblText);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "LoadingForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Gelir İdaresi Başkanlığı E-İmza Aracı";
            this.TopMost = true;
            this.Shown += new System.EventHandler(this.LoadingForm_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label lblText;
    }
}
