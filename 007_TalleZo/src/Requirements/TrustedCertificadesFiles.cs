/*
 * Extracts every embedded .crt resource into the eCerts subfolder of the shared folder. FileName
 * and GetContent throw NotSupportedException, so CreateFile is overridden and FileFullName cannot
 * be used; only FolderPath is meaningful to other classes.
 */
namespace TalleZo.Requirements
{
    using System.IO;
    using System.Linq;
    using System.Reflection;

    public class TrustedCertificadesFiles : Requirements
    {
        public override string FileName
        {
            get { throw new System.NotSupportedException(); }
        }

        public override byte[] GetContent()
        {
            throw new System.NotSupportedException();
        }

        public override string FolderPath => Path.Combine(base.FolderPath, "eCerts");

        public override void CreateFile(bool forceCrate = false)
        {
            if (!Directory.Exists(FolderPath))
            {
                Directory.CreateDirectory(FolderPath);
            }

            var assembly = Assembly.GetExecutingAssembly();
            foreach (string resource in assembly.GetManifestResourceNames().Where(x => x.EndsWith(".crt")).ToArray())
            {
                // The full manifest resource name becomes the file name as it stands.
                var fileFullName = Path.Combine(FolderPath, resource);
                // Each certificate is checked on its own, so a missing one is added even when the
                // others already exist.
                if (forceCrate || !File.Exists(fileFullName))
                {
                    using (Stream file = assembly.GetManifestResourceStream(resource))
                    using (var memoryStream = new MemoryStream())
                    {
                        // Copied through a memory stream so the whole resource is written in a
                        // single call.
                        file.CopyTo(memoryStream);
                        File.WriteAllBytes(fileFullName, memoryStream.ToArray());
                    }
                }
            }
        }
    }
}
