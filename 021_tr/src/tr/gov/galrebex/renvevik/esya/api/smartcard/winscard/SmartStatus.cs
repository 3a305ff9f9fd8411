namespace tr.gov.galrebex.renvevik.esya.api.smartcard.winscard
{
    /// <summary>
    /// What SCardStatus reports about a connected card.
    /// </summary>
    public class SmartStatus
    {
        public string ReaderName;
        public SCardReaderState ReaderState;
        public SCardProtocol ReaderProtocol;
        public byte[] ATR;
    }
}
