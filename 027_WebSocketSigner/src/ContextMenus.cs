/*
 * Builds the tray icon's context menu and handles its two commands. Show makes the ProcessIcon's
 * StartupForm visible, first replacing it with a new form if the old one has been disposed. Exit
 * stops the SignerServer instance before ending the Windows Forms application.
 */
using System;
using System.Windows.Forms;
using WebSocketSigner.Properties;

namespace WebSocketSigner
{
    /// <summary>The tray icon's menu: show the window, or stop the server and exit.</summary>
    public class ContextMenus
    {
        private readonly ProcessIcon _processIcon;

        public ContextMenus(ProcessIcon processIcon)
        {
            _processIcon = processIcon;
        }

        public ContextMenuStrip Create()
        {
            ContextMenuStrip menu = new ContextMenuStrip();
            menu.Items.Add(new ToolStripMenuItem("Uygulamayı Göster", Properties.Resources.view, Show_Click) { Name = "mnuShow" });
            menu.Items.Add(new ToolStripSeparator());
            menu.Items.Add(new ToolStripMenuItem("Uygulamayı Kapat", Properties.Resources.ExitImage, Exit_Click) { Name = "mnuExit" });
            return menu;
        }

        private void Show_Click(object sender, EventArgs e)
        {
            // A closed form is disposed and cannot be shown again, so a new StartupForm is created
            // and stored back on the ProcessIcon.
            if (_processIcon.StartupForm.IsDisposed)
                _processIcon.StartupForm = new StartupForm(_processIcon, 8543);
            _processIcon.StartupForm.Visible = true;
        }

        private void Exit_Click(object sender, EventArgs e)
        {
            // The server is stopped while the application is still running, before
            // Application.Exit ends the message loops.
            SignerServer.getInstance(_processIcon).StopServer();
            Application.Exit();
        }
    }
}
