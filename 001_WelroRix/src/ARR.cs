using System;

namespace WelroRix
{
    /// <summary>
    /// Access rule of a file or SDO: the contents of its A1 template, kept as the card gives them
    /// and written back unchanged.
    /// </summary>
    public class ARR
    {
        private byte[] mRule;

        public ARR(byte[] rule)
        {
            mRule = (byte[])rule.Clone();
        }

        public byte[] ToByteArray()
        {
            return (byte[])mRule.Clone();
        }
    }
}
