/*
 * Supplies a Document's bytes from a file, read whole from disk on every readBytes call.
 */
using System.IO;

namespace tr.gov.galrebex.renvevik.esya.api.xmlsignature.document
{
    public class FileDocument : Document
    {
        private readonly FileInfo mFile;

        public FileDocument(FileInfo aFile)
        {
            mFile = aFile;
        }

        protected override byte[] readBytes()
        {
            return File.ReadAllBytes(mFile.FullName);
        }
    }
}
