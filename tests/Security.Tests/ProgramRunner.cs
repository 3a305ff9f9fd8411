/*
 * Helpers shared by the tests. They find a built program next to the test assembly, run it under
 * mono with a chosen working folder and environment variables, and return its standard output
 * followed by its standard error once it exits; the exit code is not looked at. They also pick a
 * loopback port and create a fresh folder under the temp path.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace Security.Tests
{
    /// <summary>Starts a built program of the solution under Mono, as a user would, and returns its output.</summary>
    public static class ProgramRunner
    {
        public static string PathOf(string exeName)
        {
            return Path.Combine(Path.GetDirectoryName(typeof(ProgramRunner).Assembly.Location), exeName);
        }

        public static string Run(string exeName, string workDir, IDictionary<string, string> env, params string[] args)
        {
            // Only the program path is quoted; the arguments are joined with spaces exactly as
            // given.
            var psi = new ProcessStartInfo("mono", "\"" + PathOf(exeName) + "\" " + string.Join(" ", args))
            {
                WorkingDirectory = workDir,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            // Each entry is added to the inherited environment, overriding any variable that
            // already has the same name.
            if (env != null)
                foreach (var kv in env) psi.EnvironmentVariables[kv.Key] = kv.Value;
            using (var p = Process.Start(psi))
            {
                string output = p.StandardOutput.ReadToEnd() + p.StandardError.ReadToEnd();
                p.WaitForExit();
                return output;
            }
        }

        /// <summary>A loopback port that is free now, for a stand-in or server that a test starts.</summary>
        public static int FreePort()
        {
            // Port 0 makes the system choose a free port; the listener is stopped at once, so the
            // port is only known to be free at that moment.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public static string NewTempDir()
        {
            // For example "sec-" followed by a random name such as "a1b2c3d4.e5f".
            string dir = Path.Combine(Path.GetTempPath(), "sec-" + Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            return dir;
        }
    }
}
