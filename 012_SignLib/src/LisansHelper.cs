/*
 * Loads the signing library's licence from Lisans/lisans.xml beside the entry executable, unless a
 * test has set the static testLicenseLoaded flag through setLicensedForTests, which
 * InternalsVisibleTo exposes to Security.Tests. The flag is process-wide, so tests must set it
 * before LoadFullLicense runs. GenerateStreamFromString separately wraps a string in a rewound
 * MemoryStream.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using tr.gov.galrebex.renvevik.esya.api.common.util;
using tr.gov.galrebex.renvevik.esya.api.common;

[assembly: InternalsVisibleTo("Security.Tests")]

namespace SignLib
{
    public class LisansHelper
    {
        static bool freeLicenseLoaded = false;
        static bool testLicenseLoaded = false;


        public static Stream GenerateStreamFromString(string s)
        {
            var stream = new MemoryStream();
            var writer = new StreamWriter(stream);
            writer.Write(s);
            writer.Flush();
            // Rewinds after writing; otherwise readers would start at the end and read nothing.
            stream.Position = 0;
            return stream;
        }

        public static void LoadFullLicense()
        {
            // Test runs only (setLicensedForTests): no licence file is read.
            if (testLicenseLoaded)
                return;
            // Example: C:\app\GarviRen.exe becomes C:\app\, and GetDirectoryName then yields
            // C:\app.
            String entryPath = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location.ToString().Replace("GarviRen.exe", ""));
            String licensePath = entryPath + "/Lisans/lisans.xml";
            LicenseUtil.setLicenseXml(new FileStream(licensePath, FileMode.Open, FileAccess.Read));
        }

        /// <summary>
        /// Test-only entry into the licensed state (visible to Security.Tests alone).
        /// </summary>
        internal static void setLicensedForTests(bool aLicensed)
        {
            testLicenseLoaded = aLicensed;
        }
    }
}
