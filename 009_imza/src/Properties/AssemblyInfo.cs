using System.Reflection;

// 026 (torvora) compares this file's product version with the one its update server offers.
[assembly: AssemblyTitle("imza")]
[assembly: AssemblyProduct("imza")]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
[assembly: AssemblyInformationalVersion("1.0.0.0")]
