namespace tr.gov.galrebex.renvevik.esya.api.signature.certval
{
    // The repository only imports this namespace (CertValidationPolicies is in signature.config); a namespace needs a type to exist.
    internal static class NamespacePlaceholder
    {
    }
}
