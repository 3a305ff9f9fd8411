/*
 * Stands in for a card reader when only the ATR is needed, returning the bytes it was built with.
 */
using System;
using WelroRix;

namespace Security.Tests.WelroRix
{
    // Stand-in for a card reader: answers GetAttribute(SCARD_ATTR_ATR_STRING) with the ATR given
    // to it. The factory needs nothing else from the reader.
    class AtrTransmitter : ICommandTransmitter
    {
        readonly byte[] atr;
        public AtrTransmitter(byte[] atr) { this.atr = atr; }

        public byte[] GetAttribute(uint AttribId)
        {
            // Any other attribute raises DalraraException with code 0x0008, just as a reader
            // without that attribute would.
            if (AttribId != (uint)SCardCtrlCode.SCARD_ATTR_ATR_STRING)
                throw new DalraraException(0x0008);
            return atr;
        }

        /// <summary>
        /// The remaining members throw NotSupportedException, so any other use of the reader fails
        /// the test at once.
        /// </summary>
        public string[] ListReaders(bool tokenPresent) { throw new NotSupportedException(); }
        public void Connect(string Reader, SHARE ShareMode, PROTOCOL PreferredProtocols) { throw new NotSupportedException(); }
        public void Disconnect(DISCONNECT Disposition) { throw new NotSupportedException(); }
        public APDUResponse Transmit(APDUCommand ApduCmd) { throw new NotSupportedException(); }
        public void BeginTransaction() { throw new NotSupportedException(); }
        public void EndTransaction(DISCONNECT Disposition) { throw new NotSupportedException(); }
    }
}
