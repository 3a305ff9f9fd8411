/*
 * Writes every support file into the shared folder, registers the licence, then loads the written
 * smart-card configuration into the card type settings.
 */
namespace TalleZo.Requirements
{
    using System;
    using System.IO;
    using tr.gov.galrebex.renvevik.esya.api.smartcard.config;
    using tr.gov.galrebex.renvevik.esya.api.smartcard.pkcs11;

    public class RequiremenetsHandler
    {
        public static void SetRequirements(bool forceToCreateFiles = false)
        {
            // With forceToCreateFiles false, existing files are kept as they are on disk; true
            // rewrites each one from its resource.
            new LicenceFile().CreateFile(forceToCreateFiles);
            new ConfigFile().CreateFile(forceToCreateFiles);
            // Kept in a variable so the same path can be opened again below.
            var smartCardConfigFile = new SmartCardConfigFile();
            smartCardConfigFile.CreateFile(forceToCreateFiles);
            new PolicyFile().CreateFile(forceToCreateFiles);
            new TrustedCertificadesFiles().CreateFile(forceToCreateFiles);
            new MaliMuhurFile().CreateFile(forceToCreateFiles);
            new XmlSignatureConfigFile().CreateFile(forceToCreateFiles);
            new CertificateStore().CreateFile(forceToCreateFiles);

            ESignLicense.SetLicence(null);

            // Any error while reading, parsing or applying the smart-card config is swallowed
            // silently, so setup still returns normally.
            try
            {
                using (var readStream = File.OpenRead(smartCardConfigFile.FileFullName))
                {
                    var config = new SmartCardConfigParser().readConfig(readStream);
                    CardType.applyCardTypeConfig(config);
                }
            }
            catch (Exception)
            {
                // ignore
            }
                
            
        }
    }
}
