namespace tr.gov.galrebex.renvevik.esya.api.signature
{
    /// <summary>
    /// Signature forms, from the plainest up. Names and order are those of 007's SignatureTypes,
    /// which converts through the number.
    /// </summary>
    public enum SignatureType
    {
        ES_BES,
        ES_EPES,
        ES_T,
        ES_C,
        ES_X_Type1,
        ES_X_Type2,
        ES_XL,
        ES_XL_Type1,
        ES_XL_Type2,
        ES_A
    }
}
