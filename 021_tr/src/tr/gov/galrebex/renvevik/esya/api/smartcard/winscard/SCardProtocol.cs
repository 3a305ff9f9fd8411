namespace tr.gov.galrebex.renvevik.esya.api.smartcard.winscard
{
    /// <summary>
    /// Transmission protocols (SCARD_PROTOCOL_*); Any is T0 (1) or T1 (2).
    /// </summary>
    public enum SCardProtocol
    {
        Any = 3
    }
}
