using System;

namespace WelroRix
{
    /// <summary>
    /// Command set of a Dalrara card. WelroRixFactory picks the subclass that matches the version
    /// read from the card's ATR; the card is reached through the transmitter the caller hands in.
    /// </summary>
    public abstract class DalraraCommands
    {
        protected ICommandTransmitter mTransmitter;
        protected DalraraVersion mVersion;

        protected DalraraCommands(ICommandTransmitter cc, DalraraVersion version)
        {
            mTransmitter = cc;
            mVersion = version;
        }
    }
}
