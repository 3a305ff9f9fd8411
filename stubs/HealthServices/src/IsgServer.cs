// Stands in for the İSG web application that starts 009's jobs and the IBYS REST API it sends to:
// - GET /ibys/<name>: the documents to sign (put with Belge, else the file of that name in Klasor when set).
// - POST <any path>/token (grant_type=password, username, password): a bearer token for the calls below.
// - POST /IbysGonderimDonus: the result callback (JSON of 009's Log.Sonuc), kept in Donusler; with a bearer token
//   when one is sent (an unknown token is refused).
// - POST /api/EgitimBilgisiBildirXml, /api/MuayeneBildirXml (bearer token): a training or examination report,
//   JSON {kullanici, veriseti (Base64 document), imzaliveriseti (Base64 CMS)}; the CMS must hold a valid signature over
//   the document; it is kept under a new number (EGT-n / MYN-n), which the answer's data gives.
// - POST /api/CalletorEgitimSorgula, /api/CalletorMuayeneSorgula (bearer token): JSON {kullanici, sorguno}; the
//   answer's data tells the kept report (its number, the signer, whether it carries a timestamp).
// Answers are JSON {state, message, data}.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.X509;

namespace HealthServices
{
    public sealed class IsgServer : LoopbackServer
    {
        /// <summary>The result callbacks received, in order.</summary>
        public readonly List<JObject> Donusler = new List<JObject>();
        /// <summary>The reports kept, by number.</summary>
        public readonly Dictionary<string, Bildirim> Bildirimler = new Dictionary<string, Bildirim>();
        private readonly Dictionary<string, byte[]> mBelgeler = new Dictionary<string, byte[]>();
        private readonly HashSet<string> mTokenlar = new HashSet<string>();
        /// <summary>A folder whose files are served under /ibys/ too (the one given at start), or null.</summary>
        public string Klasor;

        public sealed class Bildirim
        {
            public string No, Kullanici, Imzalayan;
            public byte[] Belge;
            public bool ZamanDamgali;
        }

        public IsgServer(int aPort) : base(aPort)
        {
        }

        public string ApiUrl => Url + "api";

        public void Belge(string aName, byte[] aContent)
        {
            lock (mBelgeler) mBelgeler[aName] = aContent;
        }

        protected override string Answer(HttpListenerRequest aRequest, string aBody, HttpListenerResponse aResponse)
        {
            string path = aRequest.Url.AbsolutePath;
            if (aRequest.HttpMethod == "GET" && path.StartsWith("/ibys/"))
            {
                byte[] belge;
                lock (mBelgeler) mBelgeler.TryGetValue(path.Substring(6), out belge);
                string dosya = Klasor == null ? null : System.IO.Path.Combine(Klasor, System.IO.Path.GetFileName(path));
                if (belge == null && System.IO.File.Exists(dosya)) belge = System.IO.File.ReadAllBytes(dosya);
                if (belge == null) { aResponse.StatusCode = 404; return ""; }
                aResponse.OutputStream.Write(belge, 0, belge.Length);
                return "";
            }
            aResponse.ContentType = "application/json";
            lock (Donusler)
            {
                if (path.EndsWith("/token"))
                {
                    var form = System.Web.HttpUtility.ParseQueryString(aBody);
                    if (form["grant_type"] != "password" || string.IsNullOrEmpty(form["username"]) || string.IsNullOrEmpty(form["password"]))
                    {
                        aResponse.StatusCode = 400;
                        return "{\"error\":\"invalid_grant\"}";
                    }
                    string token = Guid.NewGuid().ToString("N");
                    mTokenlar.Add(token);
                    return JsonConvert.SerializeObject(new { access_token = token, token_type = "bearer", expires_in = 3600 });
                }
                string auth = aRequest.Headers["Authorization"];
                bool yetkili = auth != null && auth.StartsWith("Bearer ") && mTokenlar.Contains(auth.Substring(7));
                if ((auth != null || path.StartsWith("/api/")) && !yetkili)
                {
                    aResponse.StatusCode = 401;
                    return Sonuc(false, "Yetkisiz erişim", null);
                }
                JObject istek = JObject.Parse(aBody);
                switch (path)
                {
                    case "/IbysGonderimDonus":
                        Donusler.Add(istek);
                        return Sonuc(true, "", "Sonuç alındı");
                    case "/api/EgitimBilgisiBildirXml":
                        return Bildir("EGT-", istek);
                    case "/api/MuayeneBildirXml":
                        return Bildir("MYN-", istek);
                    case "/api/CalletorEgitimSorgula":
                    case "/api/CalletorMuayeneSorgula":
                        Bildirim bildirim;
                        if (!Bildirimler.TryGetValue((string)istek["sorguno"] ?? "", out bildirim) || bildirim.Kullanici != (string)istek["kullanici"])
                            return Sonuc(false, "Kayıt bulunamadı", null);
                        return Sonuc(true, "", JsonConvert.SerializeObject(new { bildirimNo = bildirim.No, imzalayan = bildirim.Imzalayan, zamanDamgali = bildirim.ZamanDamgali }));
                }
                aResponse.StatusCode = 404;
                return Sonuc(false, "Bilinmeyen adres", null);
            }
        }

        private string Bildir(string aOnEk, JObject aIstek)
        {
            byte[] belge = Convert.FromBase64String((string)aIstek["veriseti"] ?? "");
            CmsSignedData cms;
            try { cms = new CmsSignedData(Convert.FromBase64String((string)aIstek["imzaliveriseti"] ?? "")); }
            catch (Exception) { return Sonuc(false, "İmzalı veri okunamadı", null); }
            byte[] icerik = null;
            if (cms.SignedContent != null) { var ms = new System.IO.MemoryStream(); cms.SignedContent.Write(ms); icerik = ms.ToArray(); }
            SignerInformation imzaci = cms.GetSignerInfos().GetSigners().Cast<SignerInformation>().FirstOrDefault();
            X509Certificate sertifika = imzaci == null ? null : cms.GetCertificates().EnumerateMatches(imzaci.SignerID).FirstOrDefault();
            if (icerik == null || !icerik.SequenceEqual(belge) || sertifika == null || !imzaci.Verify(sertifika))
                return Sonuc(false, "İmza doğrulanamadı", null);
            Bildirim bildirim = new Bildirim
            {
                No = aOnEk + (Bildirimler.Count + 1),
                Kullanici = (string)aIstek["kullanici"],
                Imzalayan = sertifika.SubjectDN.ToString(),
                Belge = belge,
                ZamanDamgali = imzaci.UnsignedAttributes?[Org.BouncyCastle.Asn1.Pkcs.PkcsObjectIdentifiers.IdAASignatureTimeStampToken] != null
            };
            Bildirimler[bildirim.No] = bildirim;
            return Sonuc(true, "Bildirim alındı", bildirim.No);
        }

        private static string Sonuc(bool aState, string aMessage, string aData)
        {
            return JsonConvert.SerializeObject(new { state = aState, message = aMessage, data = aData });
        }
    }
}
