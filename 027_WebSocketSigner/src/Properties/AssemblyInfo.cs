using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: AssemblyTitle("WebSocketSigner")]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: InternalsVisibleTo("Security.Tests")]
