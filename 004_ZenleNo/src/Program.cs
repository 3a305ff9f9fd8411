/*
 * Starts the Windows Forms application after widening the allowed TLS versions.
 */
using System;
using System.Net;
using System.Windows.Forms;

namespace ZenleNo
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // OR-ing adds TLS 1.1 and 1.2 to the protocols already enabled without removing any,
            // before any connection is made.
            System.Net.ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new mivador());
        }
    }
}
