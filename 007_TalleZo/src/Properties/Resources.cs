// The resources that Requirements/* write into the working folder. Their contents are the files of
// 007_TalleZo/resources (and 021_tr/smartcard-config.xml), embedded in the assembly under
// "TalleZo.Properties.Resources.<file name>".
using System.IO;
using System.Reflection;

namespace TalleZo.Properties
{
    internal class Resources
    {
        private const string Prefix = "TalleZo.Properties.Resources.";

        private static byte[] GetBytes(string name)
        {
            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(Prefix + name))
            {
                if (stream == null)
                    return null;
                MemoryStream memoryStream = new MemoryStream();
                stream.CopyTo(memoryStream);
                return memoryStream.ToArray();
            }
        }

        private static string GetString(string name)
        {
            using (StreamReader reader = new StreamReader(new MemoryStream(GetBytes(name))))
                return reader.ReadToEnd();
        }

        /// <summary>Signature config with the placeholders {..policiyfile..} and {..maliMuhur..}.</summary>
        internal static string esya_signature_config => GetString("esya-signature-config.xml");

        /// <summary>Validation policy with the placeholders {..trustedCertificateFolder..} and {..storePath..}.</summary>
        internal static string certval_policy => GetString("certval-policy.xml");

        internal static string certval_policy_malimuhur => GetString("certval-policy-malimuhur.xml");

        internal static string smartcard_config => GetString("smartcard-config.xml");

        /// <summary>XML signature config with the placeholders {..policyFile..} and {..maliMuhur..}.</summary>
        internal static string xmlsignature_config => GetString("xmlsignature_config.xml");

        /// <summary>The certificate store (certificates one after another, PEM or DER); shipped empty.</summary>
        internal static byte[] SertifikaDeposu => GetBytes("SertifikaDeposu.svt");

        /// <summary>
        /// The API licence (lisans.xml). None is shipped, since no licence can be checked here: a host
        /// embeds its own under this name; without one an empty file is written, which the API refuses.
        /// </summary>
        internal static byte[] lisans => GetBytes("lisans.xml") ?? new byte[0];
    }
}
