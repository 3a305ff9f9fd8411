/*
 * Wraps a byte array in a single-entry zip archive, and unpacks a zip that holds exactly one
 * entry, entirely in memory with System.IO.Compression.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace SmartCardSignature
{
    public class ZipHelper
    {
        public byte[] ZipFile(byte[] data, string fileName)
        {
            using (var inStream = new MemoryStream(data))
            {
                using (var outStream = new MemoryStream())
                {
                    using (var archive = new ZipArchive(outStream, ZipArchiveMode.Create))
                    {
                        // fileName becomes the entry name as given, including any path separators.
                        var file = archive.CreateEntry(fileName);
                        using (var fileStream = file.Open())
                        {
                            inStream.CopyTo(fileStream);
                        }
                    }
                    // Read after the archive is disposed, because the central directory is written
                    // on dispose; reading earlier would give an incomplete zip.
                    return outStream.ToArray();
                }
            }
        }

        public byte[] UnzipFile(byte[] data)
        {
            using (var inStream = new MemoryStream(data))
            {
                using (var zipStream = new ZipArchive(inStream))
                {
                    // An empty archive or one with more than one entry throws a plain Exception
                    // with a Turkish message. Directory entries count as entries, and the entry's
                    // name is not returned.
                    if (zipStream.Entries.Count == 0)
                        throw new Exception("Zip içerisinde dosya yok.");
                    if (zipStream.Entries.Count > 1)
                        throw new Exception("Zip içerisinde birden fazla dosya bulunamaz.");
                    using (var outStream = new MemoryStream())
                    {
                        using (var fileStream = zipStream.Entries[0].Open())
                        {
                            fileStream.CopyTo(outStream);
                            return outStream.ToArray();
                        }
                    }
                }
            }
        }
    }
}
