using System;

namespace WelroRix
{
    /// <summary>
    /// Command set for Dalrara v1.4 cards.
    /// </summary>
    public class DalraraCommandsV14 : DalraraCommands
    {
        public DalraraCommandsV14(ICommandTransmitter cc, DalraraVersion version)
            : base(cc, version)
        {
        }
    }
}
