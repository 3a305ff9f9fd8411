/*
 * Static helpers used across the signer: formatting a date, zipping one entry and unzipping all
 * entries with Ionic.Zip, reading streams fully, copying one stream into another, and fetching a
 * version string over HTTP. The stream helpers keep the loop-until-done pattern, so a short Read
 * never ends a transfer early. VersionControl reports failures only through the logger and returns
 * an empty string instead of throwing.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Xsl;

namespace WebSocketSigner
{
    public class Util
    {
        /// <summary>
        /// Formats as day/month/year with a 24-hour time. A null value formats as an empty string,
        /// and the slashes follow the current culture's date separator.
        /// </summary>
        public static string TarihFormatla(DateTime? dt)
        {
            return string.Format("{0:dd/MM/yyyy HH:mm}", dt);
        }
        /// <summary>
        /// Returns the bytes of an archive holding one entry with the given name.
        /// </summary>
        public static byte[] ZipOneFile(string fileName, byte[] data)
        {
            using (MemoryStream outStream = new MemoryStream())
            {
                using (Ionic.Zip.ZipFile zip = new Ionic.Zip.ZipFile())
                {
                    zip.AddEntry(fileName, data);
                    // The zip is saved and disposed before ToArray, so the returned bytes hold the
                    // whole archive.
                    zip.Save(outStream);
                }
                return outStream.ToArray();
            }
        }

        /// <summary>
        /// Every entry is extracted into the same stream in archive order, so multiple entries come
        /// back concatenated with no boundaries.
        /// </summary>
        public static byte[] UnZip(byte[] data)
        {
            using (MemoryStream outStream = new MemoryStream())
            {
                using (MemoryStream inputStream = new MemoryStream(data))
                {
                    using (Ionic.Zip.ZipFile zip = Ionic.Zip.ZipFile.Read(inputStream))
                    {
                        // Only this header line is printed; entry names are not.
                        Console.WriteLine("Extracted files:");
                        foreach (Ionic.Zip.ZipEntry e in zip)
                        {
                            e.Extract(outStream);
                        }
                    }
                }
                return outStream.ToArray();
            }
        }

        /**
		 * Reads the provided stream until all the bytes have been read into data.
		 */
        public static void ReadWholeArray(Stream stream, byte[] data)
        {
            int offset = 0;
            int remaining = data.Length;
            while (remaining > 0)
            {
                // Read may fill only part of the request, so the offset advances and the loop
                // continues until data is full. An early end throws with the remaining count.
                int read = stream.Read(data, offset, remaining);
                if (read <= 0)
                {
                    throw new EndOfStreamException
                        (string.Format("End of stream reached with {0} bytes left to read", remaining));
                }
                remaining -= read;
                offset += read;
            }
        }
        /// <summary>
        /// Writes all remaining bytes from a stream into a byte array.
        /// </summary>
        /// <param name="stream">Input stream</param>
        /// <returns>The stream contents as a byte array.</returns>
        public static byte[] ReadToEnd(Stream stream)
        {
            // A seekable stream is read from position 0 and put back where it was afterwards; a
            // non-seekable one is read from its current position.
            long originalPosition = 0;
            if (stream.CanSeek)
            {
                originalPosition = stream.Position;
                stream.Position = 0;
            }

            try
            {
                byte[] readBuffer = new byte[4096];

                int totalBytesRead = 0;
                int bytesRead;

                while ((bytesRead = stream.Read(readBuffer, totalBytesRead, readBuffer.Length - totalBytesRead)) > 0)
                {
                    totalBytesRead += bytesRead;

                    // When the buffer is full, one byte is probed to tell a full buffer apart from
                    // the end of stream. If a byte exists, the buffer doubles and keeps that byte.
                    if (totalBytesRead == readBuffer.Length)
                    {
                        int nextByte = stream.ReadByte();
                        if (nextByte != -1)
                        {
                            // Example with 4097 bytes: 4096 fill the buffer, the probe gets byte
                            // 4097, and the buffer grows to 8192. The next read returns 0, and the
                            // result is trimmed to 4097.
                            byte[] temp = new byte[readBuffer.Length * 2];
                            Buffer.BlockCopy(readBuffer, 0, temp, 0, readBuffer.Length);
                            Buffer.SetByte(temp, totalBytesRead, (byte)nextByte);
                            readBuffer = temp;
                            totalBytesRead++;
                        }
                    }
                }

                byte[] buffer = readBuffer;
                // An empty stream yields a zero-length array, because the 4096-byte buffer never
                // matches a total of 0.
                if (readBuffer.Length != totalBytesRead)
                {
                    buffer = new byte[totalBytesRead];
                    Buffer.BlockCopy(readBuffer, 0, buffer, 0, totalBytesRead);
                }
                return buffer;
            }
            finally
            {
                if (stream.CanSeek)
                {
                    stream.Position = originalPosition;
                }
            }
        }
        /// <summary>
        /// Both streams are closed in every case, output first, even when the copy throws.
        /// </summary>
        public static void CopyStream(Stream ins, Stream outs)
        {
            try
            {
                ins.CopyTo(outs);
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                outs.Close();
                ins.Close();
            }
        }

        /// <summary>
        /// Read once when the class is first used. A missing key leaves it null, which
        /// WebRequest.Create rejects, so VersionControl takes its error path.
        /// </summary>
        static string VERSION_FILE_URL = System.Configuration.ConfigurationManager.AppSettings["VersionFileUrl"]; // https://signer-updates.example/EFaturaWebSocketWin/versiyon.txt
        /// <summary>
        /// Downloads the file with GET and returns its text with spaces, CR and LF trimmed from
        /// both ends.
        /// </summary>
        public static string VersionControl(ILog logger)
        {
            Stream stream = null;
            try
            {

                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(VERSION_FILE_URL);
                request.KeepAlive = true;
                request.Method = "Get";
                request.ContentType = "application/octet-stream";
                request.UserAgent = "websocket.net";
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                logger.Info("Versiyon dosyası indiriliyor");
                stream = response.GetResponseStream();
                using (StreamReader sr = new StreamReader(stream, Encoding.UTF8))
                {
                    return sr.ReadToEnd().Trim(new[] { ' ', '\n', '\r' });
                }
            }
            catch (Exception e)
            {
                // Any exception, from DNS failure to an HTTP error status, is logged with its
                // message and the method falls through to the empty result.
                logger.Error("Versiyon kontrolu sırasında hata oluştu. HATA: " + e.Message, e);
            }
            finally
            {
                if (stream != null)
                {
                    // An IOException while closing is ignored, so a failed close does not replace
                    // the value already returned.
                    try
                    {
                        stream.Close();
                    }
                    catch (IOException)
                    {
                    }
                }
            }

            return "";
        }

    }
}
