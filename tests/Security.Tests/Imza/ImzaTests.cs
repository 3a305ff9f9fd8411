/*
 * Runs the torvora program through ImzaWorld, one job per test, against local servers and a
 * SoftHSM2 card. Each parameter string is a set of short prefixed fields joined by '#', which Run
 * Base64-encodes behind "imza?". Tests then check the results posted to Isg.Donusler, the state
 * kept by the Medula, Recetem and Isg servers, or the text written to files under the program's
 * temp folder. Each test builds and disposes its own world, and the collection keeps the tests
 * serial with the other SoftHSM tests.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using iTextSharp.text.pdf;
using Newtonsoft.Json.Linq;
using Security.Tests.SmartCard;
using Xunit;

namespace Security.Tests.ImzaJobs
{
    /// <summary>Each job of 009 (imza.dll) started from 026 (torvora) with a parameter string made for it, against the stand-ins.</summary>
    [Collection(SoftHsmToken.Collection)]
    public class ImzaTests
    {
        /// <summary>
        /// The XML entered by job 101 and signed by job 250. Its hastaTcKimlikNo is what the first
        /// test reads back from the Medula server.
        /// </summary>
        private const string Recete = "<ereceteBilgisi><doktorTcKimlikNo>12345678901</doktorTcKimlikNo><hastaTcKimlikNo>22222222222</hastaTcKimlikNo>"
            + "<ilac><barkod>8699504090123</barkod><adet>1</adet></ilac></ereceteBilgisi>";

        private static string Medula(ImzaWorld aWorld, string aCode, string aDocument)
        {
            // The code appears twice, as the job and as the suffix of the record code. For
            // example, "101" gives "i-101#…#k-KAYIT101#d-…", with the document or URL last.
            return "i-" + aCode + "#tc-12345678901#pa-gizli#tk-11112222#p-" + aWorld.Card.Pin + "#k-KAYIT" + aCode + "#d-" + aDocument;
        }

        [Fact]
        public void Recete_EntersAddsDiagnosisQueriesAndDeletesOnMedula()
        {
            using (ImzaWorld world = new ImzaWorld())
            {
                // Registered under recete-1 as Base64 text; the job downloads it from the d- URL.
                world.Isg.Belge("recete-1", Encoding.UTF8.GetBytes(ImzaWorld.B64(Recete)));
                world.Run(Medula(world, "101", "http://site.example/ibys/recete-1"));

                JObject giris = world.Isg.Donusler.Single();
                Assert.Equal("0000", (string)giris["sonucKodu"]);
                // veri1 of the posted result carries the number the Medula server assigned; the
                // later jobs are keyed by it.
                string no = (string)giris["veri1"];
                Assert.Equal("22222222222", world.Medula.Receteler[no]["hastaTcKimlikNo"].InnerText);

                // Job 204 takes its document inline as Base64 instead of a URL.
                world.Run(Medula(world, "204", ImzaWorld.B64("<taniEkle><ereceteNo>" + no + "</ereceteNo><tani><taniKodu>J00</taniKodu></tani></taniEkle>")));
                Assert.Equal("J00", world.Medula.Receteler[no]["tani"].InnerText);

                world.Isg.Belge("sorgu-1", Encoding.UTF8.GetBytes(ImzaWorld.B64("<sorgu><ereceteNo>" + no + "</ereceteNo></sorgu>")));
                world.Run(Medula(world, "112", "http://site.example/ibys/sorgu-1"));
                // The query result carries the whole stored record in its Xml field, including the
                // added diagnosis.
                Assert.Contains("<taniKodu>J00</taniKodu>", (string)world.Isg.Donusler.Last()["Xml"]);

                world.Run(Medula(world, "202", ImzaWorld.B64("<sil><ereceteNo>" + no + "</ereceteNo></sil>")));
                // After job 202 the server holds no record at all.
                Assert.Empty(world.Medula.Receteler);
            }
        }

        [Fact]
        public void FailedDownload_EndsTheRunWithOneErrorResult()
        {
            using (ImzaWorld world = new ImzaWorld())
            {
                // Nothing is registered under "yok", so the download fails.
                world.Run(Medula(world, "101", "http://site.example/ibys/yok"));

                Assert.Equal("-1", (string)world.Isg.Donusler.Single()["sonucKodu"]);
                Assert.Empty(world.Medula.Receteler);
            }
        }

        [Fact]
        public void UnreachableCallbackAddress_EndsTheRunWithTheFailureToSend()
        {
            using (ImzaWorld world = new ImzaWorld())
            {
                // The callback address points at a port from FreePort that no server here is bound
                // to.
                world.Run(Medula(world, "101", "http://site.example/ibys/yok"), "webisgUrl", "http://127.0.0.1:" + ProgramRunner.FreePort());

                // EndsWith with NewLine requires the message to be the last line of the file.
                Assert.EndsWith("Sunucudan token bilgisi alınamadı" + Environment.NewLine, File.ReadAllText(Path.Combine(ImzaWorld.Bin, "temp", "sonuc.txt")));
            }
        }

        [Fact]
        public void WithoutAnyCallbackAddress_TheJobRunsAndReportsTheMissingAddress()
        {
            using (ImzaWorld world = new ImzaWorld())
            {
                File.WriteAllText(Path.Combine(world.Folder, "recete.b64"), ImzaWorld.B64(Recete));
                // The document is served from the Updates server, whose root is Folder. The
                // callback setting is emptied.
                world.Run(Medula(world, "101", world.Updates.Url + "recete.b64"), "webisgUrl", "");

                Assert.Single(world.Medula.Receteler);
                Assert.EndsWith("Url adresi bulunamadı" + Environment.NewLine, File.ReadAllText(Path.Combine(ImzaWorld.Bin, "temp", "sonuc.txt")));
            }
        }

        [Fact]
        public void Pdf90_SignsTheDownloadedPdfAndPostsItBack()
        {
            using (ImzaWorld world = new ImzaWorld())
            {
                world.Isg.Belge("rapor.pdf", TestPdf.WithText("Rapor"));
                // 007 validates the certificate before a PDF signature: the card's own is a trusted root in its folder
                Directory.CreateDirectory(Path.Combine(world.Folder, "ESignTemp", "eCerts"));
                // Written before the run, because the job validates the certificate before
                // signing.
                File.WriteAllBytes(Path.Combine(world.Folder, "ESignTemp", "eCerts", "kart.crt"), world.Card.Cert.GetEncoded());
                world.Run("i-90#p-" + world.Card.Pin + "#k-KAYIT90#d-http://site.example/ibys/rapor.pdf");

                JObject donus = world.Isg.Donusler.Single();
                Assert.Equal("KAYIT90", (string)donus["kayitkodu"]);
                // The signed PDF comes back as Base64 in the uyariMesaji field.
                AcroFields fields = new PdfReader(Convert.FromBase64String((string)donus["uyariMesaji"])).AcroFields;
                Assert.True(fields.SignatureCoversWholeDocument(fields.GetSignatureNames().Single()));
            }
        }

        [Fact]
        public void Recetem100_SendsTheRequestThroughTheEncryptorAndPostsTheAnswer()
        {
            using (ImzaWorld world = new ImzaWorld())
            {
                world.Isg.Belge("talep-1", Encoding.UTF8.GetBytes(ImzaWorld.B64("{\"hastaTcKimlikNo\":\"22222222222\"}")));
                world.Run("i-100#k-KAYIT100#d-http://site.example/ibys/talep-1");

                // The Recetem server was built with the same random key written beside the
                // program, so the request reads back only if encryption on both sides matched.
                Assert.Equal("22222222222", (string)world.Recetem.Talepler.Single()["hastaTcKimlikNo"]);
                JObject donus = world.Isg.Donusler.Single();
                Assert.Equal("0", (string)donus["sonucKodu"]);
                // sonucMesaji is itself JSON text, parsed again here.
                Assert.Equal("T-1", (string)JObject.Parse((string)donus["sonucMesaji"])["talepNo"]);
            }
        }

        [Fact]
        public void Recete250_SignsAndKeepsALocalCopy()
        {
            using (ImzaWorld world = new ImzaWorld())
            {
                world.Run(Medula(world, "250", ImzaWorld.B64(Recete)));

                // ImzaWorld deletes old *_imzali.txt files when it is built, so this copy comes
                // from this run. Its name is the record code.
                string kopya = File.ReadAllText(Path.Combine(ImzaWorld.Bin, "temp", "KAYIT250_imzali.txt"));
                Assert.Contains("SignatureValue", kopya);
                // Job 250 only signs; nothing is entered on the Medula server.
                Assert.Empty(world.Medula.Receteler);
            }
        }

        [Fact]
        public void Cades301_SendsTheTimestampedTrainingReportToIbysAnd302QueriesIt()
        {
            using (ImzaWorld world = new ImzaWorld())
            {
                world.Isg.Belge("egitim-1", Encoding.UTF8.GetBytes(ImzaWorld.B64("<egitimBildirim><egitimTarihi>2026-12-01</egitimTarihi></egitimBildirim>")));
                // zd-1 together with the ibysgonderimyap setting set to "1" are what make the
                // report go out timestamped.
                world.Run("i-301#tc-12345678901#p-" + world.Card.Pin + "#k-KAYIT301#zd-1#d-http://site.example/ibys/egitim-1", "ibysgonderimyap", "1");

                HealthServices.IsgServer.Bildirim bildirim = world.Isg.Bildirimler["EGT-1"];
                Assert.True(bildirim.ZamanDamgali);
                Assert.Equal("12345678901", bildirim.Kullanici);
                Assert.Equal("KAYIT301", (string)world.Isg.Donusler.Single()["kayitkodu"]);

                // Job 302 takes the report number inline as Base64.
                world.Run("i-302#tc-12345678901#k-KAYIT302#d-" + ImzaWorld.B64("EGT-1"));
                Assert.Contains("EGT-1", (string)world.Isg.Donusler.Last()["uyariMesaji"]);
            }
        }

        [Fact]
        public void Ibys302_OfAnUnknownNumber_IsReportedAsAFailure()
        {
            using (ImzaWorld world = new ImzaWorld())
            {
                // No report was ever issued under EGT-9.
                world.Run("i-302#tc-12345678901#k-KAYIT302#d-" + ImzaWorld.B64("EGT-9"));

                Assert.Equal("-1", (string)world.Isg.Donusler.Single()["sonucKodu"]);
            }
        }

        [Fact]
        public void Cades301_OnAFreshWorkingFolder_PostsACmsThatVerifies()
        {
            using (ImzaWorld world = new ImzaWorld())
            {
                world.Isg.Belge("egitim-2", Encoding.UTF8.GetBytes(ImzaWorld.B64("egitim")));
                world.Run("i-301#p-" + world.Card.Pin + "#k-KAYIT301#zd-0#d-http://site.example/ibys/egitim-2");

                // The served text is Base64 of "egitim", and the CMS must verify against the
                // decoded bytes.
                world.Card.AssertDetachedCms(Convert.FromBase64String((string)world.Isg.Donusler.Single()["uyariMesaji"]), Encoding.UTF8.GetBytes("egitim"));
            }
        }

        [Fact]
        public void Cades401_SignsWithoutTimestampAndKeepsTheCmsLocally()
        {
            using (ImzaWorld world = new ImzaWorld())
            {
                world.Run("i-401#p-" + world.Card.Pin + "#k-KAYIT401#zd-0#d-" + ImzaWorld.B64("belge"));

                // The local copy holds the CMS as Base64 text.
                byte[] cms = Convert.FromBase64String(File.ReadAllText(Path.Combine(ImzaWorld.Bin, "temp", "KAYIT401_imzali.txt")));
                world.Card.AssertDetachedCms(cms, Encoding.UTF8.GetBytes("belge"));
            }
        }

        [Fact]
        public void UpdateCheck_DownloadsTheFilesOfANewerVersion()
        {
            using (ImzaWorld world = new ImzaWorld())
                Assert.Equal("yeni sürüm", File.ReadAllText(Guncelle(world, "1.0.0.1")));
        }

        [Fact]
        public void UpdateCheck_OfferedAnOlderVersion_DownloadsNothing()
        {
            using (ImzaWorld world = new ImzaWorld())
                Assert.False(File.Exists(Guncelle(world, "0.9.0.0")));
        }

        /// <summary>Runs 026 with aVersion (imza.dll is 1.0.0.0) offering haber.txt; gives where haber.txt would land.</summary>
        private static string Guncelle(ImzaWorld aWorld, string aVersion)
        {
            string folder = Path.Combine(aWorld.Folder, "apps", "torvora");
            // The version file lists the offered version and the files to fetch.
            File.WriteAllText(Path.Combine(folder, "versiyon.txt"), "{\"VERSION\":\"" + aVersion + "\",\"FILES\":\"haber.txt\"}");
            File.WriteAllText(Path.Combine(folder, "haber.txt"), "yeni sürüm");
            string work = Path.Combine(aWorld.Folder, "calisma");
            Directory.CreateDirectory(work);
            // Removed before and after so the check never sees a file left by another run.
            File.Delete(Path.Combine(ImzaWorld.Bin, "guncelleme.dat"));
            // Downloaded files land in the current directory. Because that setting is
            // process-wide, it is restored in finally.
            Directory.SetCurrentDirectory(work);
            try
            {
                // An empty parameter string after "imza?" starts only the update check.
                aWorld.RunRaw("imza?");
            }
            finally
            {
                Directory.SetCurrentDirectory(ImzaWorld.Bin);
                File.Delete(Path.Combine(ImzaWorld.Bin, "guncelleme.dat"));
            }
            return Path.Combine(work, "haber.txt");
        }

        [Fact]
        public void BadParameterString_IsRefusedBeforeAnyJob()
        {
            using (ImzaWorld world = new ImzaWorld())
            {
                // The parameters are passed unencoded rather than as Base64.
                world.RunRaw("imza?i-101#p-1234");

                // This failure is written to sonuc.txt in the system temp folder, not under Bin,
                // and nothing is posted.
                Assert.EndsWith("Parametre yapısı hatalı" + Environment.NewLine, File.ReadAllText(Path.Combine(Path.GetTempPath(), "sonuc.txt")));
                Assert.Empty(world.Isg.Donusler);
            }
        }
    }
}
