namespace tr.gov.galrebex.renvevik.esya.api.common.schema1_2
{
    // The repository only imports this namespace; a namespace needs a type to exist.
    internal static class NamespacePlaceholder
    {
    }
}
