using System;

namespace WelroRix
{
    /// <summary>
    /// Byte-array helpers for the MAC and TLV code: big-endian numbers, BER lengths, XOR and the
    /// one-bit left shift used to derive CMAC subkeys.
    /// </summary>
    public class Conversions
    {
        /// <summary>
        /// Shifts the whole array left by one bit (big-endian); the top bit falls off. The caller
        /// adds the 0x87 reduction itself.
        /// </summary>
        public static byte[] MultiplyBy2(byte[] data)
        {
            byte[] result = new byte[data.Length];
            for (int i = 0; i < data.Length; i++)
            {
                int next = (i + 1 < data.Length) ? (data[i + 1] >> 7) : 0;
                result[i] = (byte)((data[i] << 1) | next);
            }
            return result;
        }

        /// <summary>
        /// Byte-wise XOR of two arrays of the same length.
        /// </summary>
        public static byte[] XOR(byte[] a, byte[] b)
        {
            byte[] result = new byte[a.Length];
            for (int i = 0; i < a.Length; i++)
                result[i] = (byte)(a[i] ^ b[i]);
            return result;
        }

        /// <summary>
        /// Big-endian bytes of a non-negative value with no leading zero bytes; at least one byte.
        /// For example, 0x20 gives {0x20} and 0x0100 gives {0x01, 0x00}.
        /// </summary>
        public static byte[] IntToByteArray(int value)
        {
            int len = 1;
            while (len < 4 && (value >> (8 * len)) != 0)
                len++;
            byte[] result = new byte[len];
            for (int i = 0; i < len; i++)
                result[i] = (byte)(value >> (8 * (len - 1 - i)));
            return result;
        }

        /// <summary>
        /// BER-TLV length field: one byte below 0x80, else 0x80 plus the count of the big-endian
        /// bytes that follow. For example, 0x100 gives {0x82, 0x01, 0x00}.
        /// </summary>
        public static byte[] GetBerLen(int len)
        {
            if (len < 0x80)
                return new byte[] { (byte)len };
            byte[] value = IntToByteArray(len);
            byte[] result = new byte[value.Length + 1];
            result[0] = (byte)(0x80 | value.Length);
            Array.Copy(value, 0, result, 1, value.Length);
            return result;
        }
    }
}
