using System.Reflection;
using System.Runtime.CompilerServices;

// Company, product and version name the user data folder (Application.LocalUserAppDataPath) that Constants fills.
[assembly: AssemblyTitle("ZenleNo")]
[assembly: AssemblyCompany("ZenleNo")]
[assembly: AssemblyProduct("ZenleNo")]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
[assembly: InternalsVisibleTo("Security.Tests")]
