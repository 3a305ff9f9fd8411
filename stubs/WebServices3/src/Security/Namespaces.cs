// Part of the stand-in for WSE 3.0 (Microsoft.Web.Services3.dll): 028_ZenlaNia imports these namespaces
// without using a type of them; a namespace needs a type to exist.
namespace Microsoft.Web.Services3.Security.X509
{
    internal static class NamespacePlaceholder
    { }
}

namespace Microsoft.Web.Services3.Policy
{
    internal static class NamespacePlaceholder
    { }
}
