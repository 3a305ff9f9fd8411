namespace tr.gov.galrebex.renvevik.esya.api.signature
{
    /// <summary>
    /// The names are those of 007's SignatureFormats, which is converted to this enum by name.
    /// </summary>
    public enum SignatureFormat
    {
        CAdES,
        XAdES,
        PAdES
    }
}
