/*
 * Turns the program's positional command-line arguments into static properties and runs one of
 * three service operations with them, each through a new ZenlaNia instance. ParametreleriAta must
 * run first, because the operation methods read only these properties. An operation's outcome
 * reaches the caller through the result file that ZenlaNia writes, not through a return value.
 */
using System.Runtime.Remoting.Channels;

namespace TelroNex
{
    public static class EDefterClient
    {
        public static string SonucDosyaAdi { get; set; }
        public static string Islem { get; set; }
        public static string SmartCardPin { get; set; }
        public static string TestOrCanli { get; set; }
        public static string GonderilecekDosyaAdi { get; set; }
        public static string KaydedilecekDosyaYolu { get; set; }
        public static string LisansDosyaAdi { get; set; }
        public static string[] programArgs { get; set; }


        public static string Terminal { get; set; }


        public static long Slot { get; set; }


        public static int MaliMuhurTipi { get; set; }


        public static bool Nitelikli { get; set; }
        /// <summary>
        /// Needs at least eleven arguments; with fewer, an IndexOutOfRangeException is thrown,
        /// which Program catches and shows. The numeric fields fall back when parsing fails:
        /// args[7] "abc" gives MaliMuhurTipi 1, and args[9] "x" gives Slot 0. Nitelikli is true
        /// only when args[10] parses to 1, so "2" or "yes" both give false.
        /// </summary>
        public static void ParametreleriAta(string[] args)
        {
            Islem = args[0];
            SmartCardPin = args[1];
            TestOrCanli = args[2];
            SonucDosyaAdi = args[3];
            GonderilecekDosyaAdi = args[4];
            KaydedilecekDosyaYolu = args[5];
            LisansDosyaAdi = args[6];
            if (int.TryParse(args[7], out int mmt))
                MaliMuhurTipi = mmt;
            else
                MaliMuhurTipi = 1;
            Terminal = args[8];
            if (long.TryParse(args[9], out long slt))
                Slot = slt;
            else
                Slot = 0;
            if (int.TryParse(args[10], out int nit))
                Nitelikli = nit == 1;
            else
                Nitelikli = false;
        }
        public static void Berat_DurumSorgula()
        {
            ZenlaNia.ZenlaNia CL = new ZenlaNia.ZenlaNia();
            // The value in GonderilecekDosyaAdi (args[4]) is passed as the identifier to query;
            // the returned result is not used here.
            ZenlaNia.ImzalamaSonuc sonuc = CL.BeratDurumSorgula(
                SmartCardPin, 
                GonderilecekDosyaAdi, 
                TestOrCanli, 
                SonucDosyaAdi, 
                LisansDosyaAdi
            );
        }
        public static void Onayli_BeralAl()
        {
            ZenlaNia.ZenlaNia CL = new ZenlaNia.ZenlaNia();
            // Also passes args[4] as the identifier of the file to fetch, and
            // KaydedilecekDosyaYolu (args[5]) as the folder the fetched file is written into.
            ZenlaNia.ImzalamaSonuc sonuc = CL.OnayliBeratAl(
                SmartCardPin, 
                GonderilecekDosyaAdi, 
                TestOrCanli, 
                KaydedilecekDosyaYolu, 
                SonucDosyaAdi,
                LisansDosyaAdi
            );
        }
        public static void Berat_Gonder()
        {
            ZenlaNia.ZenlaNia CL = new ZenlaNia.ZenlaNia();
            ZenlaNia.ImzalamaSonuc sonuc = CL.BeratGonder(
                SmartCardPin, 
                GonderilecekDosyaAdi, 
                TestOrCanli, 
                SonucDosyaAdi,
                LisansDosyaAdi
            );
        }
    }
}
