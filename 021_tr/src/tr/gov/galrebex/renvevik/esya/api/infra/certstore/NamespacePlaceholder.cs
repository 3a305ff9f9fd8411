namespace tr.gov.galrebex.renvevik.esya.api.infra.certstore
{
    // The repository only imports this namespace; a namespace needs a type to exist.
    internal static class NamespacePlaceholder
    {
    }
}
