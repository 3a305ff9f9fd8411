using System.Text;

namespace tr.gov.galrebex.renvevik.esya.api.common.util
{
    public static class StringUtil
    {
        /// <summary>
        /// Upper-case hex of the bytes with no separators, for example 00 FF 1A gives "00FF1A".
        /// Card serials, ATRs and certificate serials are compared in this form.
        /// </summary>
        public static string ToString(byte[] aBytes)
        {
            return HexUtil.BinToHex(aBytes, 0, aBytes.Length);
        }
    }
}
