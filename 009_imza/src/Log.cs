/*
 * Writes timestamped log lines to text files under a log folder and sends final results as JSON to
 * a web service. A call to write with exitProgram set marks a result as final: it adds a
 * separator, copies the line to sonuc.txt and, if a URL is given, posts it as result code -1
 * through WebSonucGonder. SunucuyaGonder sets a process-wide proxy from app settings, can fetch a
 * bearer token first, then posts the result. It reports every outcome back through write as a
 * final entry with no URL, so reporting never starts another send.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using System.Configuration;

namespace imza
{
     public class Log
    {
        /// <summary>
        /// Set again by each SunucuyaGonder call from the useProxy setting; it keeps its last value
        /// if that setting can't be read.
        /// </summary>
        private bool useProxy = false;
        private string proxyServer = "";
        private string proxyUser = "";
        private string proxyPassword = "";
        private string defaultCredential = "";
        /// <summary>
        /// These are sent as the username and password of the password-grant token request in
        /// GetToken.
        /// </summary>
        private string ApiKullanici = "<API_USERNAME>";
        private string ApiParola = "<API_PASSWORD>";

        /// <summary>
        /// Serialized as the JSON body of the result post, with property names sent as written.
        /// </summary>
        public class Sonuc
        {
            public string sonucKodu { get; set; }
            public string sonucMesaji { get; set; }
            public string uyariMesaji { get; set; }
            public string Xml { get; set; }
            public string kayitkodu { get; set; }
            public string veri1 { get; set; }
        }
        public class WebGonderimSonucModel
        {
            public string sonucKodu { get; set; }
            public string sonucMesaji { get; set; }
            public string uyariMesaji { get; set; }
            public string Xml { get; set; }
            public string kayitkodu { get; set; }
            public string veri1 { get; set; }
        
        }
        public class Token
        {
            public string access_token { get; set; }
        }
        /// <summary>
        /// Parsed from the result endpoint's reply: state picks the success message, otherwise data
        /// and message are logged.
        /// </summary>
        public class ApiResult
        {
            public bool state { get; set; }
            public string message { get; set; }

            public string data { get; set; }
        }


        public void write(string log, bool exitProgram = false, string islemkodu = "", string kayitkodu = "", string isgurl = "")
        {
            string logdir = ESigner.logdir;
            // DateTime.Now is formatted with the current culture, so the timestamp layout follows
            // the machine settings.
            string line = "[" + DateTime.Now + "] -" + log + Environment.NewLine;
            // When no log folder is configured, a temp folder beside the executing assembly is
            // used.
            if (string.IsNullOrEmpty(logdir))
                logdir = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\temp\\";

            File.AppendAllText(logdir + "\\islemlog.txt", line);
            File.AppendAllText(logdir + "\\loglar.txt", line);
          
            if (exitProgram)
            {
                // The separator and the line break after it mark where one final result ends in
                // loglar.txt.
                File.AppendAllText(logdir + "\\loglar.txt", "----------------------------------------------------------------------------------------");
                File.AppendAllText(logdir + "\\loglar.txt", Environment.NewLine);

                File.AppendAllText(logdir + "\\sonuc.txt", line);

                // Callers without a URL only get the files written, which lets SunucuyaGonder log
                // its own outcome here without sending again.
                if(isgurl!="")
                WebSonucGonder("-1", log, islemkodu, kayitkodu,isgurl, "");
            }
        }

        public void dblog(string kayitkodu, string mesaj)
        {
            try
            {
                
            }
            catch (Exception ex)
            {
                write("Hata web servise bildirilemedi:" + ex.Message);
            }

        }
        public void XmlSonucKaydet(string xmlSonuc, string fileName="")
        {
           
            System.Xml.XmlDocument d = new System.Xml.XmlDocument();
            // The XML is parsed before the try, so malformed input throws to the caller instead of
            // being logged.
            d.LoadXml(xmlSonuc);
            if(fileName=="")
            fileName = "sonuc.xml";
            try
            {
                // The file name is joined to the log folder without a separator, so the folder
                // value must already end in one.
                d.Save(ESigner.logdir + fileName);
            }
            catch
            {
                write(fileName + ".xml dosyası olşturulamadı");
            }
        }
        public void imzaliDosyaKaydet(string dosyaadi, string icerik, byte[] imzalidosya)
        {

            // Content is appended, so saving the same name twice adds to the existing file.
            File.AppendAllText(ESigner.logdir + dosyaadi + "_imzali.txt", icerik, Encoding.UTF8);
        }

        private string GetToken(string isgUrl)
        {
            string token = "";
            var httpWebRequest = (HttpWebRequest)WebRequest.Create(isgUrl + "/token");
            httpWebRequest.Method = "POST";
            httpWebRequest.ContentType = "application/x-www-form-urlencoded";
            httpWebRequest.Accept = "application/json";
            // Values are placed in the form body as they are, without URL encoding.
            var postData = string.Format("grant_type=password&username={0}&password={1}",ApiKullanici, ApiParola);
            // Connection failures, like a failed response, return "".
            try
            {
                using (var streamWriter = new System.IO.StreamWriter(httpWebRequest.GetRequestStream()))
                {
                    streamWriter.Write(postData);
                }
                var httpResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
                {
                    token = streamReader.ReadToEnd();
                }
            }
            catch
            {
                return "";
            }

            // Parsing happens after the try, so only failures of the HTTP exchange fall back to an
            // empty string.
            return JsonConvert.DeserializeObject<Token>(token).access_token;
        }
        private void SunucuyaGonder(Sonuc sonuc, string isgUrl)
        {
            if (isgUrl[isgUrl.Length - 1] == '\\' || isgUrl[isgUrl.Length - 1] == '/')
                isgUrl = isgUrl.Substring(0, isgUrl.Length - 1);
            write("Sonuç bilgileri sunucuya gönderiliyor: "+isgUrl);
            try
            {
                // A missing key makes ToString throw; the empty catch then leaves useProxy as it
                // was.
                useProxy = ConfigurationManager.AppSettings["useProxy"].ToString()=="1";
            }
            catch
            {

            }
            try
            {
                if (useProxy)
                {
                    proxyServer = ConfigurationManager.AppSettings["proxyServer"].ToString();
                    proxyUser = ConfigurationManager.AppSettings["proxyUser"].ToString();
                    proxyPassword = ConfigurationManager.AppSettings["proxyPassword"].ToString();
                    defaultCredential = ConfigurationManager.AppSettings["useDefaultCredential"].ToString();
                    // With useProxy on, an empty server, user or password stops the send: the
                    // failure is logged as final and written into the passed Sonuc for the caller.
                    if (proxyServer == "" || proxyUser == "" || proxyPassword == "")
                    {
                        write("sonucKodu=-1 \r\nsonucMesaji=Proxy bilgileri girilmemiş.",true);
                        sonuc.sonucKodu = "-1";
                        sonuc.sonucMesaji = "Proxy bilgileri girilmemiş.";
                        sonuc.uyariMesaji = "Proxy bilgileri girilmemiş.";
                        sonuc.Xml = "";
                        return;
                    }
                    WebProxy proxy = new WebProxy(proxyServer);
                    proxy.Credentials = new NetworkCredential(proxyUser, proxyPassword);
                    // This replaces the default proxy for the whole process, so later WebRequest
                    // calls anywhere use it too.
                    WebRequest.DefaultWebProxy = proxy;
                }
                else
                {
                    // Without the setting, the system proxy is used with the current user's
                    // credentials.
                    WebRequest.DefaultWebProxy = WebRequest.GetSystemWebProxy();
                    WebRequest.DefaultWebProxy.Credentials = CredentialCache.DefaultNetworkCredentials;
                }
            }
            catch
            {

            }

            string token="";
            if (ESigner.tokenal)
            {
                write("Token bilgisi alınıyor.");
                token = GetToken(isgUrl);
                // A failed token request ends the send before the result request is built.
                if (token == "") { write("Sunucudan token bilgisi alınamadı",true);  return; }
                    
               
            }

            var httpWebRequest = (HttpWebRequest)WebRequest.Create(isgUrl + "/IbysGonderimDonus");
            httpWebRequest.Method = "POST";
            httpWebRequest.ContentType = "application/json";
            if (ESigner.tokenal)
            {
                httpWebRequest.Accept = "application/json";
                // The header is added only when a token was fetched, matching the tokenal check
                // above.
                httpWebRequest.Headers["Authorization"] = "Bearer " + token;
            }

            var data = JsonConvert.SerializeObject(sonuc);

            // Connection failures, like a failed response, are logged as a final result.
            try
            {
                using (var streamWriter = new System.IO.StreamWriter(httpWebRequest.GetRequestStream()))
                {
                    streamWriter.Write(data);
                }
                var httpResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                string result;
                using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
                {
                    result = streamReader.ReadToEnd();
                }

                ApiResult apiResult=new ApiResult();
                apiResult = JsonConvert.DeserializeObject<ApiResult>(result);
                // A reply with state false is still a delivered response, so its data and message
                // are logged as the final result.
                if (apiResult.state)
                    write("Sonuçlar sunucuya gönderildi.",true);
                else
                    write(apiResult.data + " " + apiResult.message,true);
            }
            catch (Exception ex)
            {
                write("Sonuçlar gönderilirken bir hata oluştu: " + ex.Message +" -"+ ex.InnerException, true);
            }
        }
     
        public void WebSonucGonder(Sonuc sonuc, string islemkodu,string isgUrl)
        {
            // Only this overload checks for an empty URL; the string overload passes the URL
            // straight through.
            if (isgUrl == "")
            {
                write("Hata Kodu: -1. Url adresi bulunamadı", true);
            }
            else
                this.SunucuyaGonder(sonuc,isgUrl);
        }
        public void WebSonucGonder(string kod, string sonucmesaji, string islemkodu,string kayitkodu,string isgUrl, string imzaliVeri = "")
        {
            Sonuc sonuc = new Sonuc();
            sonuc.sonucKodu = kod;
            sonuc.sonucMesaji = sonucmesaji;
            sonuc.kayitkodu = kayitkodu;
            // The signed data is carried in uyariMesaji; Xml and veri1 stay null in the posted
            // JSON.
            sonuc.uyariMesaji = imzaliVeri;
            this.SunucuyaGonder(sonuc, isgUrl);
        }

    }
}
