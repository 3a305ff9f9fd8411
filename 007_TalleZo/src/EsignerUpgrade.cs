/*
 * Upgrades the first signature of a container read from a stream and writes the result to a new
 * file. It reuses ESigner's createContext and type lookup. A private context builder remains,
 * marked obsolete so that any call to it fails to compile.
 */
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
        public static void Upgrade(Stream source, SignatureFormats format, string newFilePath, ESignatureTypes upgradeType)
        {
            var context = ESigner.createContext();
            // The format is matched by enum name, so a SignatureFormats name that is missing from
            // SignatureFormat makes Enum.Parse throw ArgumentException.
            SignatureContainer container = SignatureFactory.readContainer((SignatureFormat)Enum.Parse(typeof(SignatureFormat), format.ToString()), source, context);
            // ESignatureTypes names (TYPE_EST…) differ from SignatureType's (ES_T…): mapped through the library's
            // ESignatureType, whose order is that of SignatureType (ES-A and its v2 form are both ES_A).
            container.getSignatures().FirstOrDefault().upgrade((SignatureType)Math.Min(Array.IndexOf(ESignatureType.values(), ESigner.GetESignatureTypeObject(upgradeType)), (int)SignatureType.ES_A));
            // FileMode.CreateNew throws IOException if the file already exists, so an existing
            // file is never overwritten.
            using (FileStream fstr = new FileStream(newFilePath, FileMode.CreateNew))
            {
                container.write(fstr);
            }
        }

        /// <summary>
        /// Unlike ESigner.createContext, this builder sets no timestamp config on the Config it
        /// creates.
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
