/*
 * Performs three service calls through LedgerConnectService (sending a file, fetching a file by
 * identifier, and querying a batch status) and records each outcome. Each method first copies its
 * inputs into static ImzalamaIslemleri properties, then calls the service inside a two-level try.
 * Any exception becomes an ImzalamaSonuc with Sonuc 0 and a message, while success sets Sonuc 1.
 * The result is also written as "Key:value" lines to a UTF-8 result file, and errors from that
 * write are not caught here.
 */
using Microsoft.Web.Services3.Security;
using Microsoft.Web.Services3.Security.Cryptography;
using Microsoft.Web.Services3.Security.Tokens;
using Microsoft.Web.Services3.Security.X509;
using System;
using System.IO;
using System.Text;
using System.Web.Services.Protocols;
using TelroNex;

namespace ZenlaNia
{
    public class ZenlaNia : IZenlaNia
    {
        public ImzalamaSonuc BeratGonder(
            string smardCardPin, 
            string gonderilecekDosyaAdi, 
            string TestOrCanli, 
            string sonucDosyaAdi,
            string LisansDosyasiAdi)
        {
            // These static properties are set before LedgerConnectService is created, and they
            // keep this call's values until the next call overwrites them.
            ImzalamaIslemleri.SmartCardPin = smardCardPin;
            ImzalamaIslemleri.GonderilecekDosyaTamYoluveAdi = gonderilecekDosyaAdi;
            // The name sent is the input's base name plus ".zip", so "C:\data\book.xml" becomes
            // "book.zip"; the bytes are read unchanged from the full path.
            ImzalamaIslemleri.GonderilecekDosyaAdi = Path.GetFileNameWithoutExtension(gonderilecekDosyaAdi) + ".zip";
            ImzalamaIslemleri.TestOrCanli = TestOrCanli;
            ImzalamaIslemleri.LisansDosyasiAdi = LisansDosyasiAdi;
            ImzalamaSonuc sonuc = new ImzalamaSonuc();
            // Initialised to empty so the catch blocks can prefix it; if SendDocumentFile throws,
            // it is still empty and the message starts with a line break.
            string dosyaKimligi = string.Empty;
            try
            {
                // The outer try catches failures while constructing the service client; the inner
                // one handles failures of the call itself, by exception type.
                LedgerConnectService ws = new LedgerConnectService();
                try
                {
                    attachment ekDosya = new attachment
                    {
                        binaryData = File.ReadAllBytes(ImzalamaIslemleri.GonderilecekDosyaTamYoluveAdi),
                        fileName = ImzalamaIslemleri.GonderilecekDosyaAdi
                    };
                    dosyaKimligi = ws.SendDocumentFile(ekDosya);
                    sonuc.Sonuc = 1;
                    // A null or empty identifier from the service still counts as success, with a
                    // fixed text instead of the identifier.
                    sonuc.Aciklama = string.IsNullOrEmpty(dosyaKimligi) ? "Dosya işleme alınmıştır" : dosyaKimligi;
                }
                catch (SoapException ex)
                {
                    sonuc.Sonuc = 0;
                    sonuc.Aciklama = dosyaKimligi + Environment.NewLine + ex.Message;
                }
                catch (System.ServiceModel.FaultException ex)
                {
                    // Gathers the fault's code, data, message, reason and full text into one
                    // multi-line description.
                    StringBuilder objBuilder = new StringBuilder();
                    objBuilder.AppendLine("FaultException catched:");
                    objBuilder.AppendLine("FaultException fault code:" + ex.Code);
                    objBuilder.AppendLine("FaultException fault details:" + ex.Data?.ToString());
                    objBuilder.AppendLine("FaultException fault message:" + ex.Message);
                    objBuilder.AppendLine("FaultException fault reason:" + ex.Reason);
                    objBuilder.AppendLine("FaultException :" + ex.ToString());
                    sonuc.Sonuc = 0;
                    sonuc.Aciklama = dosyaKimligi + Environment.NewLine + objBuilder.ToString();
                }
                catch (Exception ex)
                {
                    sonuc.Sonuc = 0;
                    sonuc.Aciklama = dosyaKimligi + Environment.NewLine + ex.Message;
                }
            }
            catch (Exception ex)
            {
                sonuc.Sonuc = 0;
                sonuc.Aciklama = dosyaKimligi + Environment.NewLine + ex.Message;
            }
            StringBuilder builder = new StringBuilder();
            builder.AppendLine("Sonuc:" + sonuc.Sonuc.ToString());
            builder.AppendLine("Açıklama:" + sonuc.Aciklama);
            // For example, Sonuc 1 with identifier "abc" gives the lines "Sonuc:1" and
            // "Açıklama:abc"; the file is overwritten on each run.
            File.WriteAllText(sonucDosyaAdi, builder.ToString(), Encoding.UTF8);
            return sonuc;
        }
        public ImzalamaSonuc OnayliBeratAl(
            string smardCardPin, 
            string alinacakDosyaId, 
            string TestOrCanli, 
            string kaydedilecekYol, 
            string sonucDosyaAdi,
            string LisansDosyaAdi)
        {
            ImzalamaIslemleri.SmartCardPin = smardCardPin;
            ImzalamaIslemleri.AlinacakDosyaId = alinacakDosyaId;
            ImzalamaIslemleri.TestOrCanli = TestOrCanli;
            ImzalamaIslemleri.LisansDosyasiAdi = LisansDosyaAdi;
            ImzalamaSonuc sonuc = new ImzalamaSonuc();
            // Replaced by the service's return value; a null return takes the failure branch.
            attachment ekOnayliDosya = new attachment();
            try
            {
                LedgerConnectService ws = new LedgerConnectService();
                try
                {
                    ekOnayliDosya = ws.ReceiveDocumentFile(ImzalamaIslemleri.AlinacakDosyaId);
                    if (ekOnayliDosya != null)
                    {
                        // Reduces the server-supplied name to its last path segment, so the file
                        // lands directly in kaydedilecekYol. An unusable name throws, and the
                        // general catch below reports it with Sonuc 0.
                        string kayitDosyaAdi = YalinDosyaAdi(ekOnayliDosya.fileName);
                        sonuc.attachmentData = ekOnayliDosya.binaryData;
                        sonuc.fileName = kayitDosyaAdi;
                        // The folder and name are joined with a backslash, so "C:\out" and "x.zip"
                        // give "C:\out\x.zip".
                        File.WriteAllBytes(kaydedilecekYol + "\\" + kayitDosyaAdi, ekOnayliDosya.binaryData);
                        // Aciklama is not assigned here on success; only the name and the bytes
                        // are recorded.
                        sonuc.Sonuc = 1;
                    }
                    else
                    {
                        sonuc.Sonuc = 0;
                        sonuc.Aciklama = "Dosya indirilemedi !...";
                    }
                }
                catch (SoapException ex)
                {
                    sonuc.Sonuc = 0;
                    sonuc.Aciklama = ex.Message;
                }
                catch (System.ServiceModel.FaultException ex)
                {
                    StringBuilder objBuilder = new StringBuilder();
                    objBuilder.AppendLine("FaultException catched:");
                    objBuilder.AppendLine("FaultException fault code:" + ex.Code);
                    objBuilder.AppendLine("FaultException fault details:" + ex.Data?.ToString());
                    objBuilder.AppendLine("FaultException fault message:" + ex.Message);
                    objBuilder.AppendLine("FaultException fault reason:" + ex.Reason);
                    objBuilder.AppendLine("FaultException :" + ex.ToString());
                    sonuc.Sonuc = 0;
                    sonuc.Aciklama = objBuilder.ToString();
                }
                catch (Exception ex)
                {
                    sonuc.Sonuc = 0;
                    sonuc.Aciklama = ex.Message;
                }

            }
            catch (Exception ex)
            {
                sonuc.Sonuc = 0;
                sonuc.Aciklama = ex.Message;
            }
            StringBuilder builder = new StringBuilder();
            builder.AppendLine("Sonuc:" + sonuc.Sonuc.ToString());
            builder.AppendLine("Aciklama:" + sonuc.Aciklama);
            builder.AppendLine("DosyaAdi:" + sonuc.fileName);
            // Unlike BeratGonder, this key is written as "Aciklama" without the cedilla, and a
            // "DosyaAdi" line follows with the saved name.
            File.WriteAllText(sonucDosyaAdi, builder.ToString(), Encoding.UTF8);
            return sonuc;
        }
        /// <summary>
        /// Keeps only the final segment of a name, so "..\..\x.zip" gives "x.zip". A null name
        /// becomes "" and throws, as do whitespace, "." and "..".
        /// </summary>
        private static string YalinDosyaAdi(string dosyaAdi)
        {
            string ad = Path.GetFileName(dosyaAdi ?? string.Empty);
            if (string.IsNullOrWhiteSpace(ad) || ad == "." || ad == "..")
                throw new InvalidDataException("Geçersiz dosya adı: " + dosyaAdi);
            return ad;
        }
        public ImzalamaSonuc BeratDurumSorgula(
            string smardCardPin, 
            string alinacakDosyaId, 
            string TestOrCanli, 
            string sonucDosyaAdi,
            string LisansDosyaAdi)
        {
            ImzalamaIslemleri.SmartCardPin = smardCardPin;
            ImzalamaIslemleri.AlinacakDosyaId = alinacakDosyaId;
            ImzalamaIslemleri.TestOrCanli = TestOrCanli;
            ImzalamaIslemleri.LisansDosyasiAdi = LisansDosyaAdi;
            ImzalamaSonuc sonuc = new ImzalamaSonuc();
            try
            {
                LedgerConnectService ws = new LedgerConnectService();
                try
                {
                    durum statu = ws.GetBatchStatus(ImzalamaIslemleri.AlinacakDosyaId);
                    if (statu != null)
                    {
                        sonuc.paketKimligi = statu.paketKimligi;
                        // durumKodu is stored as text, so the catch blocks can put their fixed
                        // codes in the same field.
                        sonuc.Kod = statu.durumKodu.ToString();
                        sonuc.Aciklama = statu.durumAciklama;
                        sonuc.Sonuc = 1;
                    }
                    else
                    {
                        sonuc.Sonuc = 0;
                        sonuc.Aciklama = "Durum bilgisi alınamadı !...";
                    }
                }
                catch (SoapException ex)
                {
                    sonuc.Sonuc = 0;
                    sonuc.Aciklama = ex.Message;
                    // The fixed codes show which handler ran: 998 for SoapException, 997 for
                    // FaultException, and 996 for any other error inside the call.
                    sonuc.Kod = "998";
                }
                catch (System.ServiceModel.FaultException ex)
                {
                    StringBuilder objBuilder = new StringBuilder();
                    objBuilder.AppendLine("FaultException catched:");
                    objBuilder.AppendLine("FaultException fault code:" + ex.Code);
                    objBuilder.AppendLine("FaultException fault details:" + ex.Data?.ToString());
                    objBuilder.AppendLine("FaultException fault message:" + ex.Message);
                    objBuilder.AppendLine("FaultException fault reason:" + ex.Reason);
                    objBuilder.AppendLine("FaultException :" + ex.ToString());
                    sonuc.Sonuc = 0;
                    sonuc.Aciklama = objBuilder.ToString();
                    sonuc.Kod = "997";
                }
                catch (Exception ex)
                {
                    sonuc.Sonuc = 0;
                    sonuc.Kod = "996";
                    sonuc.Aciklama = ex.Message;
                }

            }
            catch (Exception ex)
            {
                // Unlike the inner handlers, this handler for failures while creating the client
                // sets no Kod.
                sonuc.Sonuc = 0;
                sonuc.Aciklama = ex.Message;
            }
            StringBuilder builder = new StringBuilder();
            builder.AppendLine("Sonuc:" + sonuc.Sonuc.ToString());
            builder.AppendLine("Aciklama:" + sonuc.Aciklama);
            builder.AppendLine("DurumKodu:" + sonuc.Kod);
            // paketKimligi is assigned only on success, from the service's status object.
            builder.AppendLine("PaketKimligi:" + sonuc.paketKimligi);
            File.WriteAllText(sonucDosyaAdi, builder.ToString(), Encoding.UTF8);
            return sonuc;
        }
    }
}
