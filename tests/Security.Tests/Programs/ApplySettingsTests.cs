/*
 * Runs ApplySettings.exe twice under mono in a temp folder that holds drivers/etc/hosts, then
 * checks that the hosts line was added only once with the first line kept, and that the TLS 1.2
 * Server registry values were written.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using Xunit;

namespace Security.Tests.Programs
{
    public class ApplySettingsTests
    {
        const string TlsKey = @"SYSTEM\CurrentControlSet\Control\SecurityProviders\SCHANNEL\Protocols\TLS 1.2\Server";

        [Fact]
        public void AddsHostsLineOnceAndWritesTls12RegistryValues()
        {
            string dir = ProgramRunner.NewTempDir();
            string hosts = Path.Combine(dir, "drivers", "etc", "hosts");
            Directory.CreateDirectory(Path.GetDirectoryName(hosts));
            File.WriteAllText(hosts, "127.0.0.1 localhost");
            // The key is removed first, so the values read afterwards can only come from the
            // program.
            Registry.LocalMachine.DeleteSubKeyTree(TlsKey, false);
            // With MONO_IOMAP=all, Windows-style paths that the program uses are mapped onto this
            // folder's files.
            var env = new Dictionary<string, string> { { "MONO_IOMAP", "all" } };

            ProgramRunner.Run("ApplySettings.exe", dir, env);
            // The second run proves that the hosts line is not added again.
            ProgramRunner.Run("ApplySettings.exe", dir, env);

            var lines = File.ReadAllLines(hosts);
            Assert.Equal(1, lines.Count(l => l.Trim() == "127.0.0.1   signing.local-service.example"));
            Assert.Equal("127.0.0.1 localhost", lines[0]);
            using (var key = Registry.LocalMachine.OpenSubKey(TlsKey))
            {
                Assert.Equal(0, (int)key.GetValue("DisabledByDefault"));
                Assert.Equal(1, (int)key.GetValue("Enabled"));
            }
        }
    }
}
