/*
 * Sends signed e-prescription documents and related queries to a SOAP service through a WCF
 * client, and turns each reply into a Log.Sonuc holding a result code, message, warning and the
 * raw reply XML. Every public method runs the same sequence: read proxy settings from AppSettings
 * and install them as the process-wide default web proxy, force TLS 1.2, build a client with an
 * InspectorBehavior attached, set the caller's identity number and password as user-name
 * credentials, fill a request object, call one operation, then copy the reply into the shared
 * result and log it. InspectorBehavior plugs a MyMessageInspector into the client runtime so that
 * the raw outgoing and incoming SOAP messages are kept as text for the result and the log. Errors
 * on the service path are caught and returned as code "-1" rather than thrown to the caller.
 */
using System;
using System.Net;
using System.Xml.Serialization;
using System.Xml;
using System.Security.Cryptography.X509Certificates;

using System.Security.Cryptography;

using System.ServiceModel;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;

using imza.ReceteWS;

namespace imza
{
    /// <summary>
    /// The log, the result object and the proxy settings are instance fields, so every call made on
    /// one instance reads and writes the same state; separate instances do not share it.
    /// </summary>
    public class ReceteIslemleri
    {
        /// <summary>
        /// This one Log receives both the text trace through write and the captured SOAP messages
        /// through XmlSonucKaydet for every operation of this instance.
        /// </summary>
        Log log = new Log();
        string responseXML = "";
        string requestXML = "";
        /// <summary>
        /// Each method fills this single object and returns it rather than creating a new one. A
        /// caller that keeps the result of an earlier call will see it change on the next call made
        /// through the same instance.
        /// </summary>
        Log.Sonuc sonuc = new Log.Sonuc();

        /// <summary>
        /// Reassigned at the start of every call. When the useProxy key is missing, the read throws
        /// and the error is swallowed, so the value from an earlier call on this instance decides
        /// the branch. On the first call that value is false.
        /// </summary>
        bool useProxy = false;
        /// <summary>
        /// These are filled only on the proxy branch and keep their last values between calls.
        /// </summary>
        string proxyServer = "";
        string proxyUser = "";
        string proxyPassword = "";
        string defaultCredential = "";

        /// <summary>
        /// Submits a signed e-prescription. Unlike most methods here, its request type takes the
        /// doctor identity number as a 64-bit integer, the facility code as a 32-bit integer and
        /// the version as the integer 1. Text that will not convert therefore fails locally and
        /// comes back as code -1 without reaching the service.
        /// </summary>
        public Log.Sonuc receteGonder(string tckimlikno, string parola, string tesiskodu, byte[] imzalidosya, bool webgonderim)
        {
            // A new behavior per call means its captured XML only ever belongs to this call; both
            // properties are null until messages pass through.
            ReceteIslemleri.InspectorBehavior b = new ReceteIslemleri.InspectorBehavior();

            try
            {
                // AppSettings returns null for a missing key, so ToString throws and the empty
                // catch leaves useProxy unchanged. Only the exact text "1" enables the proxy, so
                // values such as "true" or " 1" count as off.
                try { useProxy = (System.Configuration.ConfigurationManager.AppSettings["useProxy"].ToString() == "1" ? true : false); }
                catch { }
                if (useProxy)
                {
                    // All four keys must be present: a missing one throws NullReferenceException,
                    // which the empty outer catch swallows, leaving WebRequest.DefaultWebProxy as
                    // it already was while the service call still goes ahead.
                    proxyServer = System.Configuration.ConfigurationManager.AppSettings["proxyServer"].ToString();
                    proxyUser = System.Configuration.ConfigurationManager.AppSettings["proxyUser"].ToString();
                    proxyPassword = System.Configuration.ConfigurationManager.AppSettings["proxyPassword"].ToString();
                    defaultCredential = System.Configuration.ConfigurationManager.AppSettings["useDefaultCredential"].ToString();

                    // An empty server, user or password ends the call here with code -1, with the
                    // same text in both message and warning, before TLS or the client are touched.
                    // Only the empty string is caught, so a value of spaces passes.
                    if (proxyServer == "" || proxyUser == "" || proxyPassword == "")
                    {
                        log.write("sonucKodu=-1 \r\nsonucMesaji=Proxy bilgileri girilmemiş.", true, "", "", "");
                        sonuc.sonucKodu = "-1";
                        sonuc.sonucMesaji = "Proxy bilgileri girilmemiş.";
                        sonuc.uyariMesaji = "Proxy bilgileri girilmemiş.";
                        sonuc.Xml = "";
                        return sonuc;
                    }

                    // WebRequest.DefaultWebProxy is static, so this proxy and its credentials
                    // apply to the whole process, not just this client, and remain after the
                    // method returns.
                    WebProxy wproxy = new WebProxy(proxyServer);
                    wproxy.Credentials = new NetworkCredential(proxyUser, proxyPassword);
                    WebRequest.DefaultWebProxy = wproxy;
                }
                else
                {
                    // Without a configured proxy, the system proxy settings are used with the
                    // current Windows identity's credentials. This also replaces any explicit
                    // proxy installed by an earlier call.
                    WebRequest.DefaultWebProxy = WebRequest.GetSystemWebProxy();
                    WebRequest.DefaultWebProxy.Credentials = System.Net.CredentialCache.DefaultNetworkCredentials;
                }
            }
            catch { }



                // Everything from here to the reply mapping shares one catch, so a conversion
                // error, a transport or SOAP fault, or a null reply all end as code -1 carrying
                // the exception message.
                try
            {
               log.write("Reçete gönderim işlemleri başlatıldı.", false, "", "", "");

                // The assignment replaces the process-wide protocol set instead of adding to it,
                // so afterwards new connections opened by any code in the process offer only TLS
                // 1.2.
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;    

                SaglikTesisiReceteIslemleriClient servis = new SaglikTesisiReceteIslemleriClient();
                // The behavior has to be on the endpoint before the first operation call, because
                // WCF applies endpoint behaviors when the channel is built. Adding it afterwards
                // would leave the captured XML null.
                servis.Endpoint.Behaviors.Add(b);

                // The doctor's identity number serves as the service user name and parola as its
                // password; how they travel depends on the binding's security settings.
                servis.ClientCredentials.UserName.UserName = tckimlikno;
                servis.ClientCredentials.UserName.Password = parola;

                imzaliEreceteGirisIstekDVO istek = new imzaliEreceteGirisIstekDVO();
                // Convert.ToInt64 turns a null string into 0, which is then sent. Text such as
                // "12A" throws FormatException, and digits beyond the Int64 range throw
                // OverflowException; both land in the catch below.
                istek.doktorTcKimlikNo = Convert.ToInt64(tckimlikno);
                istek.imzaliErecete = imzalidosya;
                // A facility code above 2147483647 overflows Int32 and stops the call with code
                // -1.
                istek.tesisKodu = Convert.ToInt32(tesiskodu);
                // The version is an integer in this request type, while the other signed requests
                // take it as the string "1".
                istek.surumNumarasi = 1;

               
                log.write("Reçete gönderimi yapılıyor...", false, "", "", "");
                // This is a blocking call. The inspector records the request just before it is
                // sent and the reply on arrival, so both are available as soon as this returns.
                imzaliEreceteGirisCevapDVO cevap = servis.imzaliEreceteGiris(istek);
                log.write("Meduladan cevap alındı", false, "", "", "");

                // The result is filled from the reply before any logging, so a failure in the
                // logging block cannot lose it. A null reply throws here and is reported as -1.
                sonuc.sonucKodu = cevap.sonucKodu;
                sonuc.sonucMesaji = cevap.sonucMesaji;
                sonuc.uyariMesaji = cevap.uyariMesaji;
                // Xml carries the whole SOAP reply as text from the inspector, not only the three
                // fields copied above.
                sonuc.Xml = b.LastResponseXML;

                // Logging and XML saving errors are swallowed here so they cannot reach the outer
                // catch and overwrite a successful reply with code -1.
                try
                {
                    log.write("sonucKodu=" + cevap.sonucKodu + "\r\nsonucMesaji=" + cevap.sonucMesaji + "\r\nuyariMesaji=" + cevap.uyariMesaji, true, "", "", "");
                    // The request XML goes under the name istek.xml, and the reply XML goes out
                    // through a second call.
                    log.XmlSonucKaydet(b.LastRequestXML, "istek.xml");
                    log.XmlSonucKaydet(b.LastResponseXML, "");
                   
                }
                catch
                {
                }
           
            }
            catch (Exception e)
            {
                // A null InnerException adds nothing to the text, otherwise its ToString output is
                // appended. This catch does not assign uyariMesaji, so the warning keeps whatever
                // the shared result held before.
                log.write("sonucKodu=-1 \r\nsonucMesaji=" + e.Message + " " + e.InnerException, true, "", "", "");
                sonuc.sonucKodu = "-1";
                sonuc.sonucMesaji = e.Message;
                sonuc.Xml = "";
            }

            // The instance field is returned, so the caller gets the same object on every call to
            // this instance.
            return sonuc;
        
        }

        /// <summary>
        /// Sends a signed deletion document. Its request type takes identity number, facility code
        /// and version as strings, so the arguments are passed through without local conversion.
        /// The proxy and TLS steps are the same as in receteGonder.
        /// </summary>
        public Log.Sonuc receteSil(string tckimlikno, string parola, string tesiskodu, byte[] imzalidosya)
        {
            ReceteIslemleri.InspectorBehavior b = new ReceteIslemleri.InspectorBehavior();
            try
            {
                // Same proxy rules as receteGonder. Missing keys are swallowed, and an empty
                // server, user or password returns -1 before any network call.
                try { useProxy = (System.Configuration.ConfigurationManager.AppSettings["useProxy"].ToString() == "1" ? true : false); }
                catch { }
                if (useProxy)
                {
                    proxyServer = System.Configuration.ConfigurationManager.AppSettings["proxyServer"].ToString();
                    proxyUser = System.Configuration.ConfigurationManager.AppSettings["proxyUser"].ToString();
                    proxyPassword = System.Configuration.ConfigurationManager.AppSettings["proxyPassword"].ToString();
                    defaultCredential = System.Configuration.ConfigurationManager.AppSettings["useDefaultCredential"].ToString();

                    if (proxyServer == "" || proxyUser == "" || proxyPassword == "")
                    {
                        log.write("sonucKodu=-1 \r\nsonucMesaji=Proxy bilgileri girilmemiş.", true, "", "", "");
                        sonuc.sonucKodu = "-1";
                        sonuc.sonucMesaji = "Proxy bilgileri girilmemiş.";
                        sonuc.uyariMesaji = "Proxy bilgileri girilmemiş.";
                        sonuc.Xml = "";
                        return sonuc;
                    }

                    WebProxy wproxy = new WebProxy(proxyServer);
                    wproxy.Credentials = new NetworkCredential(proxyUser, proxyPassword);
                    WebRequest.DefaultWebProxy = wproxy;
                }
                else
                {
                    WebRequest.DefaultWebProxy = WebRequest.GetSystemWebProxy();
                    WebRequest.DefaultWebProxy.Credentials = System.Net.CredentialCache.DefaultNetworkCredentials;
                }
            }
            catch { }

                try
            {
                log.write("Reçete Silme işlemleri başlatıldı.", false, "", "", "");

                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;    

                SaglikTesisiReceteIslemleriClient servis = new SaglikTesisiReceteIslemleriClient();
                // Attached before the call so the inspector sees both messages of
                // imzaliEreceteSil.
                servis.Endpoint.Behaviors.Add(b);

                servis.ClientCredentials.UserName.UserName = tckimlikno;
                servis.ClientCredentials.UserName.Password = parola;

                imzaliEreceteSilIstekDVO istek = new imzaliEreceteSilIstekDVO();
                // Passed as given, so a null argument becomes a null field instead of failing
                // here.
                istek.doktorTcKimlikNo = tckimlikno;
                istek.imzaliEreceteSil = imzalidosya;
                istek.tesisKodu = tesiskodu;
                // The version goes as the string "1" in this and the other string-typed signed
                // requests.
                istek.surumNumarasi = "1";

                // This entry is written before the call is made, so it appears in the log even
                // when the call then fails.
                log.write("ReçeteSil gönderimi yapıldı.", false, "", "", "");
                imzaliEreceteSilCevapDVO cevap = servis.imzaliEreceteSil(istek);

                sonuc.sonucKodu = cevap.sonucKodu;
                sonuc.sonucMesaji = cevap.sonucMesaji;
                sonuc.uyariMesaji = cevap.uyariMesaji;
                sonuc.Xml = b.LastResponseXML;

                try
                {
                    // Here the XML files are saved before the summary line, the reverse of
                    // receteGonder; the inner catch still shields the result from either.
                    log.XmlSonucKaydet(b.LastRequestXML, "istek.xml");
                    log.XmlSonucKaydet(b.LastResponseXML, "");
                    log.write("sonucKodu=" + cevap.sonucKodu + "\r\nsonucMesaji=" + cevap.sonucMesaji + "\r\nuyariMesaji=" + cevap.uyariMesaji, true, "", "", "");
                   
                }
                catch
                { }

               
            }
            catch (Exception e)
            {
                // The message part and the warning part go into one log entry, and a null inner
                // exception is left blank.
                log.write("sonucKodu=-1\r\nsonucMesaji=" + e.Message+"\r\nuyariMesaji="+e.InnerException, true, "", "", "");
                sonuc.sonucKodu = "-1";
                sonuc.sonucMesaji = e.Message;
                // Unlike receteGonder, the warning is always overwritten, with the inner
                // exception's full text or an empty string, so nothing from an earlier call
                // remains.
                sonuc.uyariMesaji = e.InnerException != null ? e.InnerException.ToString() : "";
                sonuc.Xml = "";
            }

            // The shared result is returned, filled either from the reply or from the catch.
            return sonuc;
        }

        /// <summary>
        /// Queries a signed prescription through imzaliEreceteSorgu. The request is built exactly
        /// as in imzaliEreceteSorgula; only the log text and the order of the field assignments
        /// differ, and that order does not change what is sent.
        /// </summary>
        public Log.Sonuc receteSorgula(string tckimlikno, string parola, string tesiskodu, byte[] imzalidosya)
        {
            ReceteIslemleri.InspectorBehavior b = new ReceteIslemleri.InspectorBehavior();
            try
            {
                try { useProxy = (System.Configuration.ConfigurationManager.AppSettings["useProxy"].ToString() == "1" ? true : false); }
                catch { }
                if (useProxy)
                {
                    proxyServer = System.Configuration.ConfigurationManager.AppSettings["proxyServer"].ToString();
                    proxyUser = System.Configuration.ConfigurationManager.AppSettings["proxyUser"].ToString();
                    proxyPassword = System.Configuration.ConfigurationManager.AppSettings["proxyPassword"].ToString();
                    defaultCredential = System.Configuration.ConfigurationManager.AppSettings["useDefaultCredential"].ToString();

                    if (proxyServer == "" || proxyUser == "" || proxyPassword == "")
                    {
                        log.write("sonucKodu=-1 \r\nsonucMesaji=Proxy bilgileri girilmemiş.", true, "", "", "");
                        sonuc.sonucKodu = "-1";
                        sonuc.sonucMesaji = "Proxy bilgileri girilmemiş.";
                        sonuc.uyariMesaji = "Proxy bilgileri girilmemiş.";
                        sonuc.Xml = "";
                        return sonuc;
                    }

                    WebProxy wproxy = new WebProxy(proxyServer);
                    wproxy.Credentials = new NetworkCredential(proxyUser, proxyPassword);
                    WebRequest.DefaultWebProxy = wproxy;
                }
                else
                {
                    WebRequest.DefaultWebProxy = WebRequest.GetSystemWebProxy();
                    WebRequest.DefaultWebProxy.Credentials = System.Net.CredentialCache.DefaultNetworkCredentials;
                }
            }
            catch { }

                try
            {
                log.write("Reçete Sorgulama işlemleri başlatıldı.", false, "", "", "");

                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;    

                SaglikTesisiReceteIslemleriClient servis = new SaglikTesisiReceteIslemleriClient();
                servis.Endpoint.Behaviors.Add(b);

                servis.ClientCredentials.UserName.UserName = tckimlikno;
                servis.ClientCredentials.UserName.Password = parola;

                // The query itself is inside the signed bytes; the other fields identify the
                // doctor, the facility and the version.
                imzaliEreceteSorguIstekDVO istek = new imzaliEreceteSorguIstekDVO();
                istek.doktorTcKimlikNo = tckimlikno;
                istek.imzaliEreceteSorgula = imzalidosya;
                istek.tesisKodu = tesiskodu;
                istek.surumNumarasi = "1";

                // Written before the call, like the other pre-call entries in the string-typed
                // methods.
                log.write("imzaliEreceteSorgu gönderimi yapıldı.", false, "", "", "");
                // A fault here skips the mapping below, and the catch then clears Xml and fills
                // the warning from the inner exception.
                imzaliEreceteSorguCevapDVO cevap = servis.imzaliEreceteSorgu(istek);

                sonuc.sonucKodu = cevap.sonucKodu;
                sonuc.sonucMesaji = cevap.sonucMesaji;
                sonuc.uyariMesaji = cevap.uyariMesaji;
                sonuc.Xml = b.LastResponseXML;

                try
                {
                    // Request and reply XML are saved first, then the result summary.
                    log.XmlSonucKaydet(b.LastRequestXML, "istek.xml");
                    log.XmlSonucKaydet(b.LastResponseXML, "");
                    log.write("sonucKodu=" + cevap.sonucKodu + "\r\nsonucMesaji=" + cevap.sonucMesaji + "\r\nuyariMesaji=" + cevap.uyariMesaji, true, "", "", "");
                   
                }
                catch
                { }

                
            }
            catch (Exception e)
            {
                // Same error handling as receteSil: code -1, the exception message, and the inner
                // exception text or an empty string as the warning.
                log.write("sonucKodu=-1\r\nsonucMesaji=" + e.Message + "\r\nuyariMesaji=" + e.InnerException, true, "", "", "");
                sonuc.sonucKodu = "-1";
                sonuc.sonucMesaji = e.Message;
                sonuc.uyariMesaji = e.InnerException != null ? e.InnerException.ToString() : "";
                sonuc.Xml = "";
            }

            return sonuc;
        }

        /// <summary>
        /// Adds a signed diagnosis through imzaliEreceteTaniEkle. It follows the receteSil pattern,
        /// with string request fields and the signed bytes placed in imzaliEreceteTani.
        /// </summary>
        public Log.Sonuc taniEkle(string tckimlikno, string parola, string tesiskodu, byte[] imzalidosya)
        {
            ReceteIslemleri.InspectorBehavior b = new ReceteIslemleri.InspectorBehavior();
            try
            {
                try { useProxy = (System.Configuration.ConfigurationManager.AppSettings["useProxy"].ToString() == "1" ? true : false); }
                catch { }
                if (useProxy)
                {
                    proxyServer = System.Configuration.ConfigurationManager.AppSettings["proxyServer"].ToString();
                    proxyUser = System.Configuration.ConfigurationManager.AppSettings["proxyUser"].ToString();
                    proxyPassword = System.Configuration.ConfigurationManager.AppSettings["proxyPassword"].ToString();
                    defaultCredential = System.Configuration.ConfigurationManager.AppSettings["useDefaultCredential"].ToString();

                    if (proxyServer == "" || proxyUser == "" || proxyPassword == "")
                    {
                        log.write("sonucKodu=-1 \r\nsonucMesaji=Proxy bilgileri girilmemiş.", true, "", "", "");
                        sonuc.sonucKodu = "-1";
                        sonuc.sonucMesaji = "Proxy bilgileri girilmemiş.";
                        sonuc.uyariMesaji = "Proxy bilgileri girilmemiş.";
                        sonuc.Xml = "";
                        return sonuc;
                    }

                    WebProxy wproxy = new WebProxy(proxyServer);
                    wproxy.Credentials = new NetworkCredential(proxyUser, proxyPassword);
                    WebRequest.DefaultWebProxy = wproxy;
                }
                else
                {
                    WebRequest.DefaultWebProxy = WebRequest.GetSystemWebProxy();
                    WebRequest.DefaultWebProxy.Credentials = System.Net.CredentialCache.DefaultNetworkCredentials;
                }
            }
            catch { }

                try
            {
                log.write("imzali Erecete Tanı gönderimi işlemleri başlatıldı.", false, "", "", "");

                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;    

                SaglikTesisiReceteIslemleriClient servis = new SaglikTesisiReceteIslemleriClient();
                servis.Endpoint.Behaviors.Add(b);

                servis.ClientCredentials.UserName.UserName = tckimlikno;
                servis.ClientCredentials.UserName.Password = parola;

                // The identity number, facility code and version are strings for this request
                // type, so no conversion error can arise here.
                imzaliEreceteTaniEkleIstekDVO istek = new imzaliEreceteTaniEkleIstekDVO();
                istek.doktorTcKimlikNo = tckimlikno;
                // The signed document is passed through unchanged; what it has to contain is
                // decided where it is signed, not here.
                istek.imzaliEreceteTani = imzalidosya;
                istek.tesisKodu = tesiskodu;
                istek.surumNumarasi = "1";

                // Logged before the call, so a following failure entry will come right after it.
                log.write("imzaliEreceteTaniEkle gönderimi yapıldı.", false, "", "", "");
                imzaliEreceteTaniEkleCevapDVO cevap = servis.imzaliEreceteTaniEkle(istek);

                sonuc.sonucKodu = cevap.sonucKodu;
                sonuc.sonucMesaji = cevap.sonucMesaji;
                sonuc.uyariMesaji = cevap.uyariMesaji;
                sonuc.Xml = b.LastResponseXML;

                try
                {
                    log.XmlSonucKaydet(b.LastRequestXML, "istek.xml");
                    log.XmlSonucKaydet(b.LastResponseXML, "");
                    // A failure while writing these entries is swallowed, and the reply already
                    // copied above is still returned.
                    log.write("sonucKodu=" + cevap.sonucKodu + "\r\nsonucMesaji=" + cevap.sonucMesaji + "\r\nuyariMesaji=" + cevap.uyariMesaji, true, "", "", "");
                    
                }
                catch
                { }

                

            }
            catch (Exception e)
            {
                // Any exception from the call or from the reply mapping ends here, and the result
                // carries no XML.
                log.write("sonucKodu=-1\r\nsonucMesaji=" + e.Message + "\r\nuyariMesaji=" + e.InnerException, true, "", "", "");
                sonuc.sonucKodu = "-1";
                sonuc.sonucMesaji = e.Message;
                sonuc.uyariMesaji = e.InnerException != null ? e.InnerException.ToString() : "";
                sonuc.Xml = "";
            }

            return sonuc;
        }

        /// <summary>
        /// Adds a signed explanation to a prescription through imzaliEreceteAciklamaEkle. Setup,
        /// credentials and error handling match taniEkle, and the signed bytes go into
        /// imzaliEreceteAciklama.
        /// </summary>
        public Log.Sonuc aciklamaEkle(string tckimlikno, string parola, string tesiskodu, byte[] imzalidosya)
        {
            ReceteIslemleri.InspectorBehavior b = new ReceteIslemleri.InspectorBehavior();
            try
            {
                try { useProxy = (System.Configuration.ConfigurationManager.AppSettings["useProxy"].ToString() == "1" ? true : false); }
                catch { }
                if (useProxy)
                {
                    proxyServer = System.Configuration.ConfigurationManager.AppSettings["proxyServer"].ToString();
                    proxyUser = System.Configuration.ConfigurationManager.AppSettings["proxyUser"].ToString();
                    proxyPassword = System.Configuration.ConfigurationManager.AppSettings["proxyPassword"].ToString();
                    defaultCredential = System.Configuration.ConfigurationManager.AppSettings["useDefaultCredential"].ToString();

                    if (proxyServer == "" || proxyUser == "" || proxyPassword == "")
                    {
                        log.write("sonucKodu=-1 \r\nsonucMesaji=Proxy bilgileri girilmemiş.", true, "", "", "");
                        sonuc.sonucKodu = "-1";
                        sonuc.sonucMesaji = "Proxy bilgileri girilmemiş.";
                        sonuc.uyariMesaji = "Proxy bilgileri girilmemiş.";
                        sonuc.Xml = "";
                        return sonuc;
                    }

                    WebProxy wproxy = new WebProxy(proxyServer);
                    wproxy.Credentials = new NetworkCredential(proxyUser, proxyPassword);
                    WebRequest.DefaultWebProxy = wproxy;
                }
                else
                {
                    WebRequest.DefaultWebProxy = WebRequest.GetSystemWebProxy();
                    WebRequest.DefaultWebProxy.Credentials = System.Net.CredentialCache.DefaultNetworkCredentials;
                }
            }
            catch { }

                try
            {
                log.write("Açıklama ekle gönderim işlemleri başlatıldı.", false, "", "", "");

                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;    

                SaglikTesisiReceteIslemleriClient servis = new SaglikTesisiReceteIslemleriClient();
                servis.Endpoint.Behaviors.Add(b);

                servis.ClientCredentials.UserName.UserName = tckimlikno;
                servis.ClientCredentials.UserName.Password = parola;

                // String-typed request, like the other signed additions: the arguments are
                // assigned as given.
                imzaliEreceteAciklamaEkleIstekDVO istek = new imzaliEreceteAciklamaEkleIstekDVO();
                istek.doktorTcKimlikNo = tckimlikno;
                istek.imzaliEreceteAciklama = imzalidosya;
                istek.tesisKodu = tesiskodu;
                istek.surumNumarasi = "1";

                // Written before the call, so it does not confirm that the service accepted
                // anything.
                log.write("imzaliEreceteAciklamaEkle gönderimi yapıldı.", false, "", "", "");
                imzaliEreceteAciklamaEkleCevapDVO cevap = servis.imzaliEreceteAciklamaEkle(istek);

                sonuc.sonucKodu = cevap.sonucKodu;
                sonuc.sonucMesaji = cevap.sonucMesaji;
                sonuc.uyariMesaji = cevap.uyariMesaji;
                sonuc.Xml = b.LastResponseXML;

                try
                {
                    log.XmlSonucKaydet(b.LastRequestXML, "istek.xml");
                    log.XmlSonucKaydet(b.LastResponseXML, "");
                    log.write("sonucKodu=" + cevap.sonucKodu + "\r\nsonucMesaji=" + cevap.sonucMesaji + "\r\nuyariMesaji=" + cevap.uyariMesaji, true, "", "", "");
                    
                }
                catch
                { }


            }
            catch (Exception e)
            {
                // The code is set to -1 and the warning is taken from the inner exception, or left
                // empty when there is none.
                log.write("sonucKodu=-1\r\nsonucMesaji=" + e.Message + "\r\nuyariMesaji=" + e.InnerException, true, "", "", "");
                sonuc.sonucKodu = "-1";
                sonuc.sonucMesaji = e.Message;
                sonuc.uyariMesaji = e.InnerException != null ? e.InnerException.ToString() : "";
                sonuc.Xml = "";
            }

            return sonuc;
        }

        /// <summary>
        /// Adds a signed drug explanation through imzaliEreceteIlacAciklamaEkle, in the same way as
        /// aciklamaEkle; the signed bytes go into imzaliEreceteIlacAciklama.
        /// </summary>
        public Log.Sonuc ilacAciklamaEkle(string tckimlikno, string parola, string tesiskodu, byte[] imzalidosya)
        {
            ReceteIslemleri.InspectorBehavior b = new ReceteIslemleri.InspectorBehavior();
            try
            {

                // Reread on every call, so a change to useProxy in configuration affects the next
                // call, provided the configuration source reflects it.
                try { useProxy = (System.Configuration.ConfigurationManager.AppSettings["useProxy"].ToString() == "1" ? true : false); }
                catch { }
                if (useProxy)
                {
                    proxyServer = System.Configuration.ConfigurationManager.AppSettings["proxyServer"].ToString();
                    proxyUser = System.Configuration.ConfigurationManager.AppSettings["proxyUser"].ToString();
                    proxyPassword = System.Configuration.ConfigurationManager.AppSettings["proxyPassword"].ToString();
                    defaultCredential = System.Configuration.ConfigurationManager.AppSettings["useDefaultCredential"].ToString();

                    if (proxyServer == "" || proxyUser == "" || proxyPassword == "")
                    {
                        log.write("sonucKodu=-1 \r\nsonucMesaji=Proxy bilgileri girilmemiş.", true, "", "", "");
                        sonuc.sonucKodu = "-1";
                        sonuc.sonucMesaji = "Proxy bilgileri girilmemiş.";
                        sonuc.uyariMesaji = "Proxy bilgileri girilmemiş.";
                        sonuc.Xml = "";
                        return sonuc;
                    }

                    WebProxy wproxy = new WebProxy(proxyServer);
                    wproxy.Credentials = new NetworkCredential(proxyUser, proxyPassword);
                    WebRequest.DefaultWebProxy = wproxy;
                }
                else
                {
                    WebRequest.DefaultWebProxy = WebRequest.GetSystemWebProxy();
                    WebRequest.DefaultWebProxy.Credentials = System.Net.CredentialCache.DefaultNetworkCredentials;
                }
            }
            catch { }

            try
            {
                log.write("imzaliEreceteIlacAciklamaEkle gönderimi işlemleri başlatıldı.", false, "", "", "");

                // This is set again for this call, replacing whatever protocol set other code in
                // the process may have chosen in the meantime.
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;    

                SaglikTesisiReceteIslemleriClient servis = new SaglikTesisiReceteIslemleriClient();
                servis.Endpoint.Behaviors.Add(b);

                servis.ClientCredentials.UserName.UserName = tckimlikno;
                servis.ClientCredentials.UserName.Password = parola;

                // Same string-typed request layout as the other signed additions, with version
                // "1".
                imzaliEreceteIlacAciklamaEkleIstekDVO istek = new imzaliEreceteIlacAciklamaEkleIstekDVO();
                istek.doktorTcKimlikNo = tckimlikno;
                istek.imzaliEreceteIlacAciklama = imzalidosya;
                istek.tesisKodu = tesiskodu;
                istek.surumNumarasi = "1";

                log.write("imzaliEreceteIlacAciklamaEkle gönderimi yapıldı.", false, "", "", "");
                // The reply type carries the same three result fields, which are copied into the
                // shared result below.
                imzaliEreceteIlacAciklamaEkleCevapDVO cevap = servis.imzaliEreceteIlacAciklamaEkle(istek);

                sonuc.sonucKodu = cevap.sonucKodu;
                sonuc.sonucMesaji = cevap.sonucMesaji;
                sonuc.uyariMesaji = cevap.uyariMesaji;
                sonuc.Xml = b.LastResponseXML;

                try
                {
                    log.XmlSonucKaydet(b.LastRequestXML, "istek.xml");
                    log.XmlSonucKaydet(b.LastResponseXML, "");
                    log.write("sonucKodu=" + cevap.sonucKodu + "\r\nsonucMesaji=" + cevap.sonucMesaji + "\r\nuyariMesaji=" + cevap.uyariMesaji, true, "", "", "");
                }
                catch
                { }

            }
            catch (Exception e)
            {
                // The inner exception text is appended to the log line and also stored whole as
                // the warning.
                log.write("sonucKodu=-1\r\nsonucMesaji=" + e.Message + "\r\nuyariMesaji=" + e.InnerException, true, "", "", "");
                sonuc.sonucKodu = "-1";
                sonuc.sonucMesaji = e.Message;
                sonuc.uyariMesaji = e.InnerException != null ? e.InnerException.ToString() : "";
                sonuc.Xml = "";
            }

            return sonuc;
        }

        /// <summary>
        /// Lists e-prescriptions for a patient without a signed document. The request holds only
        /// the doctor identity number, the facility code and the patient identity number, all
        /// converted to integers, and has no version field. Text that will not convert, or numbers
        /// that are too large, stop the call with -1 before the service is reached.
        /// </summary>
        public Log.Sonuc EreceteListeSorgula(string tckimlikno, string parola, string tesiskodu, string hastatckimlikno)
        {
            ReceteIslemleri.InspectorBehavior b = new ReceteIslemleri.InspectorBehavior();
            try
            {

                // Proxy handling is the same as in every other method of this class.
                try { useProxy = (System.Configuration.ConfigurationManager.AppSettings["useProxy"].ToString() == "1" ? true : false); }
                catch { }
                if (useProxy)
                {
                    proxyServer = System.Configuration.ConfigurationManager.AppSettings["proxyServer"].ToString();
                    proxyUser = System.Configuration.ConfigurationManager.AppSettings["proxyUser"].ToString();
                    proxyPassword = System.Configuration.ConfigurationManager.AppSettings["proxyPassword"].ToString();
                    defaultCredential = System.Configuration.ConfigurationManager.AppSettings["useDefaultCredential"].ToString();

                    if (proxyServer == "" || proxyUser == "" || proxyPassword == "")
                    {
                        log.write("sonucKodu=-1 \r\nsonucMesaji=Proxy bilgileri girilmemiş.", true, "", "", "");
                        sonuc.sonucKodu = "-1";
                        sonuc.sonucMesaji = "Proxy bilgileri girilmemiş.";
                        sonuc.uyariMesaji = "Proxy bilgileri girilmemiş.";
                        sonuc.Xml = "";
                        return sonuc;
                    }

                    WebProxy wproxy = new WebProxy(proxyServer);
                    wproxy.Credentials = new NetworkCredential(proxyUser, proxyPassword);
                    WebRequest.DefaultWebProxy = wproxy;
                }
                else
                {
                    WebRequest.DefaultWebProxy = WebRequest.GetSystemWebProxy();
                    WebRequest.DefaultWebProxy.Credentials = System.Net.CredentialCache.DefaultNetworkCredentials;
                }
            }
            catch { }


            // No pre-call log entry is written in this method; only the start entry and the result
            // line.
            try
            {
                log.write("EReçete listesi sorgulama işlemi başlatıldı.", false, "", "", "");

                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;    

                SaglikTesisiReceteIslemleriClient servis = new SaglikTesisiReceteIslemleriClient();
                servis.Endpoint.Behaviors.Add(b);

                servis.ClientCredentials.UserName.UserName = tckimlikno;
                servis.ClientCredentials.UserName.Password = parola;

                ereceteListeSorguIstekDVO istek = new ereceteListeSorguIstekDVO();
                // A value such as "12345678901" converts to the integer 12345678901. A null string
                // becomes 0 and is sent as such.
                istek.doktorTcKimlikNo = Convert.ToInt64(tckimlikno);
                istek.tesisKodu = Convert.ToInt32(tesiskodu);
                // The patient number follows the same conversion rules, so a null becomes 0 and
                // text with letters aborts with -1.
                istek.hastaTcKimlikNo = Convert.ToInt64(hastatckimlikno);

                // This plain query goes through the same endpoint and inspector as the signed
                // operations, so its raw reply is captured in the same way.
                ereceteListeSorguCevapDVO cevap = servis.ereceteListeSorgu(istek);

                sonuc.sonucKodu = cevap.sonucKodu;
                sonuc.sonucMesaji = cevap.sonucMesaji;
                sonuc.uyariMesaji = cevap.uyariMesaji;
                sonuc.Xml = b.LastResponseXML;

                try
                {
                    // The summary is logged before the XML is saved, as in receteGonder.
                    log.write("sonucKodu=" + cevap.sonucKodu + "\r\nsonucMesaji=" + cevap.sonucMesaji + "\r\nuyariMesaji=" + cevap.uyariMesaji, true, "", "", "");
                    log.XmlSonucKaydet(b.LastRequestXML, "istek.xml");
                    log.XmlSonucKaydet(b.LastResponseXML, "");
                }
                catch
                { }

                
            }
            catch (Exception e)
            {
                // Here the inner exception appears after a space in the log, while the result
                // stores it separately as the warning.
                log.write("sonucKodu=-1 \r\nsonucMesaji=" + e.Message + " " + e.InnerException, true, "", "", "");
                sonuc.sonucKodu = "-1";
                sonuc.sonucMesaji = e.Message;
                sonuc.uyariMesaji = e.InnerException != null ? e.InnerException.ToString() : "";
                sonuc.Xml = "";
            }

            return sonuc;
        }
        
        /// <summary>
        /// Signed form of the list query: the query sits inside the signed bytes, and the request
        /// carries the identity number and facility code as strings plus version "1".
        /// </summary>
        public Log.Sonuc imzaliEreceteListeSorgula(string tckimlikno, string parola, string tesiskodu, byte[] imzalidosya)
        {
            ReceteIslemleri.InspectorBehavior b = new ReceteIslemleri.InspectorBehavior();
            try
            {

                try { useProxy = (System.Configuration.ConfigurationManager.AppSettings["useProxy"].ToString() == "1" ? true : false); }
                catch { }
                if (useProxy)
                {
                    proxyServer = System.Configuration.ConfigurationManager.AppSettings["proxyServer"].ToString();
                    proxyUser = System.Configuration.ConfigurationManager.AppSettings["proxyUser"].ToString();
                    proxyPassword = System.Configuration.ConfigurationManager.AppSettings["proxyPassword"].ToString();
                    defaultCredential = System.Configuration.ConfigurationManager.AppSettings["useDefaultCredential"].ToString();

                    if (proxyServer == "" || proxyUser == "" || proxyPassword == "")
                    {
                        log.write("sonucKodu=-1 \r\nsonucMesaji=Proxy bilgileri girilmemiş.", true, "", "", "");
                        sonuc.sonucKodu = "-1";
                        sonuc.sonucMesaji = "Proxy bilgileri girilmemiş.";
                        sonuc.uyariMesaji = "Proxy bilgileri girilmemiş.";
                        sonuc.Xml = "";
                        return sonuc;
                    }

                    WebProxy wproxy = new WebProxy(proxyServer);
                    wproxy.Credentials = new NetworkCredential(proxyUser, proxyPassword);
                    WebRequest.DefaultWebProxy = wproxy;
                }
                else
                {
                    WebRequest.DefaultWebProxy = WebRequest.GetSystemWebProxy();
                    WebRequest.DefaultWebProxy.Credentials = System.Net.CredentialCache.DefaultNetworkCredentials;
                }
            }
            catch { }


            try
            {
                log.write("EReçete listesi sorgulama işlemi başlatıldı.", false, "", "", "");

                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;    

                SaglikTesisiReceteIslemleriClient servis = new SaglikTesisiReceteIslemleriClient();
                servis.Endpoint.Behaviors.Add(b);

                servis.ClientCredentials.UserName.UserName = tckimlikno;
                servis.ClientCredentials.UserName.Password = parola;

                // Unlike ereceteListeSorguIstekDVO, this request type has no patient field, since
                // the query criteria travel in the signed bytes.
                imzaliEreceteListeSorguIstekDVO istek = new imzaliEreceteListeSorguIstekDVO();
                istek.doktorTcKimlikNo = tckimlikno;
                istek.tesisKodu = tesiskodu; ;
                istek.surumNumarasi = "1";
                // The signed list query is assigned after the other fields; the order of
                // assignment does not affect the message.
                istek.imzaliEreceteListeSorgula = imzalidosya;

                // No log entry precedes this call, so the start entry is the only trace of the
                // attempt before its result.
                imzaliEreceteListeSorguCevapDVO cevap = servis.imzaliEreceteListeSorgu(istek);

                sonuc.sonucKodu = cevap.sonucKodu;
                sonuc.sonucMesaji = cevap.sonucMesaji;
                sonuc.uyariMesaji = cevap.uyariMesaji;
                sonuc.Xml = b.LastResponseXML;

                try
                {

                    // The summary comes first, then both XML captures, all inside the inner catch.
                    log.write("sonucKodu=" + cevap.sonucKodu + "\r\nsonucMesaji=" + cevap.sonucMesaji + "\r\nuyariMesaji=" + cevap.uyariMesaji, true, "", "", "");
                    log.XmlSonucKaydet(b.LastRequestXML, "istek.xml");
                    log.XmlSonucKaydet(b.LastResponseXML, "");
                }
                catch
                { }


            }
            catch (Exception e)
            {
                // The log line joins the message and the inner exception with a space, while the
                // result keeps them in separate fields.
                log.write("sonucKodu=-1 \r\nsonucMesaji=" + e.Message + " " + e.InnerException, true, "", "", "");
                sonuc.sonucKodu = "-1";
                sonuc.sonucMesaji = e.Message;
                sonuc.uyariMesaji = e.InnerException != null ? e.InnerException.ToString() : "";
                sonuc.Xml = "";
            }

            return sonuc;
        }

        /// <summary>
        /// Queries one signed prescription through imzaliEreceteSorgu, sending the same request as
        /// receteSorgula; the two differ only in their log text and the order in which they log.
        /// </summary>
        public Log.Sonuc imzaliEreceteSorgula(string tckimlikno, string parola, string tesiskodu, byte[] imzalidosya)
        {
            ReceteIslemleri.InspectorBehavior b = new ReceteIslemleri.InspectorBehavior();
            try
            {
                try { useProxy = (System.Configuration.ConfigurationManager.AppSettings["useProxy"].ToString() == "1" ? true : false); }
                catch { }
                if (useProxy)
                {
                    proxyServer = System.Configuration.ConfigurationManager.AppSettings["proxyServer"].ToString();
                    proxyUser = System.Configuration.ConfigurationManager.AppSettings["proxyUser"].ToString();
                    proxyPassword = System.Configuration.ConfigurationManager.AppSettings["proxyPassword"].ToString();
                    defaultCredential = System.Configuration.ConfigurationManager.AppSettings["useDefaultCredential"].ToString();

                    if (proxyServer == "" || proxyUser == "" || proxyPassword == "")
                    {
                        log.write("sonucKodu=-1 \r\nsonucMesaji=Proxy bilgileri girilmemiş.", true, "", "", "");
                        sonuc.sonucKodu = "-1";
                        sonuc.sonucMesaji = "Proxy bilgileri girilmemiş.";
                        sonuc.uyariMesaji = "Proxy bilgileri girilmemiş.";
                        sonuc.Xml = "";
                        return sonuc;
                    }

                    WebProxy wproxy = new WebProxy(proxyServer);
                    wproxy.Credentials = new NetworkCredential(proxyUser, proxyPassword);
                    WebRequest.DefaultWebProxy = wproxy;
                }
                else
                {
                    WebRequest.DefaultWebProxy = WebRequest.GetSystemWebProxy();
                    WebRequest.DefaultWebProxy.Credentials = System.Net.CredentialCache.DefaultNetworkCredentials;
                }
            }
            catch { }

            // Everything from TLS setup to the reply mapping is covered by this catch.
            try
            {
                log.write("EReçete sorgulama işlemi başlatıldı.", false, "", "", "");

                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

                SaglikTesisiReceteIslemleriClient servis = new SaglikTesisiReceteIslemleriClient();
                servis.Endpoint.Behaviors.Add(b);

                servis.ClientCredentials.UserName.UserName = tckimlikno;
                servis.ClientCredentials.UserName.Password = parola;

                // This is the same request type as in receteSorgula, with the signed query
                // assigned last.
                imzaliEreceteSorguIstekDVO istek = new imzaliEreceteSorguIstekDVO();
                istek.doktorTcKimlikNo = tckimlikno;
                istek.tesisKodu = tesiskodu; ;
                istek.surumNumarasi = "1";
                istek.imzaliEreceteSorgula = imzalidosya;

                // The inspector attached above records this exchange for the result and the log.
                imzaliEreceteSorguCevapDVO cevap = servis.imzaliEreceteSorgu(istek);

                sonuc.sonucKodu = cevap.sonucKodu;
                sonuc.sonucMesaji = cevap.sonucMesaji;
                sonuc.uyariMesaji = cevap.uyariMesaji;
                sonuc.Xml = b.LastResponseXML;

                try
                {

                    // The summary is logged before the XML captures.
                    log.write("sonucKodu=" + cevap.sonucKodu + "\r\nsonucMesaji=" + cevap.sonucMesaji + "\r\nuyariMesaji=" + cevap.uyariMesaji, true, "", "", "");
                    log.XmlSonucKaydet(b.LastRequestXML, "istek.xml");
                    log.XmlSonucKaydet(b.LastResponseXML, "");
                }
                catch
                { }


            }
            catch (Exception e)
            {
                // The code is set to -1 and Xml is cleared, so callers can rely on the code to
                // tell a local failure from a service reply.
                log.write("sonucKodu=-1 \r\nsonucMesaji=" + e.Message + " " + e.InnerException, true, "", "", "");
                sonuc.sonucKodu = "-1";
                sonuc.sonucMesaji = e.Message;
                sonuc.uyariMesaji = e.InnerException != null ? e.InnerException.ToString() : "";
                sonuc.Xml = "";
            }

            // This is the same shared object that the other methods of this instance return.
            return sonuc;
        }

        #region classlar

        /// <summary>
        /// An endpoint behavior that acts only on the client side. ApplyClientBehavior registers
        /// the single inspector this behavior owns, and the other three interface methods stay
        /// empty because nothing is needed for binding parameters, service dispatch or validation.
        /// Its properties read through to that inspector.
        /// </summary>
        public class InspectorBehavior : IEndpointBehavior
        {
            /// <summary>
            /// The flag lives on the inspector, so the behavior and the inspector always report the
            /// same value.
            /// </summary>
            public bool reqClose
            {
                get { return myMessageInspector.reqClose; }
                set { myMessageInspector.reqClose = value; }
            }

            /// <summary>
            /// Read-only here because only the inspector writes it, in BeforeSendRequest; it is
            /// null until a request has been sent.
            /// </summary>
            public string LastRequestXML
            {
                get { return myMessageInspector.LastRequestXML; }
            }

            /// <summary>
            /// Written in AfterReceiveReply and overwritten by every later reply on the same
            /// endpoint.
            /// </summary>
            public string LastResponseXML
            {
                get { return myMessageInspector.LastResponseXML; }
            }


            public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters) { }

            public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher) { }

            public void Validate(ServiceEndpoint endpoint) { }

            /// <summary>
            /// WCF calls this while building the client channel, which adds the inspector to the
            /// pipeline for every message on this endpoint. All calls made through that client
            /// share this one inspector.
            /// </summary>
            public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
            {
                clientRuntime.MessageInspectors.Add(myMessageInspector);
            }
            /// <summary>
            /// Created together with the behavior, so each InspectorBehavior owns exactly one
            /// inspector and its captured text is never mixed with another behavior's.
            /// </summary>
            MyMessageInspector myMessageInspector = new ReceteIslemleri.MyMessageInspector();

        }
        /// <summary>
        /// A client message inspector that keeps the most recent outgoing and incoming message as
        /// text. Each new message overwrites the previous one, and the private setters leave the
        /// two callbacks as the only writers.
        /// </summary>
        public class MyMessageInspector : IClientMessageInspector
        {
            public bool reqClose { get; set; }

            /// <summary>
            /// Both properties hold whole SOAP envelopes as produced by Message.ToString, not only
            /// the body.
            /// </summary>
            public string LastRequestXML { get; private set; }
            public string LastResponseXML { get; private set; }
            /// <summary>
            /// The reply is read but never reassigned, so the client receives the message as it
            /// arrived. correlationState is the null returned by BeforeSendRequest and is not used.
            /// </summary>
            public void AfterReceiveReply(ref System.ServiceModel.Channels.Message reply, object correlationState)
            {
                //Response message (xml) yakalamak icin bir sebepten otuur reply.ToString() le yapiyoruz. Aksi halde xmle cevirince tag sonlarinda eksilme oluyor.
                LastResponseXML = reply.ToString();
            }


            /// <summary>
            /// The request is read but not reassigned, so the message is sent as built. The return
            /// value becomes the correlationState passed to AfterReceiveReply.
            /// </summary>
            public object BeforeSendRequest(ref System.ServiceModel.Channels.Message request, IClientChannel channel)
            {
                //Request message (xml) yakalamak icin bir sebepten otuur request.ToString() le yapiyoruz. Aksi halde xmle cevirince tag sonlarinda eksilme oluyor.
                LastRequestXML = request.ToString();
                // No correlation object is needed, because the reply handler stores the reply
                // without matching it to its request.
                return null;
            }
        }

        #endregion

    }

}
