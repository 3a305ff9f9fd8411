// Stands in for the Medula e-prescription SOAP service (SaglikTesisiReceteIslemleri, SOAP 1.1, namespace
// http://servisler.ws.eczane.gss.sgk.gov.tr) at <Url>medula/SaglikTesisiReceteIslemleri. The doctor is taken from the
// HTTP Basic credentials (asked for by a 401 challenge), which must name the request's doktorTcKimlikNo. A signed request carries a XAdES document whose
// signature is checked (against the certificate in its KeyInfo) and whose content (the ds:Object, Base64) says what to
// do: imzaliEreceteGiris keeps the prescription under a new number (answer: ereceteDVO with ereceteNo); Sil, Sorgu,
// TaniEkle, AciklamaEkle, IlacAciklamaEkle name it by ereceteNo (the Ekle operations add the content's other elements to
// it); imzaliEreceteListeSorgu and ereceteListeSorgu list the doctor's prescriptions of the patient (hastaTcKimlikNo).
// Answers: sonucKodu "0000" on success, else an error code with its message.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Xml;

namespace HealthServices
{
    public sealed class MedulaServer : LoopbackServer
    {
        public const string Ns = "http://servisler.ws.eczane.gss.sgk.gov.tr";

        /// <summary>The prescriptions kept, by number: ereceteDVO elements (ereceteNo, doktorTcKimlikNo, then the content).</summary>
        public readonly Dictionary<string, XmlElement> Receteler = new Dictionary<string, XmlElement>();
        private readonly XmlDocument mStore = new XmlDocument();
        /// <summary>
        /// The numbers come from this counter, which lasts only as long as the process. After a
        /// restart, numbering begins again at 0000001 (the first ++mNext gives 1, formatted as
        /// seven hex digits), and earlier prescriptions are gone. The real service keeps its
        /// records.
        /// </summary>
        private int mNext;

        public MedulaServer(int aPort) : base(aPort)
        {
        }

        public string ServiceUrl => Url + "medula/SaglikTesisiReceteIslemleri";

        protected override string Answer(HttpListenerRequest aRequest, string aBody, HttpListenerResponse aResponse)
        {
            string auth = aRequest.Headers["Authorization"] ?? "";
            if (!auth.StartsWith("Basic "))
            {
                aResponse.StatusCode = 401;
                aResponse.AddHeader("WWW-Authenticate", "Basic realm=\"Medula\"");
                return "";
            }
            aResponse.ContentType = "text/xml; charset=utf-8";
            XmlDocument envelope = new XmlDocument();
            envelope.LoadXml(aBody);
            XmlElement operation = Children(Children(envelope.DocumentElement).First(e => e.LocalName == "Body")).First();
            Dictionary<string, string> istek = Children(Children(operation).First()).ToDictionary(e => e.LocalName, e => e.InnerText);
            string doktor = istek["doktorTcKimlikNo"];
            List<XmlElement> ekler = new List<XmlElement>();
            string kod = "0000", mesaj = "İşlem başarılı";
            string kullanici = Encoding.UTF8.GetString(Convert.FromBase64String(auth.Substring(6))).Split(':')[0];
            lock (Receteler)
            {
                if (kullanici != doktor)
                {
                    kod = "1001"; mesaj = "Kullanıcı bilgileri hatalı";
                }
                else if (operation.LocalName == "ereceteListeSorgu")
                    ekler = Liste(doktor, istek["hastaTcKimlikNo"]);
                else
                {
                    string imzali = istek.First(p => p.Key.StartsWith("imzaliErecete")).Value;
                    XmlElement icerik = Icerik(Convert.FromBase64String(imzali));
                    if (icerik == null)
                    {
                        kod = "1002"; mesaj = "İmza doğrulanamadı";
                    }
                    else if (operation.LocalName == "imzaliEreceteGiris")
                    {
                        XmlElement recete = Yeni("ereceteDVO");
                        recete.AppendChild(Yeni("ereceteNo")).InnerText = (++mNext).ToString("X7");
                        recete.AppendChild(Yeni("doktorTcKimlikNo")).InnerText = doktor;
                        Ekle(recete, icerik);
                        Receteler[recete["ereceteNo"].InnerText] = recete;
                        ekler.Add(recete);
                    }
                    else if (operation.LocalName == "imzaliEreceteListeSorgu")
                        ekler = Liste(doktor, Deger(icerik, "hastaTcKimlikNo"));
                    else
                    {
                        XmlElement recete;
                        if (!Receteler.TryGetValue(Deger(icerik, "ereceteNo"), out recete) || recete["doktorTcKimlikNo"].InnerText != doktor)
                        {
                            kod = "1003"; mesaj = "Reçete bulunamadı";
                        }
                        else if (operation.LocalName == "imzaliEreceteSil")
                            Receteler.Remove(recete["ereceteNo"].InnerText);
                        else
                        {
                            if (operation.LocalName != "imzaliEreceteSorgu")
                                Ekle(recete, icerik);
                            ekler.Add(recete);
                        }
                    }
                }
                StringBuilder cevap = new StringBuilder("<S:Envelope xmlns:S=\"http://schemas.xmlsoap.org/soap/envelope/\"><S:Body>");
                cevap.Append("<" + operation.LocalName + "Response xmlns=\"" + Ns + "\"><" + operation.LocalName + "Return>");
                cevap.Append("<sonucKodu>" + kod + "</sonucKodu><sonucMesaji>" + mesaj + "</sonucMesaji><uyariMesaji></uyariMesaji>");
                foreach (XmlElement ek in ekler)
                    cevap.Append(ek.OuterXml);
                cevap.Append("</" + operation.LocalName + "Return></" + operation.LocalName + "Response></S:Body></S:Envelope>");
                return cevap.ToString();
            }
        }

        private List<XmlElement> Liste(string aDoktor, string aHasta)
        {
            return Receteler.Values.Where(r => r["doktorTcKimlikNo"].InnerText == aDoktor && Deger(r, "hastaTcKimlikNo") == aHasta).ToList();
        }

        /// <summary>The content of a signed document (its ds:Object, Base64) when its signature checks out, else null.</summary>
        private static XmlElement Icerik(byte[] aImzali)
        {
            XmlDocument doc = new XmlDocument { PreserveWhitespace = true };
            doc.LoadXml(Encoding.UTF8.GetString(aImzali));
            XmlElement signature = (XmlElement)doc.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl)[0];
            XmlNode certificate = doc.GetElementsByTagName("X509Certificate", SignedXml.XmlDsigNamespaceUrl)[0];
            XmlElement obj = doc.GetElementsByTagName("Object", SignedXml.XmlDsigNamespaceUrl).OfType<XmlElement>()
                .FirstOrDefault(o => o.GetAttribute("Encoding") == SignedXml.XmlDsigBase64TransformUrl);
            if (signature == null || certificate == null || obj == null) return null;
            SignedXml signed = new SignedXml(doc);
            signed.LoadXml(signature);
            // Passing true makes SignedXml check only the signature value against the certificate
            // carried in the document itself. Neither the certificate's chain nor its validity
            // period is checked, so any self-made certificate passes here. The real service checks
            // the signer's certificate.
            if (!signed.CheckSignature(new X509Certificate2(Convert.FromBase64String(certificate.InnerText)), true)) return null;
            XmlDocument icerik = new XmlDocument();
            icerik.LoadXml(Encoding.UTF8.GetString(Convert.FromBase64String(obj.InnerText)));
            return icerik.DocumentElement;
        }

        private static string Deger(XmlElement aElement, string aName)
        {
            XmlNode node = aElement.GetElementsByTagName(aName)[0];
            return node == null ? "" : node.InnerText;
        }

        /// <summary>Adds the content's elements (all but ereceteNo) to the kept prescription.</summary>
        private void Ekle(XmlElement aRecete, XmlElement aIcerik)
        {
            foreach (XmlElement e in Children(aIcerik).Where(e => e.LocalName != "ereceteNo" && e.LocalName != "doktorTcKimlikNo"))
                aRecete.AppendChild(Kopya(e));
        }

        private XmlElement Yeni(string aName)
        {
            return mStore.CreateElement(aName, Ns);
        }

        private XmlElement Kopya(XmlElement aElement)
        {
            XmlElement copy = Yeni(aElement.LocalName);
            if (Children(aElement).Any())
                foreach (XmlElement child in Children(aElement)) copy.AppendChild(Kopya(child));
            else
                copy.InnerText = aElement.InnerText;
            return copy;
        }

        private static IEnumerable<XmlElement> Children(XmlNode aNode)
        {
            return aNode.ChildNodes.OfType<XmlElement>();
        }
    }
}
