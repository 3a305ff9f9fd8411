/*
 * Wraps a system tray icon that owns a startup window for one port. Display wires the click
 * handler, icon, text and context menu, then shows the window. ShowToolTip raises a balloon, and a
 * left click reopens the window.
 */
using System;
using System.Windows.Forms;
using WebSocketSigner.Properties;

namespace WebSocketSigner
{
    public class ProcessIcon : IDisposable
    {
        private NotifyIcon ni;
        public StartupForm StartupForm;
        /// <summary>
        /// Kept so that a replacement StartupForm can be built with the same port.
        /// </summary>
        private int _port = -1;
        public ProcessIcon(int port)
        {
            ni = new NotifyIcon();
            StartupForm = new StartupForm(this, port);
            _port = port;
        }

        /// <summary>
        /// Process Icon'u konumlandır
        /// </summary>
        public void Display()
        {
            ni.MouseClick += new MouseEventHandler(ni_MouseClick);
            ni.Icon = Resources.TrayIcon;
            ni.Text = "BRIREDOR E-İmza Uygulaması (Web Socket)";
            ni.Visible = true;
            ni.ContextMenuStrip = new ContextMenus(this).Create();
            StartupForm.Show();
        }

        public void ShowToolTip(string msg, ToolTipIcon type)
        {
            string title = "Bilgi";
            // Only Warning and Error get their own title. Every other icon type, including None,
            // keeps the info title.
            if (type == ToolTipIcon.Warning)
                title = "Uyarı";
            else if (type == ToolTipIcon.Error)
                title = "Hata";
            ni.ShowBalloonTip(1000, title, msg, type);
        }

        public void Dispose()
        {
            ni.Dispose();
        }

        private void ni_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // A disposed form cannot be shown again, so a new one is built with the stored
                // port.
                if (StartupForm.IsDisposed)
                    this.StartupForm = new StartupForm(this, _port);
                StartupForm.Visible = true;
            }
        }
    }

}
