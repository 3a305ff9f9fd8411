using System;
using System.Windows.Forms;
using Microsoft.VisualBasic.ApplicationServices;

namespace DrasaRex.My
{
    // The part of the VB "My" namespace the program uses, which the VB compiler made from the project's
    // application settings and which the conversion to C# left out: the application framework with frmPin
    // as its start form (MyProject.Application.Info.DirectoryPath, CommandLineArgs).
    internal class MyApplication : WindowsFormsApplicationBase
    {
        [STAThread]
        internal static void Main(string[] Args)
        {
            System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
            MyProject.Application.Run(Args);
        }

        protected override void OnCreateMainForm()
        {
            MainForm = new frmPin();
        }
    }

    internal static class MyProject
    {
        [ThreadStatic]
        private static MyApplication sApplication;

        internal static MyApplication Application => sApplication ?? (sApplication = new MyApplication());
    }
}
