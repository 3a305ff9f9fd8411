// Part of the stand-in for WSE 3.0 (Microsoft.Web.Services3.dll): reading MTOM/XOP messages
// (multipart/related; type="application/xop+xml"), as WSE does for a client with MTOM enabled.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

namespace Microsoft.Web.Services3
{
    internal static class Mtom
    {
        private const string XopNamespace = "http://www.w3.org/2004/08/xop/include";

        internal static bool IsMtom(string aContentType)
        {
            return aContentType != null && aContentType.TrimStart().StartsWith("multipart/related", StringComparison.OrdinalIgnoreCase)
                && aContentType.IndexOf("application/xop+xml", StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>
        /// The root part of the package with each xop:Include replaced by the base64 text of the part it names;
        /// aEnvelopeType gets the envelope's own content type (start-info, SOAP 1.2 when absent).
        /// </summary>
        internal static byte[] Decode(string aContentType, byte[] aBody, out string aEnvelopeType)
        {
            string boundary = Parameter(aContentType, "boundary");
            if (boundary == null)
                throw new InvalidOperationException("MTOM response without a boundary: " + aContentType);
            string start = Parameter(aContentType, "start");
            aEnvelopeType = (Parameter(aContentType, "start-info") ?? "application/soap+xml") + "; charset=utf-8";

            Dictionary<string, byte[]> parts = new Dictionary<string, byte[]>();
            byte[] root = null;
            foreach (KeyValuePair<string, byte[]> part in Split(aBody, boundary))
            {
                if (root == null && (start == null || part.Key == start.Trim('<', '>')))
                    root = part.Value;
                else
                    parts[part.Key] = part.Value;
            }
            if (root == null)
                throw new InvalidOperationException("MTOM response without its root part");

            XmlDocument envelope = new XmlDocument { PreserveWhitespace = true };
            envelope.Load(new MemoryStream(root));
            XmlNamespaceManager ns = new XmlNamespaceManager(envelope.NameTable);
            ns.AddNamespace("xop", XopNamespace);
            foreach (XmlElement include in envelope.SelectNodes("//xop:Include", ns))
            {
                string href = include.GetAttribute("href");
                string id = Uri.UnescapeDataString(href.StartsWith("cid:") ? href.Substring(4) : href);
                byte[] data;
                if (!parts.TryGetValue(id, out data))
                    throw new InvalidOperationException("MTOM part not found: " + href);
                include.ParentNode.ReplaceChild(envelope.CreateTextNode(Convert.ToBase64String(data)), include);
            }
            MemoryStream result = new MemoryStream();
            using (XmlWriter writer = XmlWriter.Create(result, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
                envelope.Save(writer);
            return result.ToArray();
        }

        /// <summary>The MIME parts between the boundaries, by Content-ID (without angle brackets).</summary>
        private static IEnumerable<KeyValuePair<string, byte[]>> Split(byte[] aBody, string aBoundary)
        {
            byte[] delimiter = Encoding.ASCII.GetBytes("--" + aBoundary);
            int index = IndexOf(aBody, delimiter, 0);
            while (index >= 0)
            {
                int partStart = index + delimiter.Length;
                if (partStart + 1 < aBody.Length && aBody[partStart] == '-' && aBody[partStart + 1] == '-')
                    yield break;
                int next = IndexOf(aBody, delimiter, partStart);
                if (next < 0)
                    yield break;
                int headersEnd = IndexOf(aBody, Encoding.ASCII.GetBytes("\r\n\r\n"), partStart);
                string headers = Encoding.ASCII.GetString(aBody, partStart, headersEnd - partStart);
                int contentStart = headersEnd + 4;
                int contentEnd = next - 2; // the CRLF before the delimiter belongs to it
                byte[] content = new byte[Math.Max(0, contentEnd - contentStart)];
                Array.Copy(aBody, contentStart, content, 0, content.Length);
                string id = "";
                // Only the Content-ID header is read. MIME lets a part declare a
                // Content-Transfer-Encoding, but none is applied here, so such content is kept as
                // sent.
                foreach (string line in headers.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries))
                {
                    if (line.StartsWith("Content-ID:", StringComparison.OrdinalIgnoreCase))
                        id = line.Substring(11).Trim().Trim('<', '>');
                }
                yield return new KeyValuePair<string, byte[]>(id, content);
                index = next;
            }
        }

        private static int IndexOf(byte[] aData, byte[] aPattern, int aFrom)
        {
            for (int i = aFrom; i <= aData.Length - aPattern.Length; i++)
            {
                int j = 0;
                while (j < aPattern.Length && aData[i + j] == aPattern[j])
                    j++;
                if (j == aPattern.Length)
                    return i;
            }
            return -1;
        }

        private static string Parameter(string aContentType, string aName)
        {
            foreach (string item in aContentType.Split(';'))
            {
                int eq = item.IndexOf('=');
                if (eq > 0 && item.Substring(0, eq).Trim().Equals(aName, StringComparison.OrdinalIgnoreCase))
                    return item.Substring(eq + 1).Trim().Trim('"');
            }
            return null;
        }
    }
}
