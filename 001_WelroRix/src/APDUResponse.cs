using System;

namespace WelroRix
{
    /// <summary>
    /// Response APDU returned by ICommandTransmitter.Transmit: the card's reply bytes, whose last
    /// two bytes are the status word SW1 SW2.
    /// </summary>
    public class APDUResponse
    {
        private byte[] mData;
        private byte mSW1, mSW2;

        public APDUResponse(byte[] response)
        {
            if (response.Length < 2)
                throw new DalraraException(0x11);
            mData = new byte[response.Length - 2];
            Array.Copy(response, 0, mData, 0, mData.Length);
            mSW1 = response[response.Length - 2];
            mSW2 = response[response.Length - 1];
        }

        public byte[] Data { get { return mData; } }
        public byte SW1 { get { return mSW1; } }
        public byte SW2 { get { return mSW2; } }
        /// <summary>
        /// SW1 SW2 as one number, e.g. 0x9000; CardErrorMessages gives its text.
        /// </summary>
        public int Status { get { return (mSW1 << 8) | mSW2; } }
    }
}
