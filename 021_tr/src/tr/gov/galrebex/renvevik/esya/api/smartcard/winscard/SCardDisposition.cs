namespace tr.gov.galrebex.renvevik.esya.api.smartcard.winscard
{
    /// <summary>
    /// What to do with the card on disconnect (SCARD_*_CARD).
    /// </summary>
    public enum SCardDisposition
    {
        Leave = 0
    }
}
