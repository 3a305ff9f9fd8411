using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Cms;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Tsp;
using Security.Tests.SmartCard;
using tr.gov.galrebex.renvevik.esya.api.cmssignature.signature;
using tr.gov.galrebex.renvevik.esya.api.common.util;
using Xunit;
using Attribute = Org.BouncyCastle.Asn1.Cms.Attribute;
using ContentInfo = Org.BouncyCastle.Asn1.Cms.ContentInfo;
using SignedData = Org.BouncyCastle.Asn1.Cms.SignedData;
using SignerInfo = Org.BouncyCastle.Asn1.Cms.SignerInfo;

namespace Security.Tests.KamuSM
{
    /// <summary>
    /// 003 started as a program (Mono, its own app.config) polling 014's host in tray mode (SysaRioTray=true): the
    /// browser's call waits in the host, 003 takes the job from CheckExternalCallExits, runs it with the card and
    /// reports with SetExternalCallResult. Behind the API's licence step, 003 runs from its Main in a domain of its own.
    /// </summary>
    [Collection(SoftHsmToken.Collection)]
    public class DalroNexTests : IClassFixture<KamuSMWorld>
    {
        private readonly KamuSMWorld mWorld;

        public DalroNexTests(KamuSMWorld aWorld)
        {
            mWorld = aWorld;
        }

        private void WriteConfig(string aFile, string aSignServer)
        {
            File.WriteAllText(aFile, "<configuration><appSettings>"
                + "<add key=\"Interval\" value=\"1000\"/><add key=\"signserver\" value=\"" + aSignServer + "\"/><add key=\"configPin\" value=\"\"/>"
                + "<add key=\"SmartCardConfig\" value=\"smartcard-config.xml\"/>"
                + "<add key=\"CertValidationPolicy\" value=\"" + Path.Combine(mWorld.Folder, "certval-policy.xml") + "\"/>"
                + "</appSettings></configuration>");
        }

        private Process StartDalroNex(string aSignServer)
        {
            string built = Path.GetFullPath(Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "../../../../../003_DalroNex/bin/Debug/net48"));
            string folder = ProgramRunner.NewTempDir();
            foreach (string file in Directory.GetFiles(built))
                File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
            WriteConfig(Path.Combine(folder, "DalroNex.exe.config"), aSignServer);
            // 003 reads C:\EESServiceHost\Projects\KamuSM\KamuSM\log4net.xml: under Mono a file of that name in the working folder
            Directory.CreateDirectory(Path.Combine(folder, "C:", "EESServiceHost", "Projects", "KamuSM", "KamuSM")); // the same path under MONO_IOMAP
            File.Copy(Path.Combine(folder, "log4net.xml"), Path.Combine(folder, @"C:\EESServiceHost\Projects\KamuSM\KamuSM\log4net.xml"));
            return Process.Start(new ProcessStartInfo("mono", "DalroNex.exe") { WorkingDirectory = folder, UseShellExecute = false });
        }

        /// <summary>003 from its Main in a domain of its own (its config written here), behind the API's licence step; it polls on.</summary>
        private void StartDalroNexLicensed(string aSignServer)
        {
            string config = Path.Combine(mWorld.Folder, "DalroNex.exe.config");
            WriteConfig(config, aSignServer);
            AppDomain domain = AppDomain.CreateDomain("DalroNex", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = config });
            domain.DoCallBack(TakeLicence);
            new Thread(() => { try { domain.ExecuteAssemblyByName("DalroNex"); } catch (AppDomainUnloadedException) { } }) { IsBackground = true }.Start();
        }

        private static void TakeLicence()
        {
            LicenseUtil.setLicensedForTests(true);
        }

        [Fact]
        public void TrayTakesTheJobRunsItWithTheCardAndReports()
        {
            string host = mWorld.StartHost(ProgramRunner.FreePort(), true);
            using (Process dalroNex = StartDalroNex(host))
            {
                try
                {
                    KeyValuePair<int, string> init = KamuSMWorld.Get(host + "InitiliazeCert?timeStamp=" + KamuSMWorld.Q(mWorld.TimestampElements()) + "&xlong=true");
                    Assert.Equal(new KeyValuePair<int, string>(200, "true"), init);
                    // without xlong the tray has nothing to load, but still reports (it used to leave the host waiting)
                    Assert.Equal(new KeyValuePair<int, string>(200, "true"), KamuSMWorld.Get(host + "InitiliazeCert?timeStamp=&xlong=false"));

                    // 003 runs on its own: the API it signs with refuses to work unlicensed, and 003 reports that back
                    KeyValuePair<int, string> sign = KamuSMWorld.Get(host + "SignDocument?documentPath=" + KamuSMWorld.Q(mWorld.DocumentUrl("doc1.txt")) + "&pin=" + KamuSMWorld.Pin + "&xlong=false");
                    Assert.Equal(500, sign.Key);
                    Assert.Contains("Lisans", sign.Value);
                    Assert.Null(mWorld.Received("doc1.txt"));
                }
                finally
                {
                    dalroNex.Kill();
                    dalroNex.WaitForExit();
                    Directory.Delete(dalroNex.StartInfo.WorkingDirectory, true);
                }
            }
        }

        [Fact]
        public void TimeStampedJobGivesAnEsXLongStampedByTheServerSent()
        {
            string host = mWorld.StartHost(ProgramRunner.FreePort(), true);
            StartDalroNexLicensed(host);
            Assert.Equal(new KeyValuePair<int, string>(200, "true"), KamuSMWorld.Get(host + "SignStamp?tsElementsDescripted=" + KamuSMWorld.Q(mWorld.TimestampElements())
                + "&sdocumentPath=" + KamuSMWorld.Q(mWorld.DocumentUrl("doc2.txt")) + "&spin=" + KamuSMWorld.Pin));
            byte[] signature = mWorld.Received("doc2.txt");
            Assert.Equal(ESignatureType.TYPE_ESXLong, new BaseSignedData(signature).getSignerList()[0].getType());
            SignerInfo signer = SignerInfo.GetInstance(SignedData.GetInstance(ContentInfo.GetInstance(Asn1Object.FromByteArray(signature)).Content).SignerInfos[0]);
            Attribute stamp = new AttributeTable(signer.UnauthenticatedAttributes)[PkcsObjectIdentifiers.IdAASignatureTimeStampToken];
            new TimeStampToken(ContentInfo.GetInstance(stamp.AttrValues[0])).Validate(mWorld.Timestamp.Certificate);
        }
    }
}
