/*
 * Sends one POST of Java-serialized objects to a URL and reads the reply objects back as strings.
 * The constructor prepares the request. Only one of writeObjects or WriteObjects can be used per
 * instance, because an HttpWebRequest takes no body after GetResponse. writeObjects encodes an
 * application record field by field, picking a command and field set by its runtime type, then
 * appends the signed form bytes. WriteObjects sends a bare command plus signature bytes.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using WebSocketSigner.Basvuru;
using WebSocketSigner.Server;

namespace WebSocketSigner
{
    public class ServletURLConnection
    {
        public HttpWebRequest Request { get; }

        /// <summary>
        /// The handler is added to a process-wide static event, so it covers every request made
        /// through ServicePointManager, not just this class's. A static constructor runs once, so
        /// the handler is added once.
        /// </summary>
        static ServletURLConnection()
        {
            //Sunucu sertifikası platformun varsayılan zincir ve ad doğrulamasının sonucuna göre kabul edilir
            ServicePointManager.ServerCertificateValidationCallback += ValidateRemoteCertificate;
        }
        private static bool ValidateRemoteCertificate(object sender, X509Certificate certificate, X509Chain chain, System.Net.Security.SslPolicyErrors policyErrors)
        {
            // Returns true only when the platform reported no chain or name errors. Any
            // SslPolicyErrors flag makes the connection fail.
            return policyErrors == System.Net.Security.SslPolicyErrors.None;
        }

        public ServletURLConnection(String url)
        {

            Request = (HttpWebRequest)WebRequest.Create(url);
            Request.KeepAlive = true;
            Request.Method = "Post";
            Request.ContentType = "application/x-java-serialized-object";
            Request.UserAgent = "Mozilla/5.0 (X11; Linux x86_64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/51.0.2704.103 Safari/537.36";
        }

        public LinkedList<string> writeObjects(BasvuruTemel basvuru, String fileName, byte[] imzTanimForm)
        {
            LinkedList<string> ret = new LinkedList<string>();
            // The body must be fully written and closed before GetResponse below, which is why
            // Close comes before the read.
            JavaObjectStream stream = new JavaObjectStream(Request.GetRequestStream(), false);
            
            // The objects carry no field names, so the order of these WriteObject calls is the
            // message layout. Inserting or moving one shifts every later field.
            if(basvuru is EDefterBasvuru)
            {
                EDefterBasvuru edd = (EDefterBasvuru)basvuru;
                stream.WriteObject("EDEFTER_KAYDET", 2);
                stream.WriteObject(edd.Vkn, 2);
                stream.WriteObject(edd.Unvan, 2);
                stream.WriteObject(edd.Tckn, 2);
                stream.WriteObject(edd.Ad, 2);
                stream.WriteObject(edd.Soyad, 2);
                stream.WriteObject(edd.EImzaGecerlilikTarih, 2);
                stream.WriteObject(edd.UygulamaBaslangicTarih, 2);
                stream.WriteObject(edd.YazilimUreticiAd, 2);
                stream.WriteObject(edd.YazilimAd, 2);
                stream.WriteObject(edd.Versiyon_surum_no, 2);
                stream.WriteObject(edd.TicaretSicilNo, 2);
                stream.WriteObject(edd.TicaretSicilMemurlugu, 2);
                stream.WriteObject(edd.KanuniMerkez, 2);
                stream.WriteObject(edd.KurulusTarih, 2);
                stream.WriteObject(edd.TicaretSicilNo, 2);
                stream.WriteObject(edd.Adresi, 2);
                stream.WriteObject(edd.BagliBulunduguOda, 2);
                stream.WriteObject(edd.OdaSicilNo, 2);
                stream.WriteObject(edd.MukellefTelNo, 2);
                stream.WriteObject(edd.FaxNo, 2);
                stream.WriteObject(edd.MukellefEPosta, 2);
                stream.WriteObject(edd.WebSite, 2);
                stream.WriteObject(edd.IrtibatAdi, 2);
                stream.WriteObject(edd.IrtibatSoyadi, 2);
                stream.WriteObject(edd.IrtibatTelNo, 2);
                stream.WriteObject(edd.IrtibatCepNo, 2);
                stream.WriteObject(edd.IrtibatEPosta, 2);
            }
            else
            {
                // Every other type picks its command name by type. It then writes one identifier:
                // the tax number for legal entities, the national ID otherwise.
                if (basvuru is EntegrasyonBasvuruBis) {
                    stream.WriteObject("BIS_KAYDET", 2);
                } else
                {
                    stream.WriteObject("BASVURU_KAYDET", 2);
                }
                if (basvuru.IsTuzel())
                {
                    stream.WriteObject(basvuru.Vkn, 2);
                }
                else
                {
                    stream.WriteObject(basvuru.Tckn, 2);
                }

                // The first matching type decides the payload. A type that matches none of these
                // writes nothing between the identifier and the name.
                if(basvuru is EFaturaBasvuruFormIstek)
                { 
                    stream.WriteObject(basvuru.toJSON(), 2);
                    stream.WriteObject(fileName, 2);
                }
                else if(basvuru is EntegrasyonBasvuru)
                {
                    stream.WriteObject(basvuru.toJSON(), 2);
                    stream.WriteObject(((EntegrasyonBasvuruTemel)basvuru).getKisiListJSon(), 2);
                }
                else if (basvuru is EntegrasyonBasvuruTemel)
                {
                    stream.WriteObject(((EntegrasyonBasvuruTemel)basvuru).getKisiListJSon(), 2);
                }
                else if (basvuru is OKCBasvuru)
                {
                    stream.WriteObject(basvuru.toJSON(), 2);
                    stream.WriteObject(fileName, 2);
                }
                else if(basvuru is EAPortalBasvuru)
                {
                    stream.WriteObject(basvuru.toJSON(), 2);
                    stream.WriteObject(fileName, 2);
                }

                if (basvuru.IsTuzel())
                {
                    stream.WriteObject(basvuru.Unvan, 2);
                }
                else
                {
                    // For a natural person, Ad and Soyad are joined by one space, e.g. "X" and "Y"
                    // give "X Y".
                    stream.WriteObject(basvuru.Ad + " " + basvuru.Soyad, 2);
                }
            }

            // The signed form bytes always come last, after whatever objects the branch wrote.
            stream.WriteByteArray(imzTanimForm);
            stream.Flush();
            stream.Close();

            JavaObjectStream inputStream;
            Object[] respObjects;
            // GetResponse sends the finished request and waits for the reply stream.
            inputStream = new JavaObjectStream(Request.GetResponse().GetResponseStream(), true);
            respObjects = inputStream.Read();

            // The first list entry names the result kind. e-Defter replies use one string, other
            // kinds use two. A shorter reply throws IndexOutOfRangeException, and a non-string
            // object throws InvalidCastException.
            if(basvuru is EDefterBasvuru)
            {
                ret.AddLast("edefter");
                ret.AddLast((string)respObjects[0]);
            } else
            {
                ret.AddLast("efatura");
                ret.AddLast((string)respObjects[0]);
                ret.AddLast((string)respObjects[1]);
            }
            
            inputStream.Close();

            return ret;
        }

        /// <summary>
        /// Same exchange reduced to a command and a byte payload. The using blocks dispose the
        /// request stream, the response and the response stream even when an exception escapes. The
        /// list holds only the first reply object.
        /// </summary>
        public LinkedList<string> WriteObjects(string command, byte[] imzVeri)
        {
            LinkedList<string> ret = new LinkedList<string>();
            using (var rs = Request.GetRequestStream())
            {
                JavaObjectStream stream = new JavaObjectStream(rs, false);
                stream.WriteObject(command, 2);
                stream.WriteByteArray(imzVeri);
                stream.Flush();
                stream.Close();
            }
            using (var webResp = Request.GetResponse())
            {
                using (var rs = webResp.GetResponseStream())
                {
                    JavaObjectStream inputStream = new JavaObjectStream(rs, true);
                    Object[] respObjects = inputStream.Read();
                    ret.AddLast((string)respObjects[0]);
                }
            }

            return ret;
        }
    }

}
