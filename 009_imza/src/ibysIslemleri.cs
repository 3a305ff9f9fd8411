/*
 * Calls an HTTP JSON API for training and examination reports. Each public method builds a request
 * body; ApiGonderim fetches a bearer token through GetToken and posts the body, and SonucAl turns
 * the stored reply into a Log.Sonuc. The apiresult and sonuc fields carry state between these
 * steps, so a method reads whatever the previous ApiGonderim call left there.
 */
using imza;
using System;

namespace imza
{
    class ibysIslemleri
    {
        Log log = new Log();
        Log.Sonuc sonuc = new Log.Sonuc();
        /// <summary>
        /// ApiGonderim updates and returns this same object, and its data keeps the previous value
        /// when a call fails.
        /// </summary>
        Log.ApiResult apiresult = new Log.ApiResult();

        bool useProxy = false;
        string proxyServer = "";
        string proxyUser = "";
        string proxyPassword = "";
        string defaultCredential = "";
        string ApiKullanici = "api-user";
        string ApiParola = "<API_PASSWORD>";

        /// <summary>
        /// Posts a password grant form with the fixed user and password to apiurl plus /token and
        /// returns the access_token field of the JSON reply. A failed response, including an error
        /// status, is logged and gives an empty string; failures while opening or writing the
        /// request stream are not caught here.
        /// </summary>
        public string GetToken(string apiurl)
        {
            string token = "";
            string request = string.Format("grant_type=password&username={0}&password={1}", ApiKullanici, ApiParola);
            System.Net.HttpWebRequest req = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(apiurl + "/token");

            req.Method = "POST";
            req.ContentType = "application/x-www-form-urlencoded";
            req.Accept = "application/json";

            using (var stream = new System.IO.StreamWriter(req.GetRequestStream()))
            {
                stream.Write(request);
            }

            try
            {
                var response = (System.Net.HttpWebResponse)req.GetResponse();
                using (var stream = new System.IO.StreamReader(response.GetResponseStream()))
                {
                    token = stream.ReadToEnd();
                }
            }
            catch (Exception ex)
            {
                log.write(ex.Message, false, "", "", "");
                return "";
            }


            Log.Token tokenresult = new Log.Token();
            // A reply that is not valid JSON throws here instead of returning empty.
            tokenresult = Newtonsoft.Json.JsonConvert.DeserializeObject<Log.Token>(token);

            return tokenresult.access_token;
        }

        private Log.ApiResult ApiGonderim(string url, string requestBody)
        {
            // The full endpoint address goes to GetToken, so the token request is sent to that
            // address followed by /token.
            string token = GetToken(url);

            if (token == "")
            {
                apiresult.state = false;
                apiresult.message = "Sunucudan token alınamadı.";
                return apiresult;
            }

            log.write("Bildirim yapılıyor: " + url, false, "", "", "");
            string result;
            var httpWebRequest = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(url);
            httpWebRequest.Method = "POST";
            httpWebRequest.ContentType = "application/json";
            httpWebRequest.Accept = "application/json";
            // The token travels in a Bearer Authorization header, and the body is sent unchanged.
            httpWebRequest.Headers["Authorization"] = "Bearer " + token;
            using (var streamWriter = new System.IO.StreamWriter(httpWebRequest.GetRequestStream()))
            {
                streamWriter.Write(requestBody);
            }

            try
            {
                // GetResponse throws on error status codes, so those end in the catch with state
                // false.
                var httpResponse = (System.Net.HttpWebResponse)httpWebRequest.GetResponse();

                using (var streamReader = new System.IO.StreamReader(httpResponse.GetResponseStream()))
                {
                    result = streamReader.ReadToEnd();
                }
            }
            catch (Exception ex)
            {
                apiresult.state = false;
                apiresult.message = "Bir hata oluştu: " + ex.Message;
                return apiresult;
            }

            apiresult.state = true;
            apiresult.message = "";
            apiresult.data = result;

            return apiresult;
        }

        /// <summary>
        /// The API's answer as the result to report: "0" when a reply was read and its own state is
        /// true, else "-1"; the reply itself in uyariMesaji.
        /// </summary>
        private Log.Sonuc SonucAl()
        {
            // && short-circuits, so the reply is parsed only after a successful call; a reply that
            // was read but whose own state is false still gives -1.
            sonuc.sonucKodu = apiresult.state && Newtonsoft.Json.JsonConvert.DeserializeObject<Log.ApiResult>(apiresult.data).state ? "0" : "-1";
            sonuc.sonucMesaji = apiresult.message;
            sonuc.uyariMesaji = apiresult.data;
            return sonuc;
        }

        /// <summary>
        /// Each of the following methods posts to a fixed endpoint name appended to apiUrl: the
        /// workplace calls an empty body, the training and examination calls their data as JSON.
        /// </summary>
        public Log.Sonuc isyeriBildir(string apiUrl, string kullanici, string veriseti)
        {
            apiresult = ApiGonderim(apiUrl + "/HizliHizmetVerilenIsyeriBildir", "");

            // Returns the sonuc field as it stands; the reply in apiresult is not read through
            // SonucAl.
            return sonuc;
        }

        public Log.Sonuc isyeriBildirimSil(string apiUrl, string kullanici, string veriseti)
        {
            apiresult = ApiGonderim(apiUrl + "/HizmetVerilenIsyeriSil", "");

            return sonuc;
        }

        public Log.Sonuc EgitimGonder(string apiUrl, string kullanici, string veriseti, string imazaliveriseti)
        {
            // The JSON property names come from the parameter names, with the signed data renamed
            // to imzaliveriseti.
            apiresult = ApiGonderim(apiUrl + "/EgitimBilgisiBildirXml", Newtonsoft.Json.JsonConvert.SerializeObject(new { kullanici, veriseti, imzaliveriseti = imazaliveriseti }));
            return SonucAl();
        }

        public Log.Sonuc EgitimSorgula(string apiUrl, string kullanici, string sorguno)
        {
            // Queries send only the user and the number as JSON.
            apiresult = ApiGonderim(apiUrl + "/CalletorEgitimSorgula", Newtonsoft.Json.JsonConvert.SerializeObject(new { kullanici, sorguno }));
            return SonucAl();
        }

        public Log.Sonuc MuayeneGonder(string apiUrl, string kullanici, string veriseti, string imazaliveriseti)
        {
            apiresult = ApiGonderim(apiUrl + "/MuayeneBildirXml", Newtonsoft.Json.JsonConvert.SerializeObject(new { kullanici, veriseti, imzaliveriseti = imazaliveriseti }));
            return SonucAl();
        }

        public Log.Sonuc MuayeneSorgula(string apiUrl, string kullanici, String sorguno)
        {
            apiresult = ApiGonderim(apiUrl + "/CalletorMuayeneSorgula", Newtonsoft.Json.JsonConvert.SerializeObject(new { kullanici, sorguno }));
            return SonucAl();
        }
    }
}
