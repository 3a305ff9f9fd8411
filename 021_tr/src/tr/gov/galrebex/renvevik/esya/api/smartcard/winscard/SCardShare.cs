namespace tr.gov.galrebex.renvevik.esya.api.smartcard.winscard
{
    /// <summary>
    /// Sharing mode of a connection (SCARD_SHARE_*).
    /// </summary>
    public enum SCardShare
    {
        Shared = 2
    }
}
