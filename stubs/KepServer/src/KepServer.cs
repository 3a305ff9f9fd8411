// Stands in for the zalmezo-kep server that 004_ZenleNo's main window signs for, on 127.0.0.1 only. Every request
// must carry the application key (header KepApplication-Token: KEPAPP), else 401.
// - POST kep/{code} with the window's SignModel ({"tc":…,"mime":…}): for a code issued at start to that TC number,
//   answers the data to sign (new random text each time, kept for the code); unknown code 404, other TC 403;
// - GET kep/timestamp: the TimeStampInfo ({"HostUrl":…,"CustomerId":0,"Password":""}) of the time-stamp server
//   given at start (HostUrl null without one);
// - POST kep/{code}/signature with a CAdES signature (DER CMS, detached): checks that it signs the data last handed
//   out for the code with a certificate of that TC number (subject SERIALNUMBER), and, when a time-stamp server was
//   given, that it holds a signature time-stamp over its signature value (checked with the certificate in the token);
//   then answers 200 and takes the code out of use, else 400 with the reason.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.Tsp;
using Org.BouncyCastle.X509;

namespace KepServer
{
    public sealed class KepServer : IDisposable
    {
        public const string TokenHeaderName = "KepApplication-Token";
        public const string ApplicationKey = "KEPAPP";

        private readonly HttpListener mListener = new HttpListener();
        private readonly IDictionary<string, string> mCodes;
        private readonly IDictionary<string, byte[]> mData = new Dictionary<string, byte[]>();
        private readonly string mTimestampUrl;

        /// <summary>The address to put in the program's KepServerAddress setting, e.g. http://127.0.0.1:8340/.</summary>
        public string Url { get; }

        /// <summary>Signatures accepted, by code.</summary>
        public IDictionary<string, byte[]> Accepted { get; } = new Dictionary<string, byte[]>();

        /// <param name="aCodes">codes the web page would show -> TC number of the user they were issued to</param>
        /// <param name="aTimestampUrl">time-stamp server the signatures must be stamped by, or null</param>
        public KepServer(int aPort, IDictionary<string, string> aCodes, string aTimestampUrl)
        {
            mCodes = aCodes;
            mTimestampUrl = aTimestampUrl;
            Url = "http://127.0.0.1:" + aPort + "/";
            mListener.Prefixes.Add(Url);
            mListener.Start();
            new Thread(Serve) { IsBackground = true, Name = "KepServer" }.Start();
        }

        private void Serve()
        {
            while (mListener.IsListening)
            {
                HttpListenerContext context;
                try { context = mListener.GetContext(); }
                catch (Exception) { return; }
                try { Answer(context); }
                catch (Exception ex) { Console.Error.WriteLine("KepServer: " + ex.Message); }
            }
        }

        private void Answer(HttpListenerContext aContext)
        {
            HttpListenerRequest request = aContext.Request;
            MemoryStream body = new MemoryStream();
            request.InputStream.CopyTo(body);
            string[] path = request.Url.AbsolutePath.Trim('/').Split('/');
            int status = 200;
            byte[] answer;
            lock (mData)
            {
                string code = path.Length > 1 ? path[1] : "";
                if (request.Headers[TokenHeaderName] != ApplicationKey)
                    answer = Fail(ref status, 401, "Uygulama anahtarı geçersiz.");
                else if (path.Length == 2 && code == "timestamp" && request.HttpMethod == "GET")
                    answer = Encoding.UTF8.GetBytes(new JObject { ["HostUrl"] = mTimestampUrl, ["CustomerId"] = 0, ["Password"] = "" }.ToString());
                else if (path[0] != "kep" || path.Length < 2 || path.Length > 3 || request.HttpMethod != "POST" || (path.Length == 3 && path[2] != "signature"))
                    answer = Fail(ref status, 404, "Bulunamadı: " + request.Url.AbsolutePath);
                else if (!mCodes.ContainsKey(code))
                    answer = Fail(ref status, 404, "Kod bulunamadı ya da kullanıldı: " + code);
                else if (path.Length == 2)
                {
                    string tc = (string)JObject.Parse(Encoding.UTF8.GetString(body.ToArray()))["tc"];
                    if (tc != mCodes[code])
                        answer = Fail(ref status, 403, "Kod bu kullanıcıya verilmedi.");
                    else
                        answer = mData[code] = Encoding.UTF8.GetBytes("zalmezo-kep giriş " + code + " " + Guid.NewGuid().ToString("N") + " " + DateTime.UtcNow.ToString("o"));
                }
                else
                {
                    string error = mData.ContainsKey(code) ? Check(body.ToArray(), mData[code], mCodes[code]) : "Kod için veri alınmadı.";
                    if (error == null)
                    {
                        Accepted[code] = body.ToArray();
                        mCodes.Remove(code);
                        mData.Remove(code);
                        answer = Text("İmza kabul edildi.");
                    }
                    else
                        answer = Fail(ref status, 400, error);
                }
            }
            aContext.Response.StatusCode = status;
            aContext.Response.OutputStream.Write(answer, 0, answer.Length);
            aContext.Response.Close();
        }

        private static byte[] Text(string aText)
        {
            return Encoding.UTF8.GetBytes(aText);
        }

        private static byte[] Fail(ref int aStatus, int aCode, string aText)
        {
            aStatus = aCode;
            return Text(aText);
        }

        /// <summary>Null when the signature is good, else why not.</summary>
        private string Check(byte[] aSignature, byte[] aData, string aTc)
        {
            try
            {
                CmsSignedData signed = new CmsSignedData(new CmsProcessableByteArray(aData), aSignature);
                SignerInformation signer = signed.GetSignerInfos().GetSigners().Cast<SignerInformation>().Single();
                X509Certificate cert = signed.GetCertificates().EnumerateMatches(signer.SignerID).Single();
                if (!signer.Verify(cert))
                    return "İmza doğrulanamadı.";
                if (cert.SubjectDN.GetValueList(X509Name.SerialNumber).Cast<string>().SingleOrDefault() != aTc)
                    return "Sertifika bu kullanıcının değil.";
                if (mTimestampUrl == null)
                    return null;
                Org.BouncyCastle.Asn1.Cms.Attribute stamp = signer.UnsignedAttributes?[PkcsObjectIdentifiers.IdAASignatureTimeStampToken];
                if (stamp == null)
                    return "İmzada zaman damgası yok.";
                TimeStampToken token = new TimeStampToken(new CmsSignedData(stamp.AttrValues[0].GetEncoded()));
                token.Validate(token.GetCertificates().EnumerateMatches(token.SignerID).Cast<X509Certificate>().Single());
                using (SHA256 sha = SHA256.Create())
                    if (token.TimeStampInfo.HashAlgorithm.Algorithm.Id != "2.16.840.1.101.3.4.2.1" || !token.TimeStampInfo.GetMessageImprintDigest().SequenceEqual(sha.ComputeHash(signer.GetSignature())))
                        return "Zaman damgası imzaya ait değil.";
                return null;
            }
            catch (Exception ex)
            {
                return "İmza okunamadı: " + ex.Message;
            }
        }

        public void Dispose()
        {
            mListener.Close();
        }

        /// <summary>
        /// Usage: KepServer.exe [port] [code=tc ...] [--tsa url] (default port 8340). Runs until killed.
        /// </summary>
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8340;
            var codes = new Dictionary<string, string>();
            string tsa = null;
            for (int i = 1; i < args.Length; i++)
            {
                string[] kv = args[i].Split('=');
                if (args[i] == "--tsa")
                    tsa = args[++i];
                else
                    codes[kv[0]] = kv[1];
            }
            using (KepServer server = new KepServer(port, codes, tsa))
            {
                Console.WriteLine("KEP server stand-in listening on " + server.Url);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
