namespace tr.gov.galrebex.renvevik.esya.api.xmlsignature.validation
{
    // The repository only imports this namespace; a namespace needs a type to exist.
    internal static class NamespacePlaceholder
    {
    }
}
