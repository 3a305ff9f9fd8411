using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

// The VB project's assembly settings for COM (the Imza class sets its own visibility and GUIDs).
[assembly: ComVisible(false)]
[assembly: Guid("b6a3f0d2-5e1c-4c7a-9a35-0f5d2e8c4b71")]
[assembly: InternalsVisibleTo("Security.Tests")]
