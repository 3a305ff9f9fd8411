/*
 * Reads a Base64 parameter string, checks the fields that the requested operation code needs,
 * loads the document from the parameters or by download, and then signs, forwards or queries it.
 * imzalaGonder drives the whole path. ParametreAyikla fills the static fields, and the code parsed
 * from islem decides which fields are required and whether the document and results travel over
 * the web. WebUrlOlustur derives the download and reporting addresses, and Gonder hands signed or
 * unsigned data to GonderimIslemleri and reports the outcome. All state lives in static fields, so
 * each call overwrites what the previous one left, and a key absent from a new parameter string
 * keeps its earlier value.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml;

using System.Net;
using System.IO;
using System.ServiceModel;

using System.Reflection;
using System.Windows.Forms;

using tr.gov.galrebex.renvevik.esya.api.asn.x509;
using tr.gov.galrebex.renvevik.esya.api.cmssignature;
using tr.gov.galrebex.renvevik.esya.api.cmssignature.attribute;
using tr.gov.galrebex.renvevik.esya.api.certificate.validation;
using tr.gov.galrebex.renvevik.esya.api.certificate.validation.policy;
using tr.gov.galrebex.renvevik.esya.api.common.crypto;
using tr.gov.galrebex.renvevik.esya.api.common.util;
using tr.gov.galrebex.renvevik.esya.api.smartcard.pkcs11;

using tr.gov.galrebex.renvevik.esya.api.certificate.validation.crl;
using tr.gov.galrebex.renvevik.esya.api.certificate.validation.ocsp;
using tr.gov.galrebex.renvevik.esya.api.xmlsignature;
using tr.gov.galrebex.renvevik.esya.api.xmlsignature.reference;
using tr.gov.galrebex.renvevik.esya.api.certificate.validation.provider.http;
using tr.gov.galrebex.renvevik.esya.api.certificate.validation.policy.rules;
using tr.gov.galrebex.renvevik.esya.api.certificate.validation.provider.service;
using System.Security;

using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.text.pdf.security;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Security.Certificates;
using System.Security.Cryptography.X509Certificates;
using tr.gov.galrebex.renvevik.esya.api.smartcard.config;
using System.Data;

using System.IO.Packaging;
using tr.gov.galrebex.renvevik.esya.api.xmlsignature.construct;
using tr.gov.galrebex.renvevik.esya.api.common.util.bag;
using tr.gov.galrebex.renvevik.esya.api.xmlsignature.signature;
using tr.gov.galrebex.renvevik.esya.api.xmlsignature.validation;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography;
using RenkliEncryption;


namespace imza
{
    /// <summary>
    /// Instances hold no state of their own: every field is static and shared by all instances and
    /// calls in the process, so overlapping calls read and write the same values.
    /// </summary>
    public class ESigner
    {
        /// <summary>
        /// Address for result reports. It is set from the url key, replaced by the webUrl argument
        /// in WebUrlOlustur, or derived there from the part of dosyaStr before /ibys/.
        /// </summary>
        public static string isgUrl = "";
        /// <summary>
        /// Address the document is downloaded from in web mode, built by WebUrlOlustur.
        /// </summary>
        public static string dosyaUrl = "";
        /// <summary>
        /// Set from the api key and used when the apiUrl argument is empty.
        /// </summary>
        public static string apiadres = "";

        /// <summary>
        /// Raw operation code text from the i key; imzalaGonder parses it into islemKodu and passes
        /// the text itself on to reporting and dispatch calls.
        /// </summary>
        public static string  islem = "";
        /// <summary>
        /// Value of the d key: Base64 document content, or in web mode a download address, or for
        /// query codes the Base64 of the number to look up.
        /// </summary>
        public static string dosyaStr = "";
        public static string RecordCode = "";
        public static string CitizenId = "";
        public static string parola = "";
        public static string pin = "";
        public static string tesis = "";
        public static string gelisID = "";
        public static string json = "";
        public static string zamanDamgasi = "";

        public static int islemKodu = 0;
        /// <summary>
        /// Document bytes after loading: for codes 99 and 100 the request body source, for query
        /// codes the number text.
        /// </summary>
        public static byte[]  dosya = null;
        /// <summary>
        /// Output of the signer; null means signing failed, and imzalaGonder then returns false.
        /// </summary>
        public static byte[]  imzalidosya = null;
        /// <summary>
        /// 1 for PDF and prescription signing, 2 for CAdES signing; only 2 takes the gonderimyap
        /// branch after signing.
        /// </summary>
        public static int gonderimturu = 0;
        /// <summary>
        /// True when results go to log.WebSonucGonder and, except for codes 302 and 502, the
        /// document is downloaded rather than decoded from dosyaStr.
        /// </summary>
        public static bool WebGonderim = false;
        /// <summary>
        /// Every accepted code assigns this before it is checked, so its starting value never
        /// decides anything.
        /// </summary>
        public static bool parametreKontrol = true;
        public static bool tokenal = true;
        public static string logdir = "";


        public static Log log = new Log();
        /// <summary>
        /// Folder of the running assembly; the default log folder is its temp subfolder, and it is
        /// also passed to the encryptor for codes 99 and 100.
        /// </summary>
        private static string dir = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);



        /// <summary>
        /// Returns true when the operation finished or was handed to Gonder, and false on any
        /// logged failure. parametreler must be Base64 of UTF-8 text made of #-separated key-value
        /// pairs; invalid Base64 throws out of this method, because parsing happens outside any
        /// try. gonderimyap matters only for CAdES codes: false delivers the signed data directly,
        /// true forwards it to the API.
        /// </summary>
        public bool imzalaGonder(string parametreler, bool parametreGoster=false, string webUrl = "", string apiUrl="", bool gonderimyap=false, bool usetoken = true, string logpath="")
        {
            ParametreAyikla(parametreler, parametreGoster);
            
            tokenal = usetoken;
            // An empty logpath selects the temp folder beside the assembly.
            if (logpath == "") logdir = dir + "\\temp\\"; else logdir = logpath;
            
            bool sonuc;

            if (String.IsNullOrEmpty(islem))
            {
                log.write("Hata Kodu: -1. işlem kodu parametresi gönderilmemiş", true, "", "", "");
                sonuc = false;
            }
            else
            {
                try
                {
                    // Convert.ToInt16 throws on non-numeric text or on values outside the short
                    // range, such as 40000, and either case ends the call as a format error.
                    islemKodu = Convert.ToInt16(islem);
                }
                catch
                {
                    log.write("Hata Kodu: -1. işlem kodu parametresi formatı hatalı", true, "", "", "");
                    sonuc = false;
                    return sonuc;
                }


                // Each branch sets which parameters are mandatory and whether the document and
                // results travel over the web. Code 90 signs a PDF and always uses the web path.
                if (islemKodu == 90)
                {
                    parametreKontrol = !String.IsNullOrEmpty(dosyaStr) 
                        && !String.IsNullOrEmpty(RecordCode) 
                        && !String.IsNullOrEmpty(pin) ;
                    WebGonderim = true;
                }
                else if (islemKodu == 99 || islemKodu == 100)
                {
                    // Code 99 needs no parameters because it reads rrsjson.json from disk; 100
                    // takes its request from the downloaded document.
                    parametreKontrol = islemKodu == 99 || (islemKodu == 100 && !String.IsNullOrEmpty(dosyaStr));
                    WebGonderim = (islemKodu == 100) ? true : false;
                }
                else if (islemKodu > 100 && islemKodu < 300)
                {
                    // Prescription codes 101–299 need the full credential set; 1xx codes report
                    // over the web, while 2xx codes take the document inline.
                    parametreKontrol = !String.IsNullOrEmpty(dosyaStr)
                                       && !String.IsNullOrEmpty(RecordCode)
                                       && !String.IsNullOrEmpty(CitizenId)
                                       && !String.IsNullOrEmpty(parola)
                                       && !String.IsNullOrEmpty(pin)
                                       && !String.IsNullOrEmpty(tesis);
                    WebGonderim = (islemKodu<200) ? true : false;
                }
                else if (islemKodu == 301 || islemKodu == 401)
                {
                    // The x01 CAdES codes also need the zd value in zamanDamgasi.
                    parametreKontrol = !String.IsNullOrEmpty(pin)
                                       && !String.IsNullOrEmpty(dosyaStr)
                                       && !String.IsNullOrEmpty(RecordCode)
                                       && !String.IsNullOrEmpty(zamanDamgasi);
                    WebGonderim = (islemKodu == 301) ? true : false;
                }
                else if (islemKodu == 302 || islemKodu == 402 || islemKodu == 502 || islemKodu == 602 || islemKodu ==702 || islemKodu == 802)
                {
                    // Query codes need only the record code and the document, which carries the
                    // number to look up.
                    parametreKontrol = !String.IsNullOrEmpty(dosyaStr)
                                       && !String.IsNullOrEmpty(RecordCode);
                    // Of these, 302 and 502 are web codes, but below they still decode the number
                    // from dosyaStr instead of downloading it.
                    WebGonderim = (islemKodu == 302 || islemKodu == 502) ? true : false;
                }
                else if (islemKodu == 501 || islemKodu == 601 || islemKodu == 701 || islemKodu == 801)
                {
                    parametreKontrol = !String.IsNullOrEmpty(pin)
                                       && !String.IsNullOrEmpty(dosyaStr)
                                       && !String.IsNullOrEmpty(RecordCode)
                                       && !String.IsNullOrEmpty(zamanDamgasi);
                    // 501 and 701 report over the web; 601 and 801 do not.
                    WebGonderim = (islemKodu == 501 || islemKodu == 701) ? true : false;
                }
                else
                {
                    log.write("Hata Kodu: -1. işlem kodu parametresi değer aralıkları dışında", true, "", "", "");
                    sonuc = false;
                    return sonuc;
                }

                // On missing parameters a report is sent only when a url key was given;
                // WebUrlOlustur has not run yet, so isgUrl holds just that value.
                if (parametreKontrol == false)
                {
                    log.write("Hata Kodu: -1. parametreler eksik gönderilmiş", true, "", "", "");
                    if (isgUrl != "") log.WebSonucGonder("-1", "Parametreler eksik gönderilmiş", islem, RecordCode, isgUrl, "");
                    sonuc = false;
                }
                else if (islemKodu > 100 && String.IsNullOrEmpty(dosyaStr))
                {
                    log.write("Hata Kodu: -1. imzalanacak dosya bulunamadı", true, "", "", "");
                    if (isgUrl != "") log.WebSonucGonder("-1", "imzalanacak dosya bulunamadı", islem, RecordCode, isgUrl, "");
                    sonuc = false;
                }
                else
                {
                    try
                    {
                        if (WebGonderim)
                        {
                            // Must run before the download so that dosyaUrl and isgUrl reflect
                            // webUrl or the /ibys/ split of dosyaStr.
                            WebUrlOlustur(webUrl);
                            // 302 and 502 carry the query number in dosyaStr itself; 702 never
                            // reaches this line because it is not a web code.
                            if (islemKodu == 302 || islemKodu == 502 || islemKodu == 702)
                                dosya = Convert.FromBase64String(dosyaStr);
                            else
                            {
                                log.write("Xml dosya alınıyor...(" + dosyaUrl + ")", false, "", "", "");
                                bool useProxy = false;
                                string proxyServer = "", proxyUser = "", proxyPassword = "";
                                // A missing useProxy setting throws on ToString, and the empty
                                // catch swallows it, leaving the proxy off.
                                try { useProxy = (System.Configuration.ConfigurationManager.AppSettings["useProxy"].ToString() == "1"); }
                                catch { }
                                try
                                {
                                    if (useProxy)
                                    {
                                        proxyServer = System.Configuration.ConfigurationManager.AppSettings["proxyServer"].ToString();
                                        proxyUser = System.Configuration.ConfigurationManager.AppSettings["proxyUser"].ToString();
                                        proxyPassword = System.Configuration.ConfigurationManager.AppSettings["proxyPassword"].ToString();

                                        if (proxyServer == "" || proxyUser == "" || proxyPassword == "")
                                        {
                                            log.write("sonucKodu=-1 \r\nsonucMesaji=Proxy bilgileri girilmemiş.", true, "", "", "");
                                            sonuc = false;
                                            return sonuc;
                                        }

                                        // DefaultWebProxy is process-wide, so the WebClient below
                                        // and any later default requests go through this proxy.
                                        WebProxy proxy = new WebProxy(proxyServer);
                                        proxy.Credentials = new NetworkCredential(proxyUser, proxyPassword);
                                        WebRequest.DefaultWebProxy = proxy;
                                    }
                                    else
                                    {
                                        // Without a configured proxy, the system proxy is used
                                        // with the current user's credentials.
                                        WebRequest.DefaultWebProxy = System.Net.WebRequest.GetSystemWebProxy();
                                        WebRequest.DefaultWebProxy.Credentials = CredentialCache.DefaultNetworkCredentials;
                                    }
                                }
                                catch (Exception pe) { log.write("Proxy ayar hatası: " + pe.Message, true, "", "", ""); }

                                try
                                {
                                    // Sets the process-wide protocol to TLS 1.2 alone before
                                    // downloading.
                                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                                    WebClient web_client = new WebClient();
                                    dosya = web_client.DownloadData(dosyaUrl);

                                    // For every code except 90 the download is Base64 text and is
                                    // decoded to bytes; for 90 the downloaded bytes are the PDF
                                    // itself. The local dosyaStr here shadows the static field and
                                    // leaves it unchanged.
                                    if (islemKodu != 90)
                                    {
                                        string dosyaStr = System.Text.Encoding.UTF8.GetString(dosya);
                                        dosya = Convert.FromBase64String(dosyaStr);
                                    }
                                }
                                catch (Exception we)
                                {
                                    log.write("Hata: " + we.Message, true, islem, RecordCode, isgUrl);
                                    sonuc = false;
                                    return sonuc;
                                }
                            }
                        }
                        else
                        {
                            // Non-web codes always carry the document inline as Base64.
                            dosya = Convert.FromBase64String(dosyaStr);
                        }
                    }
                    catch (Exception e)
                    {
                        // Decoding and setup errors end the call here; download failures are
                        // caught and reported above.
                        log.write("Hata Kodu: -1. Dosya okuma Hatası (" + dosyaUrl + ")" + e.Message + " " + e.InnerException, true, "", "", "");
                        if (WebGonderim) log.WebSonucGonder("1", "Dosya okuma Hatası(" + dosyaUrl + ") " + e.Message + " " + e.InnerException, isgUrl, RecordCode, isgUrl, "");
                        sonuc = false;
                        return sonuc;
                    }

                    if (islemKodu == 90)
                    {
                        gonderimturu = 1;
                        // The PDF signer receives the pin and the raw downloaded bytes; its
                        // result, or null, is later passed to Gonder under code 90.
                        PdfSigner PdfSigner = new PdfSigner();

                        log.write("pdf imzalama başlatılıyor", false, "", "", "");
                        imzalidosya = PdfSigner.SignPDF(pin, dosya, islem, RecordCode, isgUrl);

                    }
                    else if (islemKodu == 99 || islemKodu == 100)
                    {
                        try
                        {
                            // The old result is removed first so that a leftover file is not read
                            // as this call's output; File.Delete does nothing when the file is
                            // absent. Both file names resolve against the working directory, not
                            // dir.
                            System.IO.File.Delete(@"rrsjson_result.json");

                            string requestBody = "";
                            log.write("Reçete içeriği okunyor", false, "", "", "");
                            if(islemKodu==99)  requestBody = System.IO.File.ReadAllText(@"rrsjson.json", Encoding.UTF8);
                            else requestBody = Encoding.UTF8.GetString(dosya);

                            log.write("Ereçetem servisine gönderim yapılıyor", false, "", "", "");
                            // The encryptor receives the request text, the assembly folder and a
                            // fixed service address; its returned string is the result that is
                            // reported or written.
                            string result = (new RenkliEncryption.RenkliEncryptor()).Encrypt(requestBody, dir, true, "https://recetem.enabiz.gov.tr");
                            log.write("Gönderim yapıldı, sonuç dosyası yazılıyor", true, "", "", "");

                            // 100 reports the result over the web, and 99 writes it to
                            // rrsjson_result.json; both return without reaching Gonder.
                            if (WebGonderim)
                            {
                                log.WebSonucGonder("0", result, islem, RecordCode, isgUrl, "");
                                sonuc = true;
                                return sonuc;
                            }
                            else
                            {
                                System.IO.File.WriteAllText(@"rrsjson_result.json", result, Encoding.UTF8);
                                sonuc = true;
                            }
                        }
                        catch (Exception hat2)
                        {
                            if (WebGonderim) log.WebSonucGonder("-1", hat2.Message, islem, RecordCode, isgUrl, "");
                            log.write("Hata Kodu: -1 " + hat2.Message + " " + hat2.InnerException, true, "", "", "");
                            sonuc = false;
                        }
                        return sonuc;
                    }
                    else if (islemKodu > 100 && islemKodu < 300)
                    {
                        gonderimturu = 1; //reçete gönderimi
                        log.write("imzalama işlemi başlatılıyor.", false, "", "", "");

                        // Signs the prescription document; for code 250 the signed text is also
                        // saved locally before forwarding.
                        imzalidosya = islemler.eReceteImzala(dosya, pin, islem, RecordCode, isgUrl);
                        string imzaliDosyaStr = (imzalidosya == null) ? null : System.Text.Encoding.UTF8.GetString(imzalidosya);
                        if (islemKodu == 250 && imzalidosya != null) log.imzaliDosyaKaydet(RecordCode, imzaliDosyaStr, imzalidosya);
                    }
                    else if (islemKodu == 301 || islemKodu == 401 || islemKodu == 501 || islemKodu == 601 || islemKodu == 701 || islemKodu == 801)
                    {
                        gonderimturu = 2; //Cades imzalama
                        log.write("imzalama işlemi başlatılıyor.", false, "", "", "");

                        // CAdES signing takes the zd value in addition to the pin.
                        imzalidosya = islemler.CadesImzala(dosya, pin, islem, RecordCode, zamanDamgasi, isgUrl);
                    }
                    else if (islemKodu % 100 == 2)
                    {
                        // 302…802 query IBYS for the number given in the document; nothing is signed.
                        Gonder(islemKodu, null, dosya, apiUrl != "" ? apiUrl : apiadres);
                        // Returns true whether or not the query succeeded; its outcome reaches
                        // anyone only through the web report.
                        sonuc = true;
                        return sonuc;
                    }

                    // Only the signing branches reach this point, so imzalidosya holds this call's
                    // output.
                    if (imzalidosya == null) sonuc = false;
                    else
                    {
                        if (gonderimturu == 2)
                        {
                            // With gonderimyap false, the signed CAdES data is the result: it goes
                            // back over the web with code 200 or is saved locally, and nothing is
                            // sent to the API.
                            if (gonderimyap == false)
                            {
                                string imzaliDosyaStr = System.Text.Encoding.UTF8.GetString(imzalidosya);
                                log.write("imzalama işlemi başarılı", true, "", "", "");
                                if (WebGonderim) log.WebSonucGonder("200", "İmzalama işlemi başarılı", islem, RecordCode, isgUrl, imzaliDosyaStr);
                                else log.imzaliDosyaKaydet(RecordCode, imzaliDosyaStr, imzalidosya);
                                sonuc = true;
                                return sonuc;
                            }
                            else
                            {
                                // An API address is required before forwarding: the apiUrl
                                // argument comes first, then the api key, and otherwise the call
                                // fails.
                                if (apiUrl == "")
                                {
                                    if (apiadres != "") apiUrl = apiadres;
                                    else
                                    {
                                        log.write("Api adresi belirtilmemiş", true, "", "", "");
                                        sonuc = false;
                                        return sonuc;
                                    }
                                }
                            }
                        }

                        // Code 90 and the prescription codes arrive here directly; their apiUrl
                        // may be empty, because Gonder uses it only for codes of 300 and above.
                        Gonder(islemKodu, imzalidosya, dosya, apiUrl);
                        sonuc = true;
                    }
                }
            }

            return sonuc;
        }



        /// <summary>
        /// Turns the operation into a Log.Sonuc and, in web mode, reports it together with the
        /// record code. The unsigned data handed to ibysGonderimi comes from the static dosya
        /// field, and the code 90 branch encodes the static imzalidosya; both hold the same bytes
        /// that imzalaGonder passes in.
        /// </summary>
        static private void Gonder (int islemkodu, byte[] imzaliDosya, byte[] imzasizDosya = null, string apiurl = "")
        {
            if (islemKodu == 99) return;

            Log.Sonuc sonuc = new Log.Sonuc();
            GonderimIslemleri GonderimIslemleri = new GonderimIslemleri();


            if (islemkodu == 90)
            {
                if (imzaliDosya != null) {
                    // A signed PDF goes back Base64-encoded in uyariMesaji, and the result code
                    // stays at its default.
                    sonuc.uyariMesaji = Convert.ToBase64String(imzalidosya);
                 }
                else
                {
                    sonuc.sonucKodu = "-1";
                    sonuc.sonucMesaji = "Dosya imzalama sırasında bir hata meydana geldi";
                }

            }
            else if (islemkodu < 300)
            {
                log.write("İşlem türü: Reçete, " + islem, false, "", "", "");
                // The raw dosyaStr is passed along with the signed prescription.
                sonuc = GonderimIslemleri.ReceteGonderimi(islem, CitizenId, parola, tesis, imzaliDosya, WebGonderim, dosyaStr);
                
                // Any XML reply is saved before it is parsed below.
                if (!String.IsNullOrEmpty(sonuc.Xml)) log.XmlSonucKaydet(sonuc.Xml, "");

                // After a successful send under code 101, the ereceteNo of the first ereceteDVO
                // element is copied to veri1; for example, a reply whose ereceteDVO holds
                // ereceteNo ABC gives veri1 ABC.
                if (islemkodu == 101)
                    if (sonuc.sonucKodu == "0000")
                    {
                        XmlDocument xdd1 = new XmlDocument();
                        xdd1.LoadXml(sonuc.Xml);
                        XmlNodeList nl = xdd1.GetElementsByTagName("ereceteDVO");
                        XmlNode node = nl[0];
                        sonuc.veri1 = node["ereceteNo"].InnerText;
                    }
            }
            else
            {
                // Codes of 300 and above go to the training and examination API; for queries
                // imzaliDosya is null.
                sonuc = GonderimIslemleri.ibysGonderimi(islem, CitizenId, apiurl, dosya, imzaliDosya, "");
            }


            // Outside web mode, Gonder reports the result no further.
            if (WebGonderim)
            {
                sonuc.kayitkodu = RecordCode;
                log.WebSonucGonder(sonuc, islem, isgUrl);
            }
        }





        /// <summary>
        /// Splits the text on # into pieces and each piece on -, taking the first part as the key
        /// and the second as the value. Unknown keys are ignored, and a known key with no hyphen
        /// throws IndexOutOfRangeException. Only d keeps one extra hyphen: d-abc-def gives abc-def,
        /// while p-12-34 gives 12.
        /// </summary>
        static private void ParametreAyikla(string base64string, bool parametregoster)
        {
            byte[] barray = System.Convert.FromBase64String(base64string);
            string parametreler = System.Text.Encoding.UTF8.GetString(barray);
            // The masked form keeps pin and password values out of the log.
            if (parametregoster) log.write(ParametreMaskele(parametreler), false, "", "", "");

            string[] param_array = parametreler.Split('#');

            foreach (string param in param_array)
            {
                string[] param_line = param.Split('-');
                switch (param_line[0])
                {
                    case "i":
                        islem = param_line[1];
                        break;
                    case "tc":
                        CitizenId = param_line[1];
                        break;
                    case "pa":
                        parola = param_line[1];
                        break;
                    case "tk":
                        tesis = param_line[1];
                        break;
                    case "p":
                        pin = param_line[1];
                        break;
                    case "d":
                        dosyaStr = param_line[1];
                        if(param_line.Length==3) dosyaStr += "-" + param_line[2];
                        break;
                    case "k":
                        RecordCode = param_line[1];
                        break;
                    case "url":
                        isgUrl = param_line[1];
                        break;
                    case "api":
                        apiadres= param_line[1];
                        break;
                    case "json":
                        json = param_line[1];
                        break;
                    case "zd":
                        zamanDamgasi = param_line[1];
                        break;
                }

            }
        }



        /// <summary>
        /// Replaces the value of every p- and pa- piece with ***, so i-90#p-1234#pa-x gives
        /// i-90#p-***#pa-***; all other pieces pass through unchanged.
        /// </summary>
        static private string ParametreMaskele(string parametreler)
        {
            string[] parcalar = parametreler.Split('#');
            for (int j = 0; j < parcalar.Length; j++)
                if (parcalar[j].StartsWith("p-") || parcalar[j].StartsWith("pa-")) parcalar[j] = parcalar[j].Split('-')[0] + "-***";
            return String.Join("#", parcalar);
        }



        /// <summary>
        /// pos marks the last /ibys/ in dosyaStr. When url is given, the download address becomes
        /// url plus the tail from /ibys/ (X/ibys/doc/5 with url Y gives Y/ibys/doc/5), and url
        /// becomes the report address; if /ibys/ is absent, dosyaUrl keeps its previous value.
        /// Without url, dosyaStr is downloaded as it stands and, when no url key was given, the
        /// part before /ibys/ becomes the report address.
        /// </summary>
        static private void WebUrlOlustur(string url)
        {
            int pos = dosyaStr.LastIndexOf("/ibys/");
            if (url != "")
            {
                if (pos > -1)
                    dosyaUrl = url + dosyaStr.Substring(pos, dosyaStr.Length - pos);

                isgUrl = url;

            }
            else
            {
                dosyaUrl = dosyaStr;

                if (isgUrl == "" && pos > -1)
                    isgUrl = dosyaStr.Substring(0, pos);

            }
        }




    }

}
