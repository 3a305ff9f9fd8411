// Starts the HealthServices stand-ins on their default ports (those of 026's app.config) until stopped:
// Medula 8341, İSG/IBYS 8342, recetem 8343 (key: the Base64 text of the file given as the first argument; the files of
// the folder given as the optional second argument are the İSG documents served under /ibys/).
using System;
using System.IO;
using System.Threading;

namespace HealthServices
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            using (new MedulaServer(8341))
            using (new IsgServer(8342) { Klasor = args.Length > 1 ? args[1] : null })
            using (new RecetemServer(8343, Convert.FromBase64String(File.ReadAllText(args[0]).Trim())))
            {
                Console.WriteLine("Medula, İSG/IBYS and recetem stand-ins on 127.0.0.1:8341-8343.");
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
