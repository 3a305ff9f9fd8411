using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;
using iTextSharp.text.pdf;
using Newtonsoft.Json.Linq;
using Org.BouncyCastle.Asn1.X509;
using Security.Tests.SmartCard;
using SmartCardSignature;
using SmartCardSignature.WindowsForm;
using Xunit;
using X509Certificate = Org.BouncyCastle.X509.X509Certificate;

namespace Security.Tests.SmartCardAgent
{
    /// <summary>
    /// The 008 agent started by its own Main in an application domain of its own (its app.config written here: agent
    /// port, SmartCardConfig, the stand-in services' addresses), with a SoftHSM2 card holding two signing certificates,
    /// and the stand-in GİB/management services. Inside that domain the test takes the licence step itself.
    /// </summary>
    public sealed class AgentFixture : IDisposable
    {
        public const string Vkn = "1234567890", RefusedVkn = "1234567891";
        public readonly SoftHsmToken Card = new SoftHsmToken("Imza Karti", "1234");
        public readonly X509Certificate First, Second;
        public readonly AgentServices.AgentServices Services;
        public readonly string Url;
        public readonly AppDomain Agent;

        public AgentFixture()
        {
            const int usage = KeyUsage.NonRepudiation | KeyUsage.DigitalSignature;
            // Each call stores a key and its certificate under the next CKA_ID, so First is on the
            // card as 01 and Second as 02.
            First = Card.AddKeyAndCertificate(SoftHsmToken.NewRsaKeyPair(), "CN=Birinci Imzaci, SERIALNUMBER=11111111111", usage);
            Second = Card.AddKeyAndCertificate(SoftHsmToken.NewRsaKeyPair(), "CN=Ikinci Imzaci, SERIALNUMBER=22222222222", usage);
            Services = new AgentServices.AgentServices(ProgramRunner.FreePort(), "token", new Dictionary<string, int> { { Vkn, 2 }, { RefusedVkn, 3 } });
            // The port is chosen here and only taken by the agent once it starts, so both the
            // config and Url use this same number.
            int port = ProgramRunner.FreePort();
            Url = "http://127.0.0.1:" + port + "/";
            // The config sits in the token's folder, so Card.Dispose, which deletes that folder,
            // removes it too.
            string config = Path.Combine(Card.Folder, "SmartCardSignature.exe.config");
            File.WriteAllText(config, "<configuration><appSettings><add key=\"AgentPort\" value=\"" + port + "\"/>"
                + "<add key=\"SmartCardConfig\" value=\"smartcard-config.xml\"/>"
                + "<add key=\"EDefterBasvuruSorguAddress\" value=\"" + Services.Url + "efaturabasvuru/dispatch?cmd=BASVURU_SORGULA\"/>"
                + "<add key=\"ManagementServiceAddress\" value=\"" + Services.Url + "\"/></appSettings></configuration>");
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            // ApplicationBase is the test output folder, so the agent assembly loads from there
            // with the config written above as its app.config.
            AppDomain agent = Agent = AppDomain.CreateDomain("SmartCardAgent", null, new AppDomainSetup { ApplicationBase = bin, ConfigurationFile = config });
            // Static fields differ between application domains, so the licence flag must be set
            // inside the agent's domain; setting it in this domain would not reach the agent.
            agent.DoCallBack(TakeLicence);
            // ExecuteAssemblyByName blocks for as long as the agent's Main runs, hence the
            // background thread; unloading the domain ends it with AppDomainUnloadedException,
            // which is ignored here.
            new Thread(() => { try { agent.ExecuteAssemblyByName("SmartCardSignature"); } catch (AppDomainUnloadedException) { } }) { IsBackground = true }.Start();
            // Up to 100 tries 100 ms apart, about ten seconds; a WebException means nothing is
            // listening yet, and after the last failure the constructor returns without raising.
            for (int i = 0; i < 100; i++)
            {
                try { Send("GET", "hc"); return; }
                catch (WebException) { Thread.Sleep(100); }
            }
        }

        /// <summary>
        /// Static, so the cross-domain callback needs no instance of the fixture to carry into the
        /// agent's domain.
        /// </summary>
        private static void TakeLicence()
        {
            SmartCardManager.LicensedForTests = true;
        }

        /// <summary>One request to the agent: status code and body.</summary>
        public Tuple<int, string> Send(string aMethod, string aPath, object aJson = null)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Url + aPath);
            request.Method = aMethod;
            if (aMethod == "POST")
            {
                // When aJson is null, a POST still goes out with the JSON content type and an
                // empty body, as reset does.
                byte[] body = Encoding.UTF8.GetBytes(aJson == null ? "" : JObject.FromObject(aJson).ToString());
                request.ContentType = "application/json";
                using (Stream s = request.GetRequestStream())
                    s.Write(body, 0, body.Length);
            }
            HttpWebResponse response;
            // Error statuses raise a WebException that carries the response, and this filter turns
            // them into normal results; failures with no response still propagate, and the startup
            // poll depends on that.
            try { response = (HttpWebResponse)request.GetResponse(); }
            catch (WebException e) when (e.Response != null) { response = (HttpWebResponse)e.Response; }
            using (response)
                return Tuple.Create((int)response.StatusCode, new StreamReader(response.GetResponseStream(), Encoding.UTF8).ReadToEnd());
        }

        public void Dispose()
        {
            // Reset goes first so the agent drops its card session before the token folder is
            // deleted.
            Send("POST", "reset");
            Services.Dispose();
            Card.Dispose();
        }
    }

    /// <summary>
    /// The SoftHSM collection turns off parallel runs, because SoftHsmToken sets SOFTHSM2_CONF for
    /// the whole process.
    /// </summary>
    [Collection(SoftHsmToken.Collection)]
    public class SmartCardAgentTests : IClassFixture<AgentFixture>, IDisposable
    {
        private readonly AgentFixture mAgent;
        /// <summary>
        /// Recorded when each test instance is built, before any PDF signing can move the current
        /// folder.
        /// </summary>
        private readonly string mFolder = Directory.GetCurrentDirectory();

        /// <summary>PadesSigner sets the process's current folder to the program's; the other tests get theirs back.</summary>
        public void Dispose()
        {
            Directory.SetCurrentDirectory(mFolder);
        }

        public SmartCardAgentTests(AgentFixture aAgent)
        {
            mAgent = aAgent;
            // Each test starts from a card with no login, and the 200 check makes sure the reset
            // really ran.
            Assert.Equal(200, mAgent.Send("POST", "reset").Item1);
        }

        /// <summary>GET /getcertificates?cardtype=DALRARA, then the index of the certificate with this common name.</summary>
        private int IndexOf(string aCommonName)
        {
            JArray list = JArray.Parse(mAgent.Send("GET", "getcertificates?cardtype=DALRARA").Item2);
            // A match is a common name contained in FriendlyName; Single throws unless exactly one
            // certificate matches.
            return list.Single(c => ((string)c["FriendlyName"]).Contains(aCommonName)).Value<int>("Index");
        }

        private Tuple<int, string> Login(int aIndex, string aPin)
        {
            return mAgent.Send("POST", "login", new { PinCode = aPin, Index = aIndex });
        }

        /// <summary>The one PDF of the response's zip, its signature checked; returns the reader and the signing certificate.</summary>
        private static Tuple<PdfReader, X509Certificate> SignedPdf(string aResponse)
        {
            // The signed PDF comes back as Base64 of a zip, so it is decoded first and then
            // unzipped to the PDF bytes.
            byte[] pdf = new ZipHelper().UnzipFile(Convert.FromBase64String((string)JObject.Parse(aResponse)["zippedSignedPdfBase64"]));
            PdfReader reader = new PdfReader(pdf);
            string name = reader.AcroFields.GetSignatureNames().Single();
            PdfPkcs7 pkcs7 = reader.AcroFields.VerifySignature(name);
            Assert.True(pkcs7.Verify());
            // This fails when bytes were appended after the signed revision, so the check also
            // shows nothing was added after signing.
            Assert.True(reader.AcroFields.SignatureCoversWholeDocument(name));
            return Tuple.Create(reader, pkcs7.SigningCertificate);
        }

        private static string Text(PdfReader aReader)
        {
            // Page 1's content stream is decoded with code page 1254, so that Turkish letters in
            // the labels compare as written.
            return Encoding.GetEncoding(1254).GetString(aReader.GetPageContent(1));
        }

        [Fact]
        public void HealthCheck_AnswersServiceOk()
        {
            Tuple<int, string> answer = mAgent.Send("GET", "hc");
            Assert.Equal(200, answer.Item1);
            Assert.Equal("SERVICE OK", (string)JObject.Parse(answer.Item2)["Message"]);
            // Only GET is routed for hc; a POST to the same path gets 404.
            Assert.Equal(404, mAgent.Send("POST", "hc").Item1);
        }

        [Fact]
        public void GetCertificates_ListsTheCardsSigningCertificates()
        {
            JArray list = JArray.Parse(mAgent.Send("GET", "getcertificates?cardtype=DALRARA").Item2);
            Assert.Equal(2, list.Count);
            JToken first = list.Single(c => ((string)c["FriendlyName"]).Contains("Birinci Imzaci"));
            // FriendlyName is built as "Mali Mühür Sertifika - " + common name + " - " + serial
            // number.
            Assert.Equal("Mali Mühür Sertifika - Birinci Imzaci - 11111111111", (string)first["FriendlyName"]);
            Assert.True((bool)first["Available"]);
        }

        [Fact]
        public void Login_AcceptsTheRightPinAndGivesTheCardsOwnRefusalOfASecond()
        {
            Tuple<int, string> answer = Login(IndexOf("Birinci"), mAgent.Card.Pin);
            Assert.Equal(200, answer.Item1);
            Assert.Equal("Pin kodu doğru", (string)JObject.Parse(answer.Item2)["Data"]);
            Tuple<int, string> second = Login(IndexOf("Ikinci"), mAgent.Card.Pin);
            // With one certificate already logged in, the PKCS#11 error from the card is passed
            // through, prefixed with "Hata: ", under status 422.
            Assert.Equal(422, second.Item1);
            Assert.Equal("Hata: CKR_USER_ALREADY_LOGGED_IN", (string)JObject.Parse(second.Item2)["Message"]);
        }

        [Fact]
        public void Login_RefusesAWrongPinWith422AndNoCertificateAndAnEmptyOneWith400()
        {
            int index = IndexOf("Birinci");
            Tuple<int, string> wrong = Login(index, "9999");
            Assert.Equal(422, wrong.Item1);
            Assert.Equal("Hata: Pin kodu hatalı.", (string)JObject.Parse(wrong.Item2)["Message"]);
            // A failed login leaves no certificate selected, so getcertificatedata answers 500.
            Assert.Equal(500, mAgent.Send("GET", "getcertificatedata").Item1);
            // A PIN of only whitespace counts as empty and is refused earlier, with 400 instead of
            // 422.
            Tuple<int, string> empty = Login(index, " ");
            Assert.Equal(400, empty.Item1);
            Assert.Equal("Hata: Pin kodu boş gönderilmiş.", (string)JObject.Parse(empty.Item2)["Message"]);
        }

        [Fact]
        public void GetCertificateData_GivesTheLoggedInCertificate()
        {
            int index = IndexOf("Ikinci");
            Login(index, mAgent.Card.Pin);
            Login(7, mAgent.Card.Pin);     // no certificate 7: the login fails and leaves the one logged in with
            JObject data = JObject.Parse(mAgent.Send("GET", "getcertificatedata").Item2);
            // The DER bytes are compared, so the whole certificate must match, not just its
            // subject.
            Assert.Equal(mAgent.Second.GetEncoded(), Convert.FromBase64String((string)data["CertificateStr"]));
            Assert.Equal(index, (int)data["CertId"]);
        }

        [Fact]
        public void Reset_DropsTheLogin()
        {
            Login(IndexOf("Birinci"), mAgent.Card.Pin);
            Tuple<int, string> answer = mAgent.Send("POST", "reset");
            Assert.Equal(200, answer.Item1);
            Assert.StartsWith("Smartcard resetlendi", (string)JObject.Parse(answer.Item2)["Message"]);
            Assert.Equal(500, mAgent.Send("GET", "getcertificatedata").Item1);
        }

        private object EFatura(int aCertificateId, int aBasvuruTipi = 0)
        {
            // The request pairs the card login (PIN and certificate id) with the form fields;
            // aBasvuruTipi defaults to 0, and the test below sends 9 as a value outside the list.
            return new
            {
                SmartCardModel = new { PinCode = mAgent.Card.Pin, CertificateId = aCertificateId },
                PdfElements = new { fileName = "GIB2026000001", mukellefTipi = "Gercek", basvuruTipi = aBasvuruTipi, tckn = "11111111111", ad = "Ayşe", soyad = "Yılmaz", adresi = "İstanbul", mukellefTelNo = "2120000000", mukellefEmail = "ayse@example.com" }
            };
        }

        [Fact]
        public void EFaturaPdf_GivesAZipWithThePdfSignedOnTheCard()
        {
            int index = IndexOf("Ikinci");
            Login(index, mAgent.Card.Pin);
            Tuple<int, string> answer = mAgent.Send("POST", "efaturapdf", EFatura(index));
            Assert.Equal(200, answer.Item1);
            Assert.Equal("GIB2026000001", (string)JObject.Parse(answer.Item2)["fileName"]);
            Tuple<PdfReader, X509Certificate> pdf = SignedPdf(answer.Item2);
            Assert.Equal(mAgent.Second, pdf.Item2);
            Assert.Contains("T.C. Kimlik Numarası", Text(pdf.Item1));

            // An application type outside the listed ones leaves its value empty; the next label stays in the first column.
            answer = mAgent.Send("POST", "efaturapdf", EFatura(index, 9));
            // In the text matrix "1 0 0 1 38 y", x = 38 is the first column, and the label drawn
            // there in font F1 at size 12 must come right after.
            Assert.Matches(@"1 0 0 1 38 [\d.]+ Tm\s+/F1 12 Tf\s+\(T\.C\. Kimlik Numarası :\)Tj", Text(SignedPdf(answer.Item2).Item1));
        }

        [Fact]
        public void EFaturaPdf_IsNotSignedWithACertificateOtherThanTheChosenOne()
        {
            int second = IndexOf("Ikinci");
            Login(second, mAgent.Card.Pin);
            // The login is for Ikinci but the request names Birinci's id, and any answer other
            // than 200 passes.
            Tuple<int, string> answer = mAgent.Send("POST", "efaturapdf", EFatura(IndexOf("Birinci")));
            Assert.NotEqual(200, answer.Item1);
        }

        [Fact]
        public void EDefterPdf_SignsARegisteredApplicationAndRefusesOneInStatus3()
        {
            int index = IndexOf("Birinci");
            Login(index, mAgent.Card.Pin);
            Func<string, object> model = vkn => new
            {
                SmartCardModel = new { PinCode = mAgent.Card.Pin, CertificateId = index },
                PdfElements = new { mukellefTipi = "Tuzel", vkn = vkn, unvan = "Örnek A.Ş.", uygulamayaBaslamaTarihi = "01.01.2027", yazilim = "Defter", yazilimUreticiAdi = "Üretici", versiyon = "1.0", irtibatAdi = "Ali" }
            };
            Tuple<int, string> answer = mAgent.Send("POST", "edefterpdf", model(AgentFixture.Vkn));
            Assert.Equal(200, answer.Item1);
            Tuple<PdfReader, X509Certificate> pdf = SignedPdf(answer.Item2);
            Assert.Equal(mAgent.First, pdf.Item2);
            // The page text must hold no field or member names, only the filled-in values.
            Assert.DoesNotContain("PdfElements", Text(pdf.Item1));
            Assert.DoesNotContain("mAddi", Text(pdf.Item1));

            Tuple<int, string> refused = mAgent.Send("POST", "edefterpdf", model(AgentFixture.RefusedVkn));
            Assert.Equal(500, refused.Item1);
            // Spaces are removed so the check passes whether or not the embedded JSON is spaced.
            Assert.Contains("\"status\":3", ((string)JObject.Parse(refused.Item2)["Message"]).Replace(" ", ""));
        }

        /// <summary>
        /// Runs inside the agent's domain; a callback returns nothing, so results go back as domain
        /// data strings that the test reads with GetData.
        /// </summary>
        private static void CallManagementService()
        {
            ManagementService service = new ManagementService();
            Guid customer = new Guid("0f8fad5b-d9cb-469f-a165-70867728950e");
            byte[] document = service.SignUserDocument(new SignUserDocumentModel { CustomerId = customer, GeneratePk = true }, "token");
            AppDomain.CurrentDomain.SetData("document", Encoding.UTF8.GetString(document));
            AppDomain.CurrentDomain.SetData("saved", service.SaveSignedAccountAppFile(new SaveSignedAccountAppFileModel { CustomerId = customer }, "token"));
            // The wrong token must make the call throw; its message is kept so the test can
            // compare it.
            try { service.SignUserDocument(new SignUserDocumentModel { CustomerId = customer }, "wrong"); }
            catch (Exception e) { AppDomain.CurrentDomain.SetData("refused", e.Message); }
        }

        [Fact]
        public void ManagementService_GetsTheUserDocumentAndSavesTheSignedFile()
        {
            mAgent.Agent.DoCallBack(CallManagementService);
            XmlDocument document = new XmlDocument();
            document.LoadXml((string)mAgent.Agent.GetData("document"));
            Assert.Equal("0f8fad5b-d9cb-469f-a165-70867728950e", document.DocumentElement.GetAttribute("CustomerId"));
            Assert.Equal("true", document.DocumentElement.GetAttribute("GeneratePk"));
            Assert.Equal("{\"success\":\"true\"}", mAgent.Agent.GetData("saved"));
            Assert.Contains("0f8fad5b-d9cb-469f-a165-70867728950e", mAgent.Services.SavedFiles.Keys);
            Assert.Equal("Yetkisiz istek.", mAgent.Agent.GetData("refused"));
        }
    }
}
