/*
 * Holds a card file's descriptor: its type, a coding byte and, for record files, a record length
 * and a record count, where -1 marks an unused length or count. The three typed constructors
 * decide which fields each descriptor kind may carry, and they reject other combinations with code
 * 0x2001. The byte-array constructor reads a descriptor back, and ToByteArray writes one out,
 * sizing its buffer from which of length and count are positive.
 */
using System;
namespace WelroRix
{
    /// <summary>
    /// Akýllý Kart Ýçindeki Dosya Tanýmlayýcý Nesnesi
    /// </summary>
    public class FDB
    {
        public FileDescriptor type;             // FDB tipi
        public byte dataCodingByte;
        public int recordLength;
        public int recordNumber;

        /// <summary>
        /// Used for descriptors without records. FixedRecord and FixedCycRecord are refused, and
        /// length and count are set to -1, so ToByteArray writes only the type byte.
        /// </summary>
        public FDB(FileDescriptor fileDescriptor)
        {
            if (fileDescriptor == FileDescriptor.FixedRecord || fileDescriptor == FileDescriptor.FixedCycRecord)
                throw new DalraraException(0x2001);
            dataCodingByte = 0;
            recordLength = -1;
            recordNumber = -1;
            type = fileDescriptor;
        }

        /// <summary>
        /// Accepts only FixedRecord with a positive length. The count stays -1, so ToByteArray
        /// writes the type, coding byte and length but no count.
        /// </summary>
        public FDB(FileDescriptor fileDescriptor, int recLength)
        {
            if (fileDescriptor != FileDescriptor.FixedRecord)
                throw new DalraraException(0x2001);
            dataCodingByte = 0;
            recordNumber = -1;
            type = fileDescriptor;
            if (recLength > 0)
                recordLength = recLength;
            else
                throw new DalraraException(0x2001);
        }

        /// <summary>
        /// Accepts both fixed record kinds, each with a positive length and a positive count. Any
        /// other descriptor, or a zero or negative value, throws 0x2001.
        /// </summary>
        public FDB(FileDescriptor fileDescriptor, int recLength, int recNumber)
        {
            switch (fileDescriptor)
            {
                case FileDescriptor.FixedCycRecord:
                case FileDescriptor.FixedRecord:
                    dataCodingByte = 0;
                    type = fileDescriptor;
                    if (recLength > 0)
                        recordLength = recLength;
                    else
                        throw new DalraraException(0x2001);
                    if (recNumber > 0)
                        recordNumber = recNumber;
                    else
                        throw new DalraraException(0x2001);
                    break;
                default:
                    throw new DalraraException(0x2001);
            }
        }

        /// <summary>
        /// Parses as far as the data reaches: type, coding byte, then big-endian length and count,
        /// as ToByteArray writes them: a lone length byte in 3 bytes, a 2-byte length then a 1-byte
        /// count in 5. For example, bytes 00 10 give a length of 16. Fields past the end keep their
        /// default of 0.
        /// </summary>
        public FDB(byte[] data)
        {
            if (data == null)
                throw new DalraraException(0x2001);
            if (data.Length >= 1)
                type = (FileDescriptor)(data[0]);
            if (data.Length >= 2)
                dataCodingByte = data[1];
            if (data.Length == 3)
                recordLength = data[2];
            if (data.Length >= 4)
                recordLength = (int)data[2] * 256 + (int)data[3];
            if (data.Length == 5)
                recordNumber = data[4];
            if (data.Length >= 6)
                recordNumber = (int)data[4] * 256 + (int)data[5];
        }

        public byte[] ToByteArray()
        {
            // The buffer size depends on which fields are positive. The type alone takes 1 byte;
            // with a length it takes 2 plus the length's encoded bytes; with a count as well, 4
            // plus the count's encoded bytes, because the length then occupies indexes 2 and 3.
            int size = 1;
            if (recordLength > 0)
            {
                size = Conversions.IntToByteArray(recordLength).Length + 2;
                if (recordNumber > 0)
                {
                    size = Conversions.IntToByteArray(recordNumber).Length + 4;
                }
            }

            byte[] t = new byte[size];
            t[0] = (byte)type;
            if (recordLength > 0)
            {
                // The coding byte is written only when a length follows, so a type-only descriptor
                // is a single byte.
                t[1] = dataCodingByte;

                byte[] l = Conversions.IntToByteArray(recordLength);
                Array.Copy(l, 0, t, 2, l.Length);
                if (recordNumber > 0)
                {
                    byte[] n = Conversions.IntToByteArray(recordLength);
                    // A one-byte length is padded to two bytes with a zero high byte so the count
                    // lines up at index 4; for example, a length of 16 is written as 00 10.
                    if (n.Length == 1)
                    {
                        t[2] = 0x00;
                        t[3] = n[0];
                    }
                    else
                        Array.Copy(n, 0, t, 2, n.Length);
                    byte[] no = Conversions.IntToByteArray(recordNumber);
                    Array.Copy(no, 0, t, 4, no.Length);
                }
            }
            return t;
        }
    }
}
