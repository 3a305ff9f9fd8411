/*
 * Loads the signing library's license from Lisans/lisans.xml beside the entry assembly. Also
 * offers a helper that turns a string into a readable stream.
 */
using System;
using System.Linq;
using System.IO;
using System.Reflection;

using tr.gov.galrebex.renvevik.esya.api.common.util;

using System.Windows.Forms;


using tr.gov.galrebex.renvevik.esya.api.crypto.util;
using tr.gov.galrebex.renvevik.esya.api.crypto.alg;
using tr.gov.galrebex.renvevik.esya.api.encoding;

namespace SignLib
{
    public class LisansHelper
    {

        /// <summary>
        /// Writes the string with StreamWriter's default encoding and rewinds to position 0 so
        /// callers read from the start. The writer is left undisposed, because disposing it would
        /// also close the returned stream.
        /// </summary>
        public static Stream GenerateStreamFromString(String s)
        {
            MemoryStream stream = new MemoryStream();
            StreamWriter writer = new StreamWriter(stream);
            writer.Write(s);
            writer.Flush();
            stream.Position = 0;
            return stream;
        }

        public static void LoadFullLicense()
        {
            string EntryAssemblyPath = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location.ToString().Replace("draleVio.exe", ""));
            string lisansDosyaYolu = EntryAssemblyPath + "/Lisans/lisans.xml";

            // load license from file
            LicenseUtil.setLicenseXml(new FileStream(lisansDosyaYolu, FileMode.Open, FileAccess.Read));
        }
    }
}
