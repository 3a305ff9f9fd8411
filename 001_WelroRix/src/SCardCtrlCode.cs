using System;

namespace WelroRix
{
    /// <summary>
    /// PC/SC attribute identifiers passed to ICommandTransmitter.GetAttribute
    /// (SCARD_ATTR_VALUE(class, tag) = class &lt;&lt; 16 | tag).
    /// </summary>
    public enum SCardCtrlCode
    {
        /// <summary>
        /// Answer to reset of the card in the reader (SCARD_CLASS_ICC_STATE 9, tag 0x0303).
        /// </summary>
        SCARD_ATTR_ATR_STRING = 0x00090303
    }
}
