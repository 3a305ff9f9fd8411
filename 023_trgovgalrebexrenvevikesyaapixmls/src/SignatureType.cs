namespace tr.gov.galrebex.renvevik.esya.api.xmlsignature
{
    /// <summary>
    /// Forms of an XML signature, ordered from the plainest up (callers compare with &lt;).
    /// </summary>
    public enum SignatureType
    {
        XMLDSig,
        XAdES_BES,
        XAdES_EPES,
        XadES_T
    }
}
