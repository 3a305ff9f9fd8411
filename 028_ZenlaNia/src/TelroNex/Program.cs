/*
 * Entry point that refuses to run without arguments. Otherwise it loads them into EDefterClient,
 * dispatches on the first one to a single operation, and shows any exception that escapes in a
 * message box.
 */
using System;
using System.Linq;
using System.Windows.Forms;


namespace TelroNex
{
    internal static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // With no arguments only the message is shown; Main then returns after
            // Application.Exit, since no message loop was started.
            if (args.Count() <= 0)
            {
                MessageBox.Show("Program yanlızca Jalbetro e-defter paketi ile çalışabilir !...");
                Application.Exit();
            }
            else
            {
                try
                {
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);

                    TelroNex.EDefterClient.ParametreleriAta(args);

                    // Matching is exact and case-sensitive; any other Islem value runs nothing,
                    // and no result file is written.
                    if (TelroNex.EDefterClient.Islem == "BeratGonder")
                    {
                        TelroNex.EDefterClient.Berat_Gonder();
                    }
                    else if (TelroNex.EDefterClient.Islem == "OnayliBeratAl")
                    {
                        TelroNex.EDefterClient.Onayli_BeralAl();
                    }
                    else if (TelroNex.EDefterClient.Islem == "BeratDurumSorgula")
                    {
                        TelroNex.EDefterClient.Berat_DurumSorgula();
                    }
                }
                catch (Exception ex)
                {
                    // Also catches failures outside ZenlaNia's own handling, such as too few
                    // arguments or a result file that cannot be written.
                    MessageBox.Show("Hata oluştu: " + ex.Message);
                }
            }
        }
    }
}
