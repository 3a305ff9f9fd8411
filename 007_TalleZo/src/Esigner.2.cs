using System;
using System.IO;
using System.Linq;
using tr.gov.galrebex.renvevik.esya.api.cmssignature;
using tr.gov.galrebex.renvevik.esya.api.cmssignature.attribute;
using tr.gov.galrebex.renvevik.esya.api.cmssignature.signature;
using tr.gov.galrebex.renvevik.esya.api.signature;
using tr.gov.galrebex.renvevik.esya.api.signature.config;

namespace TalleZo
{
    public class Esigner
    {
        /// <summary>
        /// Upgrades only the first signature; it fails if the file at newFilePath already exists
        /// because of CreateNew.
        /// </summary>
        public static void Upgrade(Stream source, SignatureFormats format, string newFilePath, ESignatureTypes upgradeType)
        {
            var context = ESigner.createContext();
            SignatureContainer container = SignatureFactory.readContainer((SignatureFormat)Enum.Parse(typeof(SignatureFormat), format.ToString()), source, context);
            // The ESignatureTypes name must exist in SignatureType, or Enum.Parse throws.
            container.getSignatures().FirstOrDefault().upgrade((SignatureType)Enum.Parse(typeof(SignatureType), upgradeType.ToString()));
            using (FileStream fstr = new FileStream(newFilePath, FileMode.CreateNew))
            {
                container.write(fstr);
            }
        }

        /// <summary>
        /// Marked as an error, so any call to it does not compile.
        /// </summary>
        [Obsolete("ESigner altındaki createContext() metodunu kullan.", true)]
        private static Context createContext()
        {
            try
            {
                var workingDirUri = new Uri(AppSettings.WorkingDirectory);
                Context ctx = new Context(new Uri(workingDirUri.AbsoluteUri));
                ctx.setConfig(new Config(new Requirements.ConfigFile().FileFullName));
                return ctx;
            }
            catch (Exception ex)
            {
                throw new Exception("Context oluşturulması sırasında hata meydana geldi" + ex);
            }
        }
    }
}
