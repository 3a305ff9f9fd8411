using System;
using System.IO;
using System.Linq;
using System.Text;
using SignLib;
using TalleZo;

namespace imza
{
    /// <summary>
    /// The signing jobs imzalaGonder hands out, done by the repository's signing helpers: the e-prescription XML is
    /// signed (XAdES) by SignLib's SignHelper with the card's qualified certificate, a document is CAdES-signed by
    /// 007's EasySigner (with a timestamp from the ts.* settings when zd is "1"). Each returns the signed document as
    /// text bytes (the XML, or the Base64 of the CMS), or null after reporting the failure as a final result.
    /// </summary>
    public static class islemler
    {
        static Log log = new Log();

        public static byte[] eReceteImzala(byte[] dosya, string pin, string islem, string RecordCode, string isgUrl)
        {
            string klasor = Path.Combine(Path.GetTempPath(), "imza-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(klasor);
            try
            {
                string kaynak = Path.Combine(klasor, "recete.xml");
                File.WriteAllBytes(kaynak, dosya);
                IslemSonuc sonuc = new SignHelper().eReceteImzala_SmartCardSigner(kaynak, pin);
                if (sonuc.sonuc) return File.ReadAllBytes(sonuc.msj);
                log.write("Hata Kodu: -1. İmzalama hatası: " + sonuc.msj, true, islem, RecordCode, isgUrl);
            }
            catch (Exception e)
            {
                log.write("Hata Kodu: -1. İmzalama hatası: " + e.Message, true, islem, RecordCode, isgUrl);
            }
            finally
            {
                Directory.Delete(klasor, true);
            }
            return null;
        }

        public static byte[] CadesImzala(byte[] dosya, string pin, string islem, string RecordCode, string zamanDamgasi, string isgUrl)
        {
            try
            {
                Terminal terminal;
                Certificate sertifika = KartSertifikasi(out terminal);
                ESignParams.TimestampSettings zd = null;
                if (zamanDamgasi == "1")
                {
                    var ts = AppSettings.TimeStamp.GetTSSettings();
                    zd = new ESignParams.TimestampSettings { HostUrl = ts.getHostUrl(), CustomerId = ts.getCustomerID(), CustomerPassword = ts.getCustomerPassword(), DigestAlgorithm = DigestAlgorithms.SHA256 };
                }
                byte[] imzali = EasySigner.CAdES.Sign(new MemoryStream(dosya), (int)terminal.Index, sertifika.CertificateSerialNumber, pin, true,
                    zd == null ? ESignatureTypes.TYPE_BES : ESignatureTypes.TYPE_EST, zd);
                return Encoding.UTF8.GetBytes(Convert.ToBase64String(imzali));
            }
            catch (Exception e)
            {
                log.write("Hata Kodu: -1. İmzalama hatası: " + e.Message, true, islem, RecordCode, isgUrl);
                return null;
            }
        }

        /// <summary>The first signing certificate of the first card found, after 007's files and licence are set (as its MobileSign does).</summary>
        internal static Certificate KartSertifikasi(out Terminal terminal)
        {
            TalleZo.Requirements.RequiremenetsHandler.SetRequirements(false);
            terminal = Terminal.GetTerminals().FirstOrDefault();
            if (terminal == null) throw new TerminalNotFoundException("Akıllı kart bulunamadı.");
            Certificate sertifika = terminal.SignatureCertificates.FirstOrDefault();
            if (sertifika == null) throw new CertificateNotFoundException("Kartın içerisinde sertifika bulunamadı.");
            return sertifika;
        }
    }
}
