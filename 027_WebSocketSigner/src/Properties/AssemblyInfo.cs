using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: AssemblyTitle("WebSocketSigner")]
[assembly: AssemblyVersion("1.0.0.0")]
// The log configuration beside the program (log4net.xml).
[assembly: log4net.Config.XmlConfigurator(ConfigFile = "log4net.xml")]
[assembly: InternalsVisibleTo("Security.Tests")]
