using System;

namespace WelroRix
{
    /// <summary>
    /// Command set for Dalrara v1.1 to v1.3 cards.
    /// </summary>
    public class DalraraCommandsV12 : DalraraCommands
    {
        public DalraraCommandsV12(ICommandTransmitter cc, DalraraVersion version)
            : base(cc, version)
        {
        }
    }
}
