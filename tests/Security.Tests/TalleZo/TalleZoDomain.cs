using System;
using System.IO;
using Xunit.Sdk;

namespace Security.Tests.TalleZo
{
    /// <summary>
    /// Runs a test body in an AppDomain whose configuration file is 007's app.config (TalleZo.dll.config), as a
    /// host program would have it, with this test's working folder and stand-in addresses filled in. Bodies are
    /// static methods; their arguments travel through the domain's data ("args").
    /// </summary>
    internal sealed class TalleZoDomain : IDisposable
    {
        private readonly AppDomain mDomain;

        public string WorkingDirectory { get; }

        public TalleZoDomain(int aMobilePort = 8320, string aTimestampUrl = "http://127.0.0.1:8318/")
        {
            WorkingDirectory = Path.Combine(Path.GetTempPath(), "tallezo-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(WorkingDirectory);
            string baseDir = AppDomain.CurrentDomain.BaseDirectory;
            string config = File.ReadAllText(Path.Combine(baseDir, "TalleZo.dll.config"))
                .Replace("key=\"TalleZo.WorkingDirectory\" value=\"\"", "key=\"TalleZo.WorkingDirectory\" value=\"" + WorkingDirectory + "\"")
                .Replace("http://127.0.0.1:8318/", aTimestampUrl)
                .Replace("127.0.0.1:8320", "127.0.0.1:" + aMobilePort);
            string configFile = Path.Combine(WorkingDirectory, "host.config");
            File.WriteAllText(configFile, config);
            mDomain = AppDomain.CreateDomain("TalleZo-" + Guid.NewGuid().ToString("N"), null,
                new AppDomainSetup { ApplicationBase = baseDir, ConfigurationFile = configFile });
        }

        public static object[] Args => (object[])AppDomain.CurrentDomain.GetData("args");

        public void Run(CrossAppDomainDelegate aBody, params object[] aArgs)
        {
            mDomain.SetData("args", aArgs);
            mDomain.SetData("body", aBody);
            mDomain.SetData("error", null);
            mDomain.DoCallBack(Invoke);
            string error = (string)mDomain.GetData("error");
            if (error != null)
                throw new XunitException(error);
        }

        private static void Invoke()
        {
            try
            {
                ((CrossAppDomainDelegate)AppDomain.CurrentDomain.GetData("body"))();
            }
            catch (Exception e)
            {
                AppDomain.CurrentDomain.SetData("error", e.ToString());
            }
        }

        // The domain is not unloaded: under Mono, unloading a domain that has run WCF or HTTP client code can hang.
        public void Dispose()
        {
            Directory.Delete(WorkingDirectory, true);
        }
    }
}
