/*
 * Runs MacCfgUpd.exe against a private copy of Mono's configuration, chosen through MONO_CFG_DIR,
 * and reads the copy's machine.config back to find codeBase entries for the elvoTrawsSms assembly.
 * The tests cover installing twice, which must leave a single entry and report "already
 * installed"; uninstalling, which must leave none; naming the assembly relative to the working
 * folder; and refusing /i together with /u. Each test builds its own folder, so no entry carries
 * over between tests.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Xunit;

namespace Security.Tests.Programs
{
    public class MacCfgUpdTests
    {
        // A copy of Mono's machine.config given the <runtime> element that Mono's own lacks;
        // MONO_CFG_DIR points the program at it.
        static string MakeConfigDir()
        {
            string dir = ProgramRunner.NewTempDir();
            Directory.CreateDirectory(Path.Combine(dir, "mono", "4.5"));
            // The copy mirrors the system layout: mono/config next to mono/4.5/machine.config.
            File.Copy("/etc/mono/config", Path.Combine(dir, "mono", "config"));
            // Adds an empty runtime element just before the closing configuration tag.
            string text = File.ReadAllText("/etc/mono/4.5/machine.config").Replace("</configuration>", "<runtime/></configuration>");
            File.WriteAllText(Path.Combine(dir, "mono", "4.5", "machine.config"), text);
            return dir;
        }

        static XmlNodeList CodeBases(string cfgDir)
        {
            var doc = new XmlDocument();
            doc.Load(Path.Combine(cfgDir, "mono", "4.5", "machine.config"));
            var ns = new XmlNamespaceManager(doc.NameTable);
            ns.AddNamespace("a", "urn:schemas-microsoft-com:asm.v1");
            // assemblyBinding and the elements below it are in the asm.v1 namespace, hence the "a"
            // prefix, while runtime has none. The query selects the codeBase elements of the
            // dependentAssembly whose assemblyIdentity name is elvoTrawsSms.
            return doc.SelectNodes("//runtime/a:assemblyBinding/a:dependentAssembly[a:assemblyIdentity/@name='elvoTrawsSms']/a:codeBase", ns);
        }

        [Fact]
        public void InstallAddsCodeBaseOnceAndUninstallRemovesIt()
        {
            string cfgDir = MakeConfigDir();
            string dll = ProgramRunner.PathOf("elvoTrawsSms.dll");
            var env = new Dictionary<string, string> { { "MONO_CFG_DIR", cfgDir } };

            ProgramRunner.Run("MacCfgUpd.exe", cfgDir, env, dll, "/i");
            // The second install's output is kept to check its message.
            string again = ProgramRunner.Run("MacCfgUpd.exe", cfgDir, env, dll, "/i");

            var entries = CodeBases(cfgDir);
            Assert.Equal(1, entries.Count);
            Assert.Equal(new System.Uri(dll).AbsoluteUri, entries[0].Attributes["href"].Value);
            Assert.Contains("already installed", again);

            ProgramRunner.Run("MacCfgUpd.exe", cfgDir, env, dll, "/u");
            Assert.Equal(0, CodeBases(cfgDir).Count);
        }

        [Fact]
        public void InstallTakesAnAssemblyNamedFromTheWorkingFolder()
        {
            string cfgDir = MakeConfigDir();
            string dll = ProgramRunner.PathOf("elvoTrawsSms.dll");
            // Only the file name is passed, with the working folder set to the assembly's folder,
            // yet the entry must still hold the absolute URI.
            ProgramRunner.Run("MacCfgUpd.exe", Path.GetDirectoryName(dll), new Dictionary<string, string> { { "MONO_CFG_DIR", cfgDir } }, "elvoTrawsSms.dll", "/i");
            Assert.Equal(new System.Uri(dll).AbsoluteUri, CodeBases(cfgDir)[0].Attributes["href"].Value);
        }

        [Fact]
        public void InstallAndUninstallTogetherAreRefused()
        {
            string cfgDir = MakeConfigDir();
            // Both switches are given at once; only the program's message is checked.
            string output = ProgramRunner.Run("MacCfgUpd.exe", cfgDir, new Dictionary<string, string> { { "MONO_CFG_DIR", cfgDir } },
                ProgramRunner.PathOf("elvoTrawsSms.dll"), "/i", "/u");
            Assert.Contains("Install and uninstall can not use same time.", output);
        }
    }
}
