/*
 * xUnit tests run TelroNex's three e-Defter jobs and ZenlaNia's COM calls against an EDefterServer
 * listening on a loopback port, signing with a SoftHSM2 token that holds a certificate with a
 * policy OID. Each test writes a config file naming the card module, the policy OID and the server
 * URL, plus a licence file. InDomain then creates a separate AppDomain that uses that config and
 * calls a JobRunner proxy in it. Each job's static client state and licence switch are dropped
 * when the domain is unloaded. Results come back as "Key:value" lines in result files, which Line
 * reads.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Cms;
using Security.Tests.SmartCard;
using tr.gov.galrebex.renvevik.esya.api.smartcard.pkcs11;
using Xunit;
using EDefterService = EDefterServer.EDefterServer;

namespace Security.Tests.EDefter
{
    /// <summary>
    /// TelroNex's jobs and ZenlaNia's COM calls against the stand-in e-Defter service, signing with a SoftHSM2
    /// fiscal-seal token. Each job runs in an application domain of its own whose config is the program's
    /// (card modules, service endpoints), as a TelroNex process would, behind the licence check.
    /// </summary>
    [Collection(SoftHsmToken.Collection)]
    public sealed class EDefterTests : IDisposable
    {
        /// <summary>
        /// The same OID goes into each seal certificate's policy extension and into the
        /// MaliMuhurPolicyOIDs setting, so the program can find the seals on the token.
        /// </summary>
        private const string FiscalSealPolicy = "2.999.28.1";
        private readonly SoftHsmToken mToken;
        private readonly EDefterService mServer;
        private readonly string mFolder;
        private readonly string mConfig;

        public EDefterTests()
        {
            mFolder = ProgramRunner.NewTempDir();
            mToken = new SoftHsmToken("Mali Muhur", "1234");
            AddSeal(mToken, "CN=Test Firma Mali Muhur");
            // Binding to port 0 makes the system pick a free loopback port; the listener is
            // stopped so the server can take that port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            mServer = new EDefterService(port, Path.Combine(mFolder, "server"));

            File.WriteAllText(Path.Combine(mFolder, "smartcard-config.xml"), "<smartcard-config><card-type name=\"DALRARA\" lib=\"" + SoftHsmToken.ModulePath + "\" /></smartcard-config>");
            mConfig = Path.Combine(mFolder, "TelroNex.exe.config");
            // The test and live endpoint URLs both point to the local server, so either one the
            // job selects reaches it.
            File.WriteAllText(mConfig, "<configuration><appSettings>"
                + "<add key=\"SmartCardConfig\" value=\"" + Path.Combine(mFolder, "smartcard-config.xml") + "\" />"
                + "<add key=\"MaliMuhurPolicyOIDs\" value=\"" + FiscalSealPolicy + "\" />"
                + "<add key=\"EDefterWsTestUrl\" value=\"" + mServer.Url + "\" />"
                + "<add key=\"EDefterWsCanliUrl\" value=\"" + mServer.Url + "\" />"
                + "</appSettings></configuration>");
            // With the licence switch on, this file passes the licence check;
            // TheLicenceFileIsRefused turns the switch off and expects the check to fail.
            File.WriteAllText(Path.Combine(mFolder, "lisans.xml"), "<lisans/>");
        }

        public void Dispose()
        {
            mServer.Dispose();
            mToken.Dispose();
            Directory.Delete(mFolder, true);
        }

        private static void AddSeal(SoftHsmToken aToken, string aSubject)
        {
            aToken.AddKeyAndCertificate(SoftHsmToken.NewRsaKeyPair(), aSubject, KeyUsage.DigitalSignature | KeyUsage.NonRepudiation,
                g => g.AddExtension(X509Extensions.CertificatePolicies, false, new CertificatePolicies(new PolicyInformation(new Org.BouncyCastle.Asn1.DerObjectIdentifier(FiscalSealPolicy)))));
        }

        /// <summary>Runs a job in a domain of its own with the program's config; returns the runner's answer.</summary>
        private string InDomain(bool aBehindLicence, Func<JobRunner, string> aJob)
        {
            // The new domain loads assemblies from the test's own base directory and reads mConfig
            // as its application config.
            AppDomainSetup setup = new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = mConfig };
            AppDomain domain = AppDomain.CreateDomain("TelroNex", null, setup);
            try
            {
                // JobRunner derives from MarshalByRefObject, so this returns a proxy and every
                // call on it runs inside the new domain.
                JobRunner runner = (JobRunner)domain.CreateInstanceAndUnwrap(typeof(JobRunner).Assembly.FullName, typeof(JobRunner).FullName);
                runner.Init(aBehindLicence);
                return aJob(runner);
            }
            finally
            {
                // Unloading the domain in finally discards the static state of the job even when
                // the job throws.
                AppDomain.Unload(domain);
            }
        }

        /// <summary>TelroNex's 11 arguments for a job on the token, or on the token of that label (qualified: the terminal; else card type and slot).</summary>
        private string[] Args(JobRunner aRunner, string aJob, string aResultFile, string aFileOrId, bool aQualified, string aLabel = null)
        {
            // The terminal is looked up through the runner, so the card list comes from the domain
            // where the job's card types are configured.
            string[] terminal = aRunner.Terminal(aLabel ?? mToken.Label);
            // The arguments are, in order: job, PIN, "Test", result file, file or package id,
            // folder, licence path, "1", terminal, the second Terminal item, and the qualified
            // flag as "1" or "0".
            return new[] { aJob, mToken.Pin, "Test", aResultFile, aFileOrId, mFolder, Path.Combine(mFolder, "lisans.xml"), "1", terminal[0], terminal[1], aQualified ? "1" : "0" };
        }

        /// <summary>A ledger package: a zip (stored, no compression) holding one berat file.</summary>
        private string NewPackage()
        {
            byte[] name = System.Text.Encoding.ASCII.GetBytes("berat.xml"), data = System.Text.Encoding.ASCII.GetBytes("<berat/>");
            // This is the zip CRC-32 (reflected polynomial 0xEDB88320), computed bit by bit over
            // the entry's data and inverted at the end.
            uint crc = 0xFFFFFFFF;
            foreach (byte b in data)
            {
                crc ^= b;
                for (int i = 0; i < 8; i++)
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
            }
            crc = ~crc;
            MemoryStream zip = new MemoryStream();
            BinaryWriter w = new BinaryWriter(zip);
            // Writes a local header (central=false) or a central directory header (central=true).
            // Both use version 20, no flags, method 0 (stored), zero time and date, and equal
            // compressed and uncompressed sizes.
            Action<uint, bool> header = (signature, central) =>
            {
                w.Write(signature);
                if (central) w.Write((ushort)20);
                w.Write((ushort)20); w.Write((ushort)0); w.Write((ushort)0); w.Write(0u); w.Write(crc);
                w.Write((uint)data.Length); w.Write((uint)data.Length); w.Write((ushort)name.Length); w.Write((ushort)0);
                // The central header also holds zero comment length, disk, internal and external
                // attributes, and local header offset. The offset can be zero because the only
                // local header is at offset 0.
                if (central) { w.Write((ushort)0); w.Write((ushort)0); w.Write((ushort)0); w.Write(0u); w.Write(0u); }
                w.Write(name);
            };
            header(0x04034b50, false);
            w.Write(data);
            long directory = zip.Position;
            header(0x02014b50, true);
            long end = zip.Position;
            // The end record lists one entry, the central directory's size (end - directory) and
            // its offset, and no comment.
            w.Write(0x06054b50u); w.Write(0u); w.Write((ushort)1); w.Write((ushort)1); w.Write((uint)(end - directory)); w.Write((uint)directory); w.Write((ushort)0);
            string file = Path.Combine(mFolder, "defter.zip");
            File.WriteAllBytes(file, zip.ToArray());
            return file;
        }

        private string Send(string aResultFile)
        {
            string zip = NewPackage();
            // The package is sent qualified, with the licence switch on.
            return InDomain(true, r => r.Run(Args(r, "BeratGonder", aResultFile, zip, true)));
        }

        private static string Line(string aFile, string aKey)
        {
            // Returns the text after "key:" on the first line that starts with it; for example,
            // "Sonuc:1" gives "1". First throws if no line has the key.
            return File.ReadAllLines(aFile).First(l => l.StartsWith(aKey + ":")).Substring(aKey.Length + 1);
        }

        [Fact]
        public void BeratGonderSendsThePackageSignedByTheSeal()
        {
            string result = Path.Combine(mFolder, "sonuc.txt");
            Send(result);
            Assert.Equal("1", Line(result, "Sonuc"));
            string id = Line(result, "Açıklama");
            // The package id comes back in Açıklama, and the server keeps the received package
            // under server/<id>.
            Assert.Equal(File.ReadAllBytes(Path.Combine(mFolder, "defter.zip")), File.ReadAllBytes(Path.Combine(mFolder, "server", id, "defter.zip")));
        }

        [Fact]
        public void BeratGonderSignsWithTheSealOfTheSecondTerminalThatTheArgumentsName()
        {
            // A second token with a seal of its own; SoftHSM orders the two terminals.
            SoftHsmToken other = new SoftHsmToken("Diger Mali Muhur", mToken.Pin, mToken);
            AddSeal(other, "CN=Diger Firma Mali Muhur");
            string result = Path.Combine(mFolder, "sonuc.txt");
            string zip = NewPackage();
            // The label is whichever token's terminal comes second in the list, so the job always
            // targets the second terminal, whatever order SoftHSM gives them.
            InDomain(true, r => r.Run(Args(r, "BeratGonder", result, zip, true, r.Terminals()[1].StartsWith(other.Label + " (") ? other.Label : mToken.Label)));
            Assert.Equal("1", Line(result, "Sonuc"));
        }

        [Fact]
        public void BeratDurumSorgulaAnswersThePackageStatus()
        {
            Send(Path.Combine(mFolder, "gonder.txt"));
            string id = Line(Path.Combine(mFolder, "gonder.txt"), "Açıklama");
            string result = Path.Combine(mFolder, "durum.txt");
            InDomain(true, r => r.Run(Args(r, "BeratDurumSorgula", result, id, false)));
            Assert.Equal("1", Line(result, "Sonuc"));
            // A package that was just sent is expected to give status code "0" and to echo its id.
            Assert.Equal("0", Line(result, "DurumKodu"));
            Assert.Equal(id, Line(result, "PaketKimligi"));
        }

        [Fact]
        public void OnayliBeratAlSavesTheApprovedBerat()
        {
            Send(Path.Combine(mFolder, "gonder.txt"));
            string id = Line(Path.Combine(mFolder, "gonder.txt"), "Açıklama");
            string result = Path.Combine(mFolder, "onayli.txt");
            InDomain(true, r => r.Run(Args(r, "OnayliBeratAl", result, id, true)));
            Assert.Equal("1", Line(result, "Sonuc"));
            // DosyaAdi is a path relative to mFolder. The saved file is CMS signed data with a
            // single signer, checked against the server's certificate.
            CmsSignedData approved = new CmsSignedData(File.ReadAllBytes(Path.Combine(mFolder, Line(result, "DosyaAdi"))));
            Assert.True(approved.GetSignerInfos().GetSigners().Cast<SignerInformation>().Single().Verify(mServer.Certificate));
            MemoryStream content = new MemoryStream();
            approved.SignedContent.Write(content);
            Assert.Equal(File.ReadAllBytes(Path.Combine(mFolder, "defter.zip")), content.ToArray());
        }

        [Fact]
        public void TheLicenceFileIsRefused()
        {
            string result = Path.Combine(mFolder, "sonuc.txt");
            string zip = NewPackage();
            // With the switch off, the real licence check reads "<lisans/>", and the job is
            // expected to report Sonuc 0 without sending anything.
            InDomain(false, r => r.Run(Args(r, "BeratGonder", result, zip, true)));
            Assert.Equal("0", Line(result, "Sonuc"));
            Assert.Empty(Directory.GetDirectories(Path.Combine(mFolder, "server")));
        }

        [Fact]
        public void MissingArgumentsStopBeforeAnyJob()
        {
            // Only 4 of the 11 arguments are given, so ParametreleriAta indexes past the end of
            // the array before any job runs. No separate domain is needed for this.
            Assert.Throws<IndexOutOfRangeException>(() => TelroNex.EDefterClient.ParametreleriAta(new[] { "BeratGonder", "1234", "Test", "sonuc.txt" }));
        }

        [Fact]
        public void TheThreeComCallsWorkWithoutTelroNexArguments()
        {
            string zip = NewPackage();
            // The proxy's answer is one newline-joined string; the first three parts are the
            // calls' Sonuc values and the fourth is the saved file's name.
            string[] results = InDomain(true, r => r.ComCalls(mToken.Pin, zip, mFolder, Path.Combine(mFolder, "lisans.xml"))).Split('\n');
            Assert.Equal(new[] { "1", "1", "1" }, results.Take(3));
            Assert.True(File.Exists(Path.Combine(mFolder, results[3])));
        }
    }

    /// <summary>Runs in the job's own domain.</summary>
    public sealed class JobRunner : MarshalByRefObject
    {
        public void Init(bool aBehindLicence)
        {
            // The switch is static in this domain only, so every job sets it anew through Init
            // before it runs.
            ZenlaNia.ImzalamaIslemleri.LisansTestIcinGecildi = aBehindLicence;
            // Card types read the config now: in a second domain, Mono's System.Web takes over
            // ConfigurationManager.AppSettings once an ASMX client is made (a program's own domain is not affected).
            CardType.getCardTypes();
        }

        public string[] Terminals()
        {
            return SmartOp.getCardTerminals();
        }

        public string[] Terminal(string aLabel)
        {
            // Single throws unless exactly one terminal name starts with the label followed by "
            // (".
            string terminal = SmartOp.getCardTerminals().Single(t => t.StartsWith(aLabel + " ("));
            // The second item is the first element of the pair that getSlotAndCardType returns,
            // converted to text.
            return new[] { terminal, SmartOp.getSlotAndCardType(terminal).getmObj1().ToString() };
        }

        /// <summary>TelroNex's start: its arguments, then the job they name.</summary>
        public string Run(string[] aArgs)
        {
            // The job is chosen from Islem after the arguments are parsed; a job name with no
            // match runs nothing, but the result file name is still returned.
            TelroNex.EDefterClient.ParametreleriAta(aArgs);
            if (TelroNex.EDefterClient.Islem == "BeratGonder")
                TelroNex.EDefterClient.Berat_Gonder();
            else if (TelroNex.EDefterClient.Islem == "OnayliBeratAl")
                TelroNex.EDefterClient.Onayli_BeralAl();
            else if (TelroNex.EDefterClient.Islem == "BeratDurumSorgula")
                TelroNex.EDefterClient.Berat_DurumSorgula();
            return TelroNex.EDefterClient.SonucDosyaAdi;
        }

        /// <summary>The COM client's three calls; their Sonuc values and the saved file's name.</summary>
        public string ComCalls(string aPin, string aPackage, string aFolder, string aLicence)
        {
            ZenlaNia.IZenlaNia com = new ZenlaNia.ZenlaNia();
            ZenlaNia.ImzalamaSonuc sent = com.BeratGonder(aPin, aPackage, "Test", Path.Combine(aFolder, "com1.txt"), aLicence);
            // The status and approval calls use the package id returned in sent.Aciklama, so
            // BeratGonder has to run first.
            ZenlaNia.ImzalamaSonuc status = com.BeratDurumSorgula(aPin, sent.Aciklama, "Test", Path.Combine(aFolder, "com2.txt"), aLicence);
            ZenlaNia.ImzalamaSonuc approved = com.OnayliBeratAl(aPin, sent.Aciklama, "Test", aFolder, Path.Combine(aFolder, "com3.txt"), aLicence);
            return sent.Sonuc + "\n" + status.Sonuc + "\n" + approved.Sonuc + "\n" + approved.fileName + "\n" + sent.Aciklama + "\n" + status.Aciklama + "\n" + approved.Aciklama;
        }
    }
}
