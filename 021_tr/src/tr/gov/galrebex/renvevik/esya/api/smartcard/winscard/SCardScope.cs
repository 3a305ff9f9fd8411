namespace tr.gov.galrebex.renvevik.esya.api.smartcard.winscard
{
    /// <summary>
    /// Scope of a PC/SC context (SCARD_SCOPE_*).
    /// </summary>
    public enum SCardScope
    {
        System = 2
    }
}
