using System;

namespace WelroRix
{
    /// <summary>
    /// Command set for Dalrara v2.0 and above cards.
    /// </summary>
    public class DalraraCommandsV20 : DalraraCommands
    {
        public DalraraCommandsV20(ICommandTransmitter cc, DalraraVersion version)
            : base(cc, version)
        {
        }
    }
}
