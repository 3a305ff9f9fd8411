/*
 * Reads tag-length-value fields from a byte array, with the tag taken as a single byte. parseField
 * decodes the length in short form or long form and returns a TLVInfo positioned at the value. The
 * field-index overloads step over sibling fields through gotoNextField, which uses the data end of
 * each field as the next start. encode and copyData bounds-check a parsed field before copying out
 * the whole field or only its value.
 */
using System;

namespace tr.gov.galrebex.renvevik.esya.api.common.asn1
{
    public class TLVUtil
    {
        public static TLVInfo parseField(byte[] asn1Data, int startIndex)
        {
            int tag = asn1Data[startIndex++];

            int dataLen = 0;
            byte len = asn1Data[startIndex++];
            // A length byte below 128 is the length itself. Otherwise its low 7 bits count the
            // big-endian length bytes that follow, so 82 01 F4 gives 1*256+0xF4 = 500.
            if (len < 128)
            {
                dataLen = len;
            }
            else
            {
                int count = len & 127;
                for (int i = 0; i < count; i++)
                {
                    // The check runs before each shift so that multiplying by 256 and adding a
                    // byte cannot overflow int.
                    checkLengthPrefix(dataLen);
                    dataLen *= 256;
                    dataLen += asn1Data[startIndex++];
                }
            }
            return new TLVInfo(tag, startIndex, dataLen);
        }

        public static TLVInfo parseField(byte[] asn1Data, int startIndex, int fieldIndex)
        {
            int tag = asn1Data[startIndex++];

            int dataLen = 0;
            byte len = asn1Data[startIndex++];
            if (len < 128)
            {
                dataLen = len;
            }
            else
            {
                int count = len & 127;
                for (int i = 0; i < count; i++)
                {
                    checkLengthPrefix(dataLen);
                    dataLen *= 256;
                    dataLen += asn1Data[startIndex++];
                }
            }

            // This header's length is not applied. Children are skipped from the outer value
            // start. For 30 06 02 01 05 02 01 07 with fieldIndex 1, the outer header ends at 2,
            // the first child ends at 5, and the child at 5 yields data start 7 and length 1.
            for (int m = 0; m < fieldIndex; m++)
            {
                startIndex = gotoNextField(asn1Data, startIndex);
            }

            return parseField(asn1Data, startIndex);
        }



        public static TLVInfo parseFieldInsideTag(byte[] asn1Data, int startIndex, int fieldIndex)
        {
            // Unlike the overload above, no enclosing header is read, so startIndex must already
            // point at the first child's tag.
            int startIndex2 = startIndex;

            for (int m = 0; m < fieldIndex; m++)
            {
                startIndex2 = gotoNextField(asn1Data, startIndex2);
            }

            return parseField(asn1Data, startIndex2);
        }


        private static TLVInfo parseField(int tag, byte[] asn1Data, int startIndex)
        {
            int dataLen = 0;
            byte len = asn1Data[startIndex++];

            if (len < 128)
            {
                dataLen = len;
            }
            else
            {
                int count = len & 127;
                for (int i = 0; i < count; i++)
                {
                    checkLengthPrefix(dataLen);
                    dataLen *= 256;
                    dataLen += asn1Data[startIndex++];
                }
            }
            return new TLVInfo(tag, startIndex, dataLen);
        }

        public static byte[] encode(int tag, byte[] asn1Data, TLVInfo tlvInfo)
        {
            checkBounds(asn1Data, tlvInfo.getTagStartIndex(), tlvInfo.getDataEndIndex());
            byte[] data = new byte[tlvInfo.getDataEndIndex() - tlvInfo.getTagStartIndex()];
            Array.Copy(asn1Data, tlvInfo.getTagStartIndex(), data, 0, tlvInfo.getDataEndIndex() - tlvInfo.getTagStartIndex());

            // A tag of -1 keeps the original tag byte; any other value replaces the first byte.
            if (tag != -1)
                data[0] = (byte)tag;

            return data;
        }

        public static byte[] copyData(byte[] asn1Data, TLVInfo tlvInfo)
        {
            // The cast to long keeps start plus length from overflowing before the comparison.
            checkBounds(asn1Data, tlvInfo.getDataStartIndex(), (long)tlvInfo.getDataStartIndex() + tlvInfo.getDataLen());
            byte[] data = new byte[tlvInfo.getDataLen()];
            Array.Copy(asn1Data, tlvInfo.getDataStartIndex(), data, 0, data.Length);
            return data;
        }

        private static void checkLengthPrefix(int dataLen)
        {
            // The limit (MaxValue-255)/256 is 8388607, and 8388607*256+255 equals int.MaxValue
            // exactly.
            if (dataLen > (int.MaxValue - 255) / 256)
                throw new ArgumentException("Length field too large");
        }

        private static void checkBounds(byte[] asn1Data, long start, long end)
        {
            // The end index is exclusive and may equal the array length.
            if (start < 0 || end < start || end > asn1Data.Length)
                throw new ArgumentException("Field exceeds data bounds");
        }
        private static int gotoNextField(byte[] asn1Data, int startIndex)
        {
            // The tag byte is consumed here, and the value's end is the next sibling's start.
            return parseField((int)asn1Data[startIndex++], asn1Data, startIndex).getDataEndIndex();
        }
    }
}
