using System;
using System.Text;

namespace tr.gov.galrebex.renvevik.esya.api.common.util
{
    public static class HexUtil
    {
        private const string HEX_DIGITS = "0123456789ABCDEF";

        /// <summary>
        /// Upper-case hex of aLength bytes of aData starting at aOffset.
        /// </summary>
        public static string BinToHex(byte[] aData, int aOffset, int aLength)
        {
            StringBuilder sb = new StringBuilder(aLength * 2);
            for (int i = aOffset; i < aOffset + aLength; i++)
            {
                sb.Append(HEX_DIGITS[aData[i] >> 4]);
                sb.Append(HEX_DIGITS[aData[i] & 0x0F]);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Reads the hex text two digits at a time, each pair giving one character code
        /// (for example "4142" gives "AB").
        /// </summary>
        public static string HexToAscii(string aHex)
        {
            StringBuilder sb = new StringBuilder(aHex.Length / 2);
            for (int i = 0; i + 1 < aHex.Length; i += 2)
            {
                sb.Append((char)Convert.ToByte(aHex.Substring(i, 2), 16));
            }
            return sb.ToString();
        }
    }
}
