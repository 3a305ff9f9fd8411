namespace tr.gov.galrebex.renvevik.esya.api.smartcard.winscard
{
    /// <summary>
    /// Card state as SCardStatus reports it (a raw value; Windows and PC/SC-lite number it differently).
    /// </summary>
    public enum SCardReaderState
    {
    }
}
