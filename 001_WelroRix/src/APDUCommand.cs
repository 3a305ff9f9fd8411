using System;

namespace WelroRix
{
    /// <summary>
    /// Command APDU handed to ICommandTransmitter.Transmit: header CLA INS P1 P2, optional data
    /// (Lc is its length) and the expected response length Le.
    /// </summary>
    public class APDUCommand
    {
        private byte mClass, mIns, mP1, mP2;
        private byte[] mData;
        private int mLe;

        public APDUCommand(byte cla, byte ins, byte p1, byte p2, byte[] data, int le)
        {
            mClass = cla;
            mIns = ins;
            mP1 = p1;
            mP2 = p2;
            mData = data;
            mLe = le;
        }

        public byte Class { get { return mClass; } }
        public byte Ins { get { return mIns; } }
        public byte P1 { get { return mP1; } }
        public byte P2 { get { return mP2; } }
        public byte[] Data { get { return mData; } }
        public int Le { get { return mLe; } }
    }
}
