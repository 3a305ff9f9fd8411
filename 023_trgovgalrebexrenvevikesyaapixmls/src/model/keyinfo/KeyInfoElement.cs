namespace tr.gov.galrebex.renvevik.esya.api.xmlsignature.model.keyinfo
{
    /// <summary>
    /// A child of ds:KeyInfo (X509Data, KeyValue, ...).
    /// </summary>
    public interface KeyInfoElement
    {
    }
}
