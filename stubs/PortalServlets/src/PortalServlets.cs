// Stands in for the portals' Java servlets that 027_WebSocketSigner posts Java object streams to
// (serverBase + pathEx for the session code and the signed login, serverBase/esign, serverBase/dispatch),
// and for the download addresses it reads from its settings (certificate store, version file). Listens on
// 127.0.0.1 only. Documents to hand out and files to serve are taken from the folder given at start;
// what the signer sends back is kept (Received, Requests, and files under <folder>/received). Signed data
// (CMS with the content inside) is checked with BouncyCastle before it is accepted.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.X509;

namespace PortalServlets
{
    public sealed class PortalServlets : IDisposable
    {
        /// <summary>An invoice objection (ITIRAZ) or cancellation (IPTAL) request kept by the stand-in.</summary>
        public sealed class Request
        {
            public string Ettn, Kind, Text, Signer, Status;
        }

        private readonly HttpListener mListener = new HttpListener();
        private readonly Dictionary<string, string[]> mSessions = new Dictionary<string, string[]>();
        private readonly Random mRandom = new Random();
        private int mNumber;

        public string Folder { get; }
        public string Url { get; }
        /// <summary>Every posted stream as read: the path and its items (string, byte[] or null).</summary>
        public List<KeyValuePair<string, List<object>>> Received { get; } = new List<KeyValuePair<string, List<object>>>();
        public List<Request> Requests { get; } = new List<Request>();

        public PortalServlets(int aPort, string aFolder)
        {
            Folder = aFolder;
            Url = "http://127.0.0.1:" + aPort;
            mListener.Prefixes.Add(Url + "/");
            mListener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private void Serve()
        {
            while (mListener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = mListener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    byte[] reply;
                    if (context.Request.HttpMethod == "GET")
                    {
                        string file = Path.Combine(Folder, Path.GetFileName(context.Request.Url.AbsolutePath));
                        if (!File.Exists(file))
                        {
                            context.Response.StatusCode = 404;
                            context.Response.Close();
                            continue;
                        }
                        reply = File.ReadAllBytes(file);
                        context.Response.ContentType = "application/octet-stream";
                    }
                    else
                    {
                        List<object> items = JavaStream.ReadAll(context.Request.InputStream);
                        lock (Received)
                            Received.Add(new KeyValuePair<string, List<object>>(context.Request.Url.AbsolutePath, items));
                        reply = JavaStream.Write(Answer(items));
                        context.Response.ContentType = "application/x-java-serialized-object";
                    }
                    context.Response.KeepAlive = false;
                    context.Response.ContentLength64 = reply.Length;
                    context.Response.OutputStream.Write(reply, 0, reply.Length);
                    context.Response.Close();
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine(e);
                    context.Response.StatusCode = 500;
                    context.Response.Close();
                }
            }
        }

        private object[] Answer(List<object> aItems)
        {
            string command = aItems[0] as string;
            if (command == "oturumkodu-al")
            {
                string code = mRandom.Next(100000, 999999).ToString();
                string[] session = { "Sisteme giris yapmak istiyorum " + code, DateTime.Now.ToString("yyyyMMddHHmmss") };
                lock (mSessions)
                    mSessions[code] = session;
                return new object[] { "OTURUMKODU", session[0], code, session[1] };
            }
            if (command == "signed-login")
                return SignedLogin(Encoding.UTF8.GetString((byte[])aItems[1]), (string)aItems[2], (string)aItems[3], (byte[])aItems[4]);
            if (aItems.Count > 1 && aItems[1] is string step && Regex.IsMatch(step, "^(xml|pdf)(Getir|Kaydet)$"))
                return Document(step, (string)aItems[3], aItems.Count > 5 ? aItems[5] as byte[] : null);
            if (command == "BASVURU_KAYDET" || command == "BIS_KAYDET" || command == "EDEFTER_KAYDET")
            {
                byte[] pdf = (byte[])aItems[aItems.Count - 1];
                if (!IsSignedPdf(pdf))
                    return command == "EDEFTER_KAYDET" ? new object[] { "Başvuru imzası geçersiz" } : new object[] { "-1", "Başvuru imzası geçersiz" };
                string number = "EVRAK-" + Interlocked.Increment(ref mNumber);
                Keep(number + ".pdf", pdf);
                return command == "EDEFTER_KAYDET" ? new object[] { "Başvurunuz alındı: " + number } : new object[] { "1", number };
            }
            return Dispatch(command, aItems[1] as byte[]);
        }

        private object[] SignedLogin(string aText, string aTime, string aCode, byte[] aSignature)
        {
            string[] session;
            lock (mSessions)
                mSessions.TryGetValue(aCode ?? "", out session);
            if (session == null || session[0] != aText || session[1] != aTime)
                return new object[] { "HATA", "Oturum kodu geçersiz" };
            string signer;
            string signedText = Verify(aSignature, out signer);
            if (signedText != aText + "\n" + aTime + "\n" + aCode)
                return new object[] { "HATA", "İmza doğrulanamadı" };
            lock (mSessions)
                mSessions.Remove(aCode);
            return new object[] { "TOKEN", "token=" + Guid.NewGuid().ToString("N") + "&kullanici=" + signer };
        }

        /// <summary>xmlGetir/pdfGetir hand out the named document (an XML zipped); xmlKaydet/pdfKaydet keep the signed one.</summary>
        private object[] Document(string aStep, string aName, byte[] aData)
        {
            string file = Path.Combine(Folder, Path.GetFileName(aName));
            switch (aStep)
            {
                case "xmlGetir":
                case "pdfGetir":
                    if (!File.Exists(file))
                        return new object[] { "0", "hataGoster('Belge bulunamadı: " + aName + "')" };
                    byte[] content = File.ReadAllBytes(file);
                    if (aStep == "pdfGetir")
                        return new object[] { "1", content };
                    using (MemoryStream zip = new MemoryStream())
                    {
                        using (Ionic.Zip.ZipFile archive = new Ionic.Zip.ZipFile())
                        {
                            archive.AddEntry(Path.GetFileName(aName), content);
                            archive.Save(zip);
                        }
                        return new object[] { "1", zip.ToArray() };
                    }
                case "xmlKaydet":
                    using (MemoryStream xml = new MemoryStream())
                    {
                        using (Ionic.Zip.ZipFile archive = Ionic.Zip.ZipFile.Read(new MemoryStream(aData)))
                            archive[Path.GetFileName(aName)].Extract(xml);
                        if (!Encoding.UTF8.GetString(xml.ToArray()).Contains("SignatureValue"))
                            return new object[] { "İmzasız belge" };
                        Keep(aName, xml.ToArray());
                    }
                    return new object[] { "1" };
                default:
                    if (!IsSignedPdf(aData))
                        return new object[] { "İmzasız belge" };
                    Keep(aName, aData);
                    return new object[] { "1" };
            }
        }

        /// <summary>The signed requests to serverBase/dispatch and serverBase/esign: each answer is the script the page runs.</summary>
        private object[] Dispatch(string aCommand, byte[] aSignature)
        {
            string signer;
            string text;
            try
            {
                text = Verify(aSignature, out signer);
            }
            catch (Exception e)
            {
                return new object[] { "hataDialog('İmza doğrulanamadı: " + e.Message.Replace("'", "") + "');" };
            }
            Match command = Regex.Match(aCommand ?? "", "^FATURA_(ITIRAZ|IPTAL)_(TALEP_KAYDET|TALEP_LISTELE|TALEP_REDDET|TALEP_SIL|TALEPSIL|TALEP_KABUL_ET|FATURAIPTAL)$");
            if (aCommand == "YOLCUBERABER_FATURA_IPTAL")
            {
                Keep("yolcuberaber-" + Interlocked.Increment(ref mNumber) + ".txt", Encoding.UTF8.GetBytes(text));
                return new object[] { "Fatura iptal edildi: " + text.Split('\n')[0] };
            }
            if (!command.Success)
                return new object[] { "hataDialog('Bilinmeyen istek: " + aCommand + "');" };
            string kind = command.Groups[1].Value;
            string action = command.Groups[2].Value;
            lock (Requests)
            {
                if (action == "TALEP_KAYDET")
                {
                    Request request = new Request { Ettn = Guid.NewGuid().ToString(), Kind = kind, Text = text, Signer = signer, Status = "BEKLIYOR" };
                    Requests.Add(request);
                    return new object[] { "talepKaydedildi('" + request.Ettn + "');" };
                }
                if (action == "TALEP_LISTELE")
                {
                    IEnumerable<string> rows = Requests.Where(r => r.Kind == kind).Select(r =>
                        "{\"ettn\":\"" + r.Ettn + "\",\"faturaNo\":\"" + r.Text.Split('\n')[0] + "\",\"durum\":\"" + r.Status + "\"}");
                    return new object[] { "talepListele([" + string.Join(",", rows) + "]);" };
                }
                // The signed text starts with the JSON list of ETTNs (the cancellation ones add "\n" and the side).
                string[] ettns = Regex.Matches(text.Substring(0, text.LastIndexOf(']') + 1), "\"([^\"]+)\"").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
                string status = action == "TALEP_REDDET" ? "REDDEDILDI" : action == "TALEP_KABUL_ET" ? "KABUL_EDILDI" : action == "FATURAIPTAL" ? "IPTAL_EDILDI" : null;
                int count = 0;
                foreach (Request request in Requests.Where(r => r.Kind == kind && ettns.Contains(r.Ettn)).ToList())
                {
                    count++;
                    if (status == null)
                        Requests.Remove(request);
                    else
                        request.Status = status;
                }
                return new object[] { "talepGuncellendi(" + count + ");" };
            }
        }

        /// <summary>Checks every signature of a CMS that carries its content, and returns the content as text and the first signer's subject.</summary>
        public static string Verify(byte[] aCms, out string aSigner)
        {
            CmsSignedData signedData = new CmsSignedData(aCms);
            if (signedData.SignedContent == null)
                throw new CmsException("content missing");
            aSigner = null;
            foreach (SignerInformation info in signedData.GetSignerInfos().GetSigners())
            {
                X509Certificate cert = signedData.GetCertificates().EnumerateMatches(info.SignerID).Cast<X509Certificate>().First();
                if (!info.Verify(cert))
                    throw new CmsException("signature does not verify");
                aSigner = aSigner ?? cert.SubjectDN.ToString();
            }
            if (aSigner == null)
                throw new CmsException("no signer");
            using (MemoryStream content = new MemoryStream())
            {
                signedData.SignedContent.Write(content);
                return Encoding.UTF8.GetString(content.ToArray());
            }
        }

        /// <summary>A PDF whose last signature (ByteRange + Contents) verifies as a detached CMS over the ranges.</summary>
        public static bool IsSignedPdf(byte[] aPdf)
        {
            string latin = Encoding.GetEncoding("ISO-8859-1").GetString(aPdf);
            Match range = Regex.Matches(latin, "/ByteRange\\s*\\[\\s*(\\d+)\\s+(\\d+)\\s+(\\d+)\\s+(\\d+)\\s*\\]").Cast<Match>().LastOrDefault();
            if (range == null)
                return false;
            int[] r = Enumerable.Range(1, 4).Select(i => int.Parse(range.Groups[i].Value)).ToArray();
            byte[] signed = new byte[r[1] + r[3]];
            Array.Copy(aPdf, r[0], signed, 0, r[1]);
            Array.Copy(aPdf, r[2], signed, r[1], r[3]);
            string hex = latin.Substring(r[0] + r[1] + 1, r[2] - r[0] - r[1] - 2).TrimEnd('0');
            if (hex.Length % 2 == 1)
                hex += "0";
            byte[] cms = Enumerable.Range(0, hex.Length / 2).Select(i => Convert.ToByte(hex.Substring(2 * i, 2), 16)).ToArray();
            try
            {
                CmsSignedData signedData = new CmsSignedData(new CmsProcessableByteArray(signed), cms);
                foreach (SignerInformation info in signedData.GetSignerInfos().GetSigners())
                    if (!info.Verify(signedData.GetCertificates().EnumerateMatches(info.SignerID).Cast<X509Certificate>().First()))
                        return false;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private void Keep(string aName, byte[] aData)
        {
            string folder = Path.Combine(Folder, "received");
            Directory.CreateDirectory(folder);
            File.WriteAllBytes(Path.Combine(folder, Path.GetFileName(aName)), aData);
        }

        public void Dispose()
        {
            mListener.Close();
        }

        /// <summary>PortalServlets.exe &lt;port&gt; &lt;folder&gt;: serves until Enter is pressed or the input ends.</summary>
        public static void Main(string[] args)
        {
            using (PortalServlets servlets = new PortalServlets(int.Parse(args[0]), Path.GetFullPath(args[1])))
            {
                Console.WriteLine("Portal servlets on " + servlets.Url + "/ (folder " + servlets.Folder + ")");
                if (Console.ReadLine() == null)
                    Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
