namespace tr.gov.galrebex.renvevik.esya.api.cmssignature.validation.report
{
    // Imported by 028; a namespace needs a type to exist.
    internal static class NamespacePlaceholder
    { }
}
