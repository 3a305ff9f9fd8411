/*
 * Models a PIN object on the card and builds the byte strings that describe it: nested
 * tag-length-value blocks that start with BF 81 and the key ID. SDOUpdate writes the PIN's values.
 * CreateSDOHeaderList writes the header block (tag A0), either with its values or, when op is
 * false, as a list of tags and lengths inside a 4D wrapper. UpdatePin builds a new-PIN block for a
 * given PIN number, and CreateKeyFromSDO reads a block back. Each builder fills an oversized
 * buffer, patches the length bytes once the content is known, then trims the buffer.
 */
using System;
namespace WelroRix
{
    /// <summary>
    /// Akýllý Kart Ýçindeki PIN Nesnesi
    /// </summary>
    public class Pin
    {
        private SdoHeader mHeader;                          // SDO Genel Header icin
        private byte mMinPinLen;                            // Minimum Pin Uzunlugu
        private byte mMaxPinLen;                            // Maksimum Pin Uzunlugu
        private byte[] mPin;                                // Pin Degeri
        private byte[] mPen;                                // Pin Deneme

        public SdoHeader header
        {
            get { return mHeader; }
            set { mHeader = value; }
        }

        /// <summary>
        /// Defaults to a length range of 4 to 16 bytes with no PIN value set. CreateSDOHeaderList
        /// throws 0x2000 until a PIN is present.
        /// </summary>
        public Pin()
        {
            mHeader = new SdoHeader();
            mMinPinLen = 0x04;
            mMaxPinLen = 0x10;
            mPin = null;
            mPen = null;
        }

        /// <summary>
        /// A null PIN throws 0x2000, and a PIN over 16 bytes or a pen over 32 bytes throws 0x2001.
        /// The minimum and maximum lengths are stored as given and are not compared with the PIN.
        /// </summary>
        public Pin(SdoHeader header, byte minPinLen, byte maxPinLen, byte[] pin, byte[] pen)
        {
            mHeader = header;
            mMinPinLen = minPinLen;
            mMaxPinLen = maxPinLen;
            if (pin == null)
                throw new DalraraException(0x2000);
            if (pin.Length > 16 || pen != null && pen.Length > 32)
                throw new DalraraException(0x2001);
            mPin = pin;
            mPen = pen;
        }

        /// <summary>
        /// Lays out BF 81, keyID and a length byte, then 7F 41 and a length byte. Inside come tag
        /// 80 (maximum length), tag 81 (minimum length), tag 82 (the PIN) and, if set, tag C0 (the
        /// pen). Each length is a single byte.
        /// </summary>
        public byte[] SDOUpdate()
        {
            int i = 0;
            byte[] p = new byte[0x200];

            p[i++] = 0xBF;
            p[i++] = 0x81;
            p[i++] = header.keyID;
            p[i++] = 0x00;

            p[i++] = 0x7F;
            p[i++] = 0x41;
            p[i++] = 0x00;

            p[i++] = 0x80;
            p[i++] = 0x01;
            p[i++] = mMaxPinLen;

            p[i++] = 0x81;
            p[i++] = 0x01;
            p[i++] = mMinPinLen;

            p[i++] = 0x82;
            p[i++] = (byte)(mPin.Length);

            Array.Copy(mPin, 0, p, i, mPin.Length);
            i += mPin.Length;

            if (mPen != null)
            {
                p[i++] = 0xC0;
                p[i++] = (byte)mPen.Length;
                Array.Copy(mPen, 0, p, i, mPen.Length);
                i += mPen.Length;
            }
            // Both length bytes are placeholders filled here. The inner one counts everything
            // after index 6 and the outer one everything after index 3. For example, a 4-byte PIN
            // with no pen ends at i = 19, giving an inner length of 12 and an outer length of 15.
            p[6] = (byte)(i - 7);
            p[3] = (byte)(i - 4);
            Array.Resize(ref p, i);
            return p;
        }

        /// <summary>
        /// With op true, it writes the header with its values: BF 81, keyID and a length, then A0
        /// holding the name (84), maximum tries (9A), an optional usage count (9C), an optional
        /// length (80), the access rules (A1) and optional A5 and 85 data. With op false, the same
        /// tags get only their lengths, and the access rules get a fixed short form. A 7F 41 list
        /// of the PIN's tags then follows, and the whole result is wrapped in 4D and a length.
        /// </summary>
        public byte[] CreateSDOHeaderList(bool op)
        {
            int i = 0;
            int sdoLen;
            byte[] tmp = new byte[256];
            // Requires access rules and a PIN (otherwise 0x2000) and a set maximum try count,
            // where -1 means unset (otherwise 0x2001).
            if (header.access == null || mPin == null)
                throw new DalraraException(0x2000);
            if (header.maxTryCount == -1)
                throw new DalraraException(0x2001);

            // SDO header oluþturulurken;
            if (!op)
            {
                // In list mode the outer 4D tag shifts every later byte by two, so the positions
                // patched at the end differ between the two modes.
                tmp[i++] = 0x4D;
                tmp[i++] = 0x00;
            }
            tmp[i++] = 0xBF;
            tmp[i++] = 0x81;
            tmp[i++] = header.keyID;
            tmp[i++] = 0x00;

            tmp[i++] = 0xA0;
            // sdoLen records where the A0 length byte sits so it can be filled once the header's
            // content is known.
            sdoLen = i;
            tmp[i++] = 0x00;

            if (header.name != null)
            {
                tmp[i++] = 0x84;
                tmp[i++] = (byte)header.name.Length;
                if (op)
                {
                    Array.Copy(header.name, 0, tmp, i, header.name.Length);
                    i += header.name.Length;
                }
            }
            tmp[i++] = 0x9A;
            tmp[i++] = 0x01;
            // Tag 9A is written in both modes, but in list mode only its tag and length 01 appear.
            if (op) tmp[i++] = (byte)header.maxTryCount;

            // A value of -1 leaves out the usage count and the length. Each is written big-endian
            // in two bytes; for example, 300 gives 01 2C.
            if (header.maxUsageCount != -1)
            {
                tmp[i++] = 0x9C;
                tmp[i++] = 0x02;
                if (op)
                {
                    tmp[i++] = (byte)(header.maxUsageCount >> 8 & 0x00FF);
                    tmp[i++] = (byte)(header.maxUsageCount & 0x00FF);
                }
            }
            if (header.len != -1)
            {
                tmp[i++] = 0x80;
                tmp[i++] = 0x02;
                if (op)
                {
                    tmp[i++] = (byte)(header.len >> 8 & 0x00FF);
                    tmp[i++] = (byte)(header.len & 0x00FF);
                }
            }

            tmp[i++] = 0xA1;
            byte[] bData = header.access.ToByteArray();
            // In list mode the access data is replaced by a fixed pattern chosen by its encoded
            // size. A 5-byte encoding gives 02, its first byte, then 03; any other size gives 04
            // CB 03 CC 03.
            if (op)
            {
                tmp[i++] = (byte)(bData.Length);
                Array.Copy(bData, 0, tmp, i, bData.Length);
                i += bData.Length;
            }
            else
            {
                if (bData.Length == 5)
                {
                    tmp[i++] = 0x02;
                    tmp[i++] = bData[0];
                    tmp[i++] = 0x03;
                }
                else
                {
                    tmp[i++] = 0x04;
                    tmp[i++] = 0xCB;
                    tmp[i++] = 0x03;
                    tmp[i++] = 0xCC;
                    tmp[i++] = 0x03;
                }
            }
            if (header.berTLVInfo != null)
            {
                tmp[i++] = 0xA5;
                tmp[i++] = (byte)(header.berTLVInfo.Length);
                if (op)
                {
                    Array.Copy(header.berTLVInfo, 0, tmp, i, header.berTLVInfo.Length);
                    i += header.berTLVInfo.Length;
                }
            }
            if (header.info != null)
            {
                tmp[i++] = 0x85;
                tmp[i++] = (byte)(header.info.Length);
                if (op)
                {
                    Array.Copy(header.info, 0, tmp, i, header.info.Length);
                    i += header.info.Length;
                }
            }
            // The A0 length counts every byte after its own length byte.
            tmp[sdoLen] = (byte)(i - sdoLen - 1);

            if (!op)
            {
                tmp[i++] = 0x7f;
                tmp[i++] = 0x41;
                sdoLen = i;
                tmp[i++] = 0x00;

                tmp[i++] = 0x80;
                tmp[i++] = 0x01;
                tmp[i++] = 0x81;
                tmp[i++] = 0x01;
                tmp[i++] = 0x82;
                tmp[i++] = (byte)mPin.Length;

                if (mPen != null)
                {
                    tmp[i++] = 0xC0;
                    tmp[i++] = (byte)mPen.Length;
                }

                // tmp[1] is the 4D length, covering everything after the first two bytes. tmp[5],
                // the BF 81 length, is four less, covering everything after index 5.
                tmp[1] = (byte)(i - 2);
                tmp[5] = (byte)(tmp[1] - 4);

                tmp[sdoLen] = (byte)(i - sdoLen - 1);
            }
            else
            {
                // Without the 4D prefix, the BF 81 length byte sits at index 3.
                tmp[3] = (byte)(i - 4);
            }
            System.Array.Resize(ref tmp, i);
            return tmp;
        }

        /// <summary>
        /// Accepts only data that starts with BF 81. An A0 at index 4 marks a header block, which
        /// is passed whole to SdoHeader.CreateHeaderFromSDO. Otherwise, if index 5 holds 41, it
        /// skips the 7F 41 tag and length and reads the maximum and minimum lengths from tags 80
        /// and 81. The PIN value is not read back.
        /// </summary>
        public void CreateKeyFromSDO(byte[] sdo)
        {
            if (sdo[0] != 0xBF || sdo[1] != 0x81)
                throw new DalraraException(0x2001);

            int i = 4;
            // Header icin kabul var
            if (sdo[i] == 0xA0)
            {
                header.CreateHeaderFromSDO(sdo);
                return;
            }
            // PIN Nesne Guncellemede kabul var
            if (sdo[i + 1] == 0x41)
            {
                i += 3;
                if (sdo[i] == 0x80)
                {
                    mMaxPinLen = sdo[i + 2];
                    i += sdo[i + 1] + 2;
                }
                if (sdo[i] == 0x81)
                {
                    mMinPinLen = sdo[i + 2];
                    i += sdo[i + 1];
                }
            }
        }

        /// <summary>
        /// Builds a PIN-only update: BF 81, pinNo, length, 7F 41, length, 82, length, then the PIN,
        /// for PIN numbers 1 to 31 (others throw 0x2001).
        /// </summary>
        public static byte[] UpdatePin(byte pinNo, byte[] newPin)
        {
            int i = 0;
            byte[] p = new byte[100];
            if (pinNo < 1 || pinNo > 31)
                throw new DalraraException(0x2001);
            p[i++] = 0xBF;
            p[i++] = 0x81;
            p[i++] = pinNo;
            p[i++] = 0x00;

            p[i++] = 0x7F;
            p[i++] = 0x41;
            p[i++] = 0x00;

            p[i++] = 0x82;
            p[i++] = (byte)(newPin.Length);

            System.Array.Copy(newPin, 0, p, i, newPin.Length);
            i += newPin.Length;

            // Lengths are patched as in SDOUpdate. For example, a 6-byte PIN ends at i = 15,
            // giving an inner length of 8 and an outer length of 11.
            p[6] = (byte)(i - 7);
            p[3] = (byte)(i - 4);
            Array.Resize(ref p, i);
            return p;
        }
    }
}
