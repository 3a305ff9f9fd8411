using System;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using System.Text;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.X509;
using Security.Tests.ApiBase;
using Security.Tests.SmartCard;
using SignLib;
using tr.gov.galrebex.renvevik.esya.api.cmssignature.example.util;
using tr.gov.galrebex.renvevik.esya.api.common.util;
using tr.gov.galrebex.renvevik.esya.api.smartcard.config;
using tr.gov.galrebex.renvevik.esya.api.smartcard.pkcs11;
using Xunit;

namespace Security.Tests.SignLib
{
    /// <summary>
    /// What SignLib's host program gives it: SignLib reads its files (certval-policy.xml, xmlsignature-config.xml)
    /// beside the entry program and works in that folder, so a host named as SignLib expects (draleVio.exe, an empty
    /// Main) is made in the test folder and run once in this domain. Per test: a SoftHSM2 card with a qualified
    /// certificate, trusted through the policy's eCerts folder, and the licensed state set by the test-only calls.
    /// </summary>
    public class SignLibCard : IDisposable
    {
        private const int SigningUsage = KeyUsage.NonRepudiation | KeyUsage.DigitalSignature;
        public static readonly string HostFolder = Path.GetDirectoryName(typeof(SignLibCard).Assembly.Location);

        public readonly SoftHsmToken Token;
        public readonly X509Certificate Cert;
        public readonly string Work = Path.Combine(Path.GetTempPath(), "signlib-" + Guid.NewGuid().ToString("N"));
        private readonly string mTrusted;

        public SignLibCard(bool aQualified = true)
        {
            StartHost();
            Token = new SoftHsmToken("SignLib Karti", "1234");
            Cert = Token.AddKeyAndCertificate(SoftHsmToken.NewRsaKeyPair(), "CN=Imza Sahibi, SERIALNUMBER=12345678901, C=TR", SigningUsage,
                aQualified ? ApiBaseCerts.AddQcCompliance : (Action<X509V3CertificateGenerator>)null);
            Directory.CreateDirectory(Path.Combine(HostFolder, "eCerts"));
            mTrusted = Path.Combine(HostFolder, "eCerts", Guid.NewGuid().ToString("N") + ".cer");
            File.WriteAllBytes(mTrusted, Cert.GetEncoded());
            Directory.CreateDirectory(Work);
        }

        public string Pin { get { return Token.Pin; } }

        public string WriteFile(string aName, string aText)
        {
            string path = Path.Combine(Work, aName);
            File.WriteAllText(path, aText);
            return path;
        }

        /// <summary>Checks a detached CMS over aContent: one signer, by the card certificate, with a valid signature.</summary>
        public void AssertDetachedCms(byte[] aCms, byte[] aContent)
        {
            CmsSignedData cms = new CmsSignedData(new CmsProcessableByteArray(aContent), aCms);
            foreach (SignerInformation signer in cms.GetSignerInfos().GetSigners())
                Assert.True(signer.Verify(Cert));
            Assert.Equal(1, cms.GetSignerInfos().Count);
        }

        private static void StartHost()
        {
            lock (typeof(SignLibCard))
            {
                if (Assembly.GetEntryAssembly() == null)
                {
                    AssemblyBuilder host = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("draleVio"), AssemblyBuilderAccess.Save, HostFolder);
                    TypeBuilder program = host.DefineDynamicModule("draleVio", "draleVio.exe").DefineType("Program", TypeAttributes.Public);
                    MethodBuilder main = program.DefineMethod("Main", MethodAttributes.Public | MethodAttributes.Static, typeof(void), Type.EmptyTypes);
                    main.GetILGenerator().Emit(OpCodes.Ret);
                    program.CreateType();
                    host.SetEntryPoint(main, PEFileKinds.ConsoleApplication);
                    host.Save("draleVio.exe");
                    AppDomain.CurrentDomain.ExecuteAssembly(Path.Combine(HostFolder, "draleVio.exe"));
                }
                LisansHelper.setLicensedForTests(true);
                LicenseUtil.setLicensedForTests(true);
                string config = "<smartcard-config><card-type name=\"SOFTHSM_TEST\" lib=\"" + SoftHsmToken.ModulePath + "\" /></smartcard-config>";
                CardType.applyCardTypeConfig(new SmartCardConfigParser().readConfig(new MemoryStream(Encoding.UTF8.GetBytes(config))));
                Directory.SetCurrentDirectory(HostFolder);
            }
        }

        /// <summary>
        /// Lets the card go as a host's exit would: SmartCardManager's session keeps SoftHSM2 loaded with this token, so
        /// the module is finalised for the next test's token.
        /// </summary>
        public static void ReleaseCards()
        {
            typeof(SmartCardManager).GetField("mSCManager", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            SoftHsmToken.ReleaseModules();
        }

        public void Dispose()
        {
            ReleaseCards();
            Token.Dispose();
            File.Delete(mTrusted);
            Directory.Delete(Work, true);
        }
    }
}
