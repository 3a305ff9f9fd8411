using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using HealthServices;
using Security.Tests.SignLib;
using SignLib;
using TalleZo;
using tr.gov.galrebex.renvevik.esya.api.common.util;

namespace Security.Tests.ImzaJobs
{
    /// <summary>Starts 026 (torvora.exe) as its user would, in an application domain of its own with the given app.config,
    /// the signing licences set by the test-only calls; lets the card go afterwards.</summary>
    public sealed class TorvoraInDomain : MarshalByRefObject
    {
        public void Run(string aExe, string[] aArgs)
        {
            LicenseUtil.setLicensedForTests(true);
            LisansHelper.setLicensedForTests(true);
            Licence.SetLicensedForTests(true);
            try { AppDomain.CurrentDomain.ExecuteAssembly(aExe, aArgs); }
            finally { SignLibCard.ReleaseCards(); }
        }
    }

    /// <summary>
    /// The world around 026/009: the SoftHSM2 card (SignLibCard: qualified certificate, trusted), the Medula, İSG/IBYS
    /// and recetem stand-ins, the time-stamp server, the update server (DocumentServer over UpdateFolder), and
    /// RenkliEncryption's key beside the program. Run starts 026 with a parameter string and 026's app.config pointed here.
    /// </summary>
    public sealed class ImzaWorld : IDisposable
    {
        public static readonly string Bin = SignLibCard.HostFolder;
        public readonly SignLibCard Card = new SignLibCard();
        public readonly string Folder = ProgramRunner.NewTempDir();
        public readonly MedulaServer Medula = new MedulaServer(ProgramRunner.FreePort());
        public readonly IsgServer Isg = new IsgServer(ProgramRunner.FreePort());
        public readonly RecetemServer Recetem;
        public readonly TimestampServer.TimestampServer Tsa = new TimestampServer.TimestampServer(ProgramRunner.FreePort());
        public readonly DocumentServer.DocumentServer Updates;

        public ImzaWorld()
        {
            byte[] key = new byte[32];
            new Random().NextBytes(key);
            File.WriteAllText(Path.Combine(Bin, "renkli.key"), Convert.ToBase64String(key));
            Recetem = new RecetemServer(ProgramRunner.FreePort(), key);
            Directory.CreateDirectory(Path.Combine(Folder, "apps", "torvora"));
            Updates = new DocumentServer.DocumentServer(ProgramRunner.FreePort(), Folder);
            Directory.CreateDirectory(Path.Combine(Bin, "temp"));
            foreach (string log in Directory.GetFiles(Path.Combine(Bin, "temp"), "*_imzali.txt")) File.Delete(log);
        }

        public string IsgUrl => Isg.Url.TrimEnd('/');

        /// <summary>Runs 026 with "imza?" + the Base64 of aParameters (or aRaw as is); aSettings: key, value pairs.</summary>
        public void Run(string aParameters, params string[] aSettings)
        {
            RunRaw("imza?" + Convert.ToBase64String(Encoding.UTF8.GetBytes(aParameters)), aSettings);
        }

        public void RunRaw(string aArgument, params string[] aSettings)
        {
            string config = File.ReadAllText(Path.Combine(Bin, "torvora.exe.config"))
                .Replace("http://127.0.0.1:8344/", Updates.Url).Replace("http://127.0.0.1:8342/", Isg.Url)
                .Replace("http://127.0.0.1:8342", IsgUrl).Replace("http://127.0.0.1:8341/", Medula.Url)
                .Replace("http://127.0.0.1:8343/", Recetem.Url).Replace("http://127.0.0.1:8318/", Tsa.Url)
                .Replace("key=\"TalleZo.WorkingDirectory\" value=\"\"", "key=\"TalleZo.WorkingDirectory\" value=\"" + Folder + "\"");
            for (int i = 0; i < aSettings.Length; i += 2)
                config = Regex.Replace(config, "key=\"" + aSettings[i] + "\" value=\"[^\"]*\"", "key=\"" + aSettings[i] + "\" value=\"" + aSettings[i + 1] + "\"");
            string configFile = Path.Combine(Folder, "torvora.exe.config");
            File.WriteAllText(configFile, config);
            AppDomain domain = AppDomain.CreateDomain("torvora-" + Guid.NewGuid().ToString("N"), null,
                new AppDomainSetup { ApplicationBase = Bin, ConfigurationFile = configFile });
            try
            {
                TorvoraInDomain program = (TorvoraInDomain)domain.CreateInstanceAndUnwrap(typeof(TorvoraInDomain).Assembly.FullName, typeof(TorvoraInDomain).FullName);
                program.Run(Path.Combine(Bin, "torvora.exe"), new[] { aArgument });
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        /// <summary>The Base64 text of a document, as the İSG site serves and sends documents to sign.</summary>
        public static string B64(string aText)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(aText));
        }

        public void Dispose()
        {
            Medula.Dispose();
            Isg.Dispose();
            Recetem.Dispose();
            Tsa.Dispose();
            Updates.Dispose();
            Card.Dispose();
            Directory.Delete(Folder, true);
        }
    }
}
