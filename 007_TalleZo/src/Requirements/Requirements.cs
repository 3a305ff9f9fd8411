/*
 * Base for support files kept under WorkingDirectory/ESignTemp: subclasses give a file name and
 * its bytes, and CreateFile writes them there.
 */
namespace TalleZo.Requirements
{
    using System.IO;

    public abstract class Requirements
    {
        public abstract string FileName { get; }

        public abstract byte[] GetContent();

        public virtual string FolderPath => Path.Combine(AppSettings.WorkingDirectory, "ESignTemp");

        public virtual string FileFullName => Path.Combine(FolderPath, FileName);

        public virtual void CreateFile(bool force = false)
        {
            if (!Directory.Exists(FolderPath))
            {
                Directory.CreateDirectory(FolderPath);
            }

            // An existing file is left as it is unless force is true, and GetContent is then not
            // called.
            if (File.Exists(FileFullName) && !force)
                return;

            File.WriteAllBytes(FileFullName, GetContent());
        }
    }
}
