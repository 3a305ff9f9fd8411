/*
 * Holds an RSA key either as public parts (modulus n, exponent e, optional CHR and CHA) or as
 * private CRT parts (p, q, dP, dQ, Qinv and n), and converts it to and from the card's
 * tag-length-value blocks. Both value constructors left-pad any odd-length component with a zero
 * byte, so each component they store has an even length. CreateSDOHeaderList builds the header
 * block, either with values or as a tag-and-length list. SDOUpdate builds a block carrying one
 * component, and CreateKeyFromSDO parses such a block back. Private blocks start with BF 90 and
 * public ones with BF A0, followed by the key ID.
 */
using System;
namespace WelroRix
{
    /// <summary>
    /// Akýllý Kart Ýçindeki RSA Nesnesi
    /// </summary>
    public class RSAKey
    {
        private SdoHeader mHeader;              // SDO Genel Header icin
        // Parcali Bir Anahtar
        private byte[] p;                       //	P	- PRIME 1
        private byte[] q;                       //	Q	- PRIME 2
        private byte[] dP;                      //	DP	- OSSL PRIV EX PARAM EXPONENT 1
        private byte[] dQ;                      //	DQ	- OSSL PRIV EX PARAM EXPONENT 2
        private byte[] Qinv;                    //	QINV - OSSL PRIV EX PARAM COEFFICIENT
        // Parcali veya Tam Anahtardaki Ortaklasa Bir Deger
        private byte[] n;                       //	N	- MODULUS
        // Parcasiz veya Tam Anahtardaki Ortaklasa Bir Deger
        private byte[] e;                       //	E	- EXPONENT
        // Ortak Opsiyonel Degerler
        private byte[] CHR;                     //	CHRALANI
        /// <summary>
        /// Zero means CHA is unset: CreateSDOHeaderList lists the 5F 4C entry only when CHA is
        /// non-zero.
        /// </summary>
        private byte CHA;                       //	CHA ALANI

        /// <summary>
        /// Leaves every component null. The key can be filled by CreateKeyFromSDO or used to write
        /// a header with values; list mode checks for the components it needs and throws 0x2001
        /// without them.
        /// </summary>
        public RSAKey()
        {
            mHeader = new SdoHeader();
            p = null;
            q = null;
            dP = null;
            dQ = null;
            Qinv = null;
            n = null;
            e = null;
            CHR = null;
            CHA = 0x00;
        }
        public byte[] chr
        {
            get { return CHR; }
            set { CHR = value; }
        }
        public byte cha
        {
            get { return CHA; }
            set { CHA = value; }
        }
        /// <summary>
        /// Builds the public-key form. An odd-length modulus or exponent is copied into a buffer
        /// one byte longer with a leading zero; for example, the 3-byte exponent 01 00 01 becomes
        /// 00 01 00 01. Even-length arrays are stored as the same reference. A CHR must be null or
        /// exactly 12 bytes, otherwise 0x2001 is thrown.
        /// </summary>
        public RSAKey(SdoHeader mHdr, byte[] mN, byte[] mE, byte[] mCHR, byte mCHA)
        {

            mHeader = mHdr;
            if (mN.Length % 2 != 0)
            {
                n = new byte[mN.Length + 1];
                n[0] = 0;
                Array.Copy(mN, 0, n, 1, mN.Length);
            }
            else
                n = mN;

            if (mE.Length % 2 != 0)
            {
                e = new byte[mE.Length + 1];
                e[0] = 0;
                Array.Copy(mE, 0, e, 1, mE.Length);
            }
            else
                e = mE;

            if (mCHR != null && mCHR.Length != 12)
                throw new DalraraException(0x2001);
            CHR = mCHR;
            CHA = mCHA;
        }

        /// <summary>
        /// Builds the private CRT form. Each of the six components gets the same zero-padding to an
        /// even length. The exponent stays null, so this object throws 0x2001 if asked for a public
        /// list.
        /// </summary>
        public RSAKey(SdoHeader mHdr, byte[] mP, byte[] mQ, byte[] mDP, byte[] mDQ, byte[] mQinv, byte[] mN)
        {
            mHeader = mHdr;
            if (mP.Length % 2 != 0)
            {
                p = new byte[mP.Length + 1];
                p[0] = 0;
                Array.Copy(mP, 0, p, 1, mP.Length);
            }
            else
                p = mP;

            if (mQ.Length % 2 != 0)
            {
                q = new byte[mQ.Length + 1];
                q[0] = 0;
                Array.Copy(mQ, 0, q, 1, mQ.Length);
            }
            else
                q = mQ;

            if (mDP.Length % 2 != 0)
            {
                dP = new byte[mDP.Length + 1];
                dP[0] = 0;
                Array.Copy(mDP, 0, dP, 1, mDP.Length);
            }
            else
                dP = mDP;

            if (mDQ.Length % 2 != 0)
            {
                dQ = new byte[mDQ.Length + 1];
                dQ[0] = 0;
                Array.Copy(mDQ, 0, dQ, 1, mDQ.Length);
            }
            else
                dQ = mDQ;

            if (mQinv.Length % 2 != 0)
            {
                Qinv = new byte[mQinv.Length + 1];
                Qinv[0] = 0;
                Array.Copy(mQinv, 0, Qinv, 1, mQinv.Length);
            }
            else
                Qinv = mQinv;

            if (mN.Length % 2 != 0)
            {
                n = new byte[mN.Length + 1];
                n[0] = 0;
                Array.Copy(mN, 0, n, 1, mN.Length);
            }
            else
                n = mN;
        }

        public SdoHeader header
        {
            get { return mHeader; }
            set { mHeader = value; }
        }

        /// <summary>
        /// Uses the same layout as the PIN header, with a key-type prefix: BF 90 for RSAPrivate and
        /// BF A0 for RSAPublic, while any other keyType throws 0x2001. There is no 9A try count,
        /// and only private keys carry the 9E flag. In list mode (op false), a component list
        /// follows under 7F 48 for private keys or 7F 49 for public keys, giving each component's
        /// tag and BER length but not its value.
        /// </summary>
        public byte[] CreateSDOHeaderList(int keyType, bool op)
        {
            int i = 0;
            int sdoLen;
            byte[] tmp = new byte[256];
            // Only the access rules are required here; the components are checked later, and only
            // in list mode.
            if (header.access == null)
                throw new DalraraException(0x2000);
            // SDO header oluþturulurken;
            if (!op)
            {
                tmp[i++] = 0x4D;
                tmp[i++] = 0x00;
            }
            if (keyType == SdoHeader.RSAPrivate)
            {
                tmp[i++] = 0xBF;
                tmp[i++] = 0x90;
            }
            else if (keyType == SdoHeader.RSAPublic)
            {
                tmp[i++] = 0xBF;
                tmp[i++] = 0xA0;
            }
            else
                throw new DalraraException(0x2001);

            tmp[i++] = header.keyID;
            tmp[i++] = 0x00;

            tmp[i++] = 0xA0;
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
            // A value of -1 leaves out the usage count, as it does the length below; a set value
            // is written big-endian in two bytes.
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
            if (keyType == SdoHeader.RSAPrivate)
            {
                tmp[i++] = 0x9E;
                tmp[i++] = 0x01;
                // nonRepFlag is cast to a single value byte.
                if (op) tmp[i++] = (byte)header.nonRepFlag;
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
            if (op)
            {
                tmp[i++] = (byte)(bData.Length);
                Array.Copy(bData, 0, tmp, i, bData.Length);
                i += bData.Length;
            }
            else
            {
                // The same fixed pattern as the PIN header stands in for the access data in list
                // mode, chosen by whether its encoding is 5 bytes long.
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
            // The A0 length counts every header byte after its own length byte.
            tmp[sdoLen] = (byte)(i - sdoLen - 1);

            // SDO header SecretKey icin uretilirken;
            if (keyType == SdoHeader.RSAPrivate && !op)
            {
                // List mode for a private key needs all six private components, otherwise 0x2001
                // is thrown.
                if (p == null || q == null || dP == null || dQ == null || Qinv == null || n == null)
                    throw new DalraraException(0x2001);

                tmp[i++] = 0x7f;
                tmp[i++] = 0x48;
                sdoLen = i;
                tmp[i++] = 0x00;

                tmp[i++] = 0x92;
                // Each entry is the tag followed by GetBerLen of the component's length. The value
                // bytes are left out, so the list gives only each component's size.
                bData = Conversions.GetBerLen(p.Length);
                Array.Copy(bData, 0, tmp, i, bData.Length);
                i += bData.Length;

                tmp[i++] = 0x93;
                bData = Conversions.GetBerLen(q.Length);
                Array.Copy(bData, 0, tmp, i, bData.Length);
                i += bData.Length;

                tmp[i++] = 0x95;
                bData = Conversions.GetBerLen(dP.Length);
                Array.Copy(bData, 0, tmp, i, bData.Length);
                i += bData.Length;

                tmp[i++] = 0x96;
                bData = Conversions.GetBerLen(dQ.Length);
                Array.Copy(bData, 0, tmp, i, bData.Length);
                i += bData.Length;

                tmp[i++] = 0x94;
                bData = Conversions.GetBerLen(Qinv.Length);
                Array.Copy(bData, 0, tmp, i, bData.Length);
                i += bData.Length;

                tmp[i++] = 0x81;
                bData = Conversions.GetBerLen(n.Length);
                Array.Copy(bData, 0, tmp, i, bData.Length);
                i += bData.Length;

                tmp[sdoLen] = (byte)(i - sdoLen - 1);
            }
            // SDO Header public key icin uretilirken;
            else if (keyType == SdoHeader.RSAPublic && !op)
            {
                // A public list needs both the modulus and the exponent, otherwise 0x2001 is
                // thrown.
                if (n == null || e == null)
                    throw new DalraraException(0x2001);

                tmp[i++] = 0x7f;
                tmp[i++] = 0x49;
                sdoLen = i;
                tmp[i++] = 0x00;

                tmp[i++] = 0x81;
                bData = Conversions.GetBerLen(n.Length);
                Array.Copy(bData, 0, tmp, i, bData.Length);
                i += bData.Length;

                tmp[i++] = 0x82;
                bData = Conversions.GetBerLen(e.Length);
                Array.Copy(bData, 0, tmp, i, bData.Length);
                i += bData.Length;

                // CHA is listed by tag and length 01 only when it is non-zero, and CHR only when
                // it is not null.
                if (CHA != 0x00)
                {
                    tmp[i++] = 0x5F;
                    tmp[i++] = 0x4C;
                    tmp[i++] = 0x01;
                }

                if (CHR != null)
                {
                    tmp[i++] = 0x5F;
                    tmp[i++] = 0x20;
                    bData = Conversions.GetBerLen(CHR.Length);
                    Array.Copy(bData, 0, tmp, i, bData.Length);
                    i += bData.Length;
                }
                tmp[sdoLen] = (byte)(i - sdoLen - 1);
            }

            // Every patched length is a single byte, and the buffer holds 256 bytes, so the whole
            // list has to fit within that.
            if (!op)
            {
                // SDO header oluþturulurken;
                tmp[1] = (byte)(i - 2);
                // tmp[1] counts everything after the 4D tag and its length byte. tmp[5], the BF 90
                // or BF A0 length, is four less because it excludes the prefix, key ID and its own
                // byte.
                tmp[5] = (byte)(tmp[1] - 4);
            }
            else
            {
                // With values, there is no 4D wrapper, and the outer length sits at index 3.
                tmp[3] = (byte)(i - 4);
            }
            System.Array.Resize(ref tmp, i);
            return tmp;
        }

        /// <summary>
        /// Accepts blocks that start with BF 90 or BF A0, otherwise 0x2001 is thrown. The length
        /// byte at index 3 decides where the content starts: a byte above 80 gives one plus its low
        /// bits as the size of the length field, and any other byte is the length itself.
        /// </summary>
        public void CreateKeyFromSDO(byte[] sdo)
        {
            if (sdo[0] != 0xBF || sdo[1] != 0x90 && sdo[1] != 0xA0)
                throw new DalraraException(0x2001);

            // For example, 82 at index 3 gives k = 3, so the content starts at index 6. Any byte
            // up to 80 gives k = 1 and a start at index 4.
            int k = ((sdo[3] > 0x80) ? ((sdo[3] & 0x7F) + 1) : 1);
            int i = 3 + k;
            // Header icin kabul var
            if (sdo[i] == 0xA0)
                header.CreateHeaderFromSDO(sdo);
            // PubK icin kabul var
            if (sdo[i + 1] == 0x49)
            {
                // Inside 7F 49, this skips the template's own length field to reach the single
                // component the block carries, as SDOUpdate writes it.
                k = ((sdo[i + 2] > 0x80) ? ((sdo[i + 2] & 0x7F) + 1) : 1);
                i += k + 2;

                if (sdo[i] == 0x81)
                {
                    k = ((sdo[i + 1] > 0x80) ? ((sdo[i + 1] & 0x7F) + 1) : 1);
                    i += k + 1;
                    // For tags 81 and 82, the value is taken as every byte from here to the end of
                    // the input, not as the number given by the encoded length.
                    n = new byte[sdo.Length - i];
                    Array.Copy(sdo, i, n, 0, n.Length);
                }
                else if (sdo[i] == 0x82)
                {
                    k = ((sdo[i + 1] > 0x80) ? ((sdo[i + 1] & 0x7F) + 1) : 1);
                    i += k + 1;
                    e = new byte[sdo.Length - i];
                    Array.Copy(sdo, i, e, 0, e.Length);
                }
                else if (sdo[i] == 0x5F && sdo[i + 1] == 0x20)
                {
                    // CHR takes its size from the single length byte at i + 2. CHA is read from i
                    // + 3, after 5F 4C and its length byte.
                    CHR = new byte[sdo[i + 2]];
                    Array.Copy(sdo, i + 3, CHR, 0, CHR.Length);
                }
                else if (sdo[i] == 0x5F && sdo[i + 1] == 0x4C)
                {
                    CHA = sdo[i + 3];
                }
            }
        }

        /// <summary>
        /// Builds a block carrying one component selected by tag. For RSAPrivate the tag is 92, 93,
        /// 95, 96, 94 or 81 inside 7F 48; for RSAPublic it is 81, 82, 20 (CHR under 5F 20) or 4C
        /// (CHA under 5F 4C) inside 7F 49. Any other keyType throws 0x2001. The inner template is
        /// built in the local buffer p, then copied after the prefix, key ID and BER length of its
        /// size.
        /// </summary>
        public byte[] SDOUpdate(int keyType, int tag)
        {
            int i = 0;
            // This local p hides the prime field, which is therefore reached as this.p. The other
            // components have no such clash.
            byte[] p = new byte[512];

            // SDO Instance
            byte[] sdo = new byte[512];
            // Both key types share the first byte; the second byte, 90 or A0, is set inside the
            // branches below.
            if (keyType == SdoHeader.RSAPrivate)
                sdo[0] = 0xBF;
            else if (keyType == SdoHeader.RSAPublic)
                sdo[0] = 0xBF;
            else
                throw new DalraraException(0x2001);
            sdo[2] = header.keyID;

            byte[] tmp;
            if (keyType == SdoHeader.RSAPrivate)
            {
                sdo[1] = 0x90;
                p[i++] = 0x7F;
                p[i++] = 0x48;
                // Each component is written as template length, tag, BER length, then value. When
                // a component's length encodes in a single byte, ComponentLen adds 2; for example,
                // 64 becomes 66.
                if (tag == 0x92)
                {
                    // The template length covers the component's own tag, BER length and value.
                    tmp = Conversions.GetBerLen(ComponentLen(this.p));
                    Array.Copy(tmp, 0, p, i, tmp.Length);
                    i += tmp.Length;
                    p[i++] = 0x92;
                    tmp = Conversions.GetBerLen(this.p.Length);
                    Array.Copy(tmp, 0, p, i, tmp.Length);
                    i += tmp.Length;
                    Array.Copy(this.p, 0, p, i, this.p.Length);
                    i += this.p.Length;
                }
                else if (tag == 0x93)
                {
                    tmp = Conversions.GetBerLen(ComponentLen(this.q));
                    Array.Copy(tmp, 0, p, i, tmp.Length);
                    i += tmp.Length;
                    p[i++] = 0x93;
                    tmp = Conversions.GetBerLen(this.q.Length);
                    Array.Copy(tmp, 0, p, i, tmp.Length);
                    i += tmp.Length;
                    Array.Copy(q, 0, p, i, this.q.Length);
                    i += q.Length;
                }
                else if (tag == 0x95)
                {
                    tmp = Conversions.GetBerLen(ComponentLen(this.dP));
                    Array.Copy(tmp, 0, p, i, tmp.Length);
                    i += tmp.Length;
                    p[i++] = 0x95;
                    tmp = Conversions.GetBerLen(this.dP.Length);
                    Array.Copy(tmp, 0, p, i, tmp.Length);
                    i += tmp.Length;
                    Array.Copy(dP, 0, p, i, dP.Length);
                    i += dP.Length;
                }
                else if (tag == 0x96)
                {
                    tmp = Conversions.GetBerLen(ComponentLen(this.dQ));
                    Array.Copy(tmp, 0, p, i, tmp.Length);
                    i += tmp.Length;
                    p[i++] = 0x96;
                    tmp = Conversions.GetBerLen(dQ.Length);
                    Array.Copy(tmp, 0, p, i, tmp.Length);
                    i += tmp.Length;
                    Array.Copy(dQ, 0, p, i, dQ.Length);
                    i += this.dQ.Length;
                }
                else if (tag == 0x94)
                {
                    tmp = Conversions.GetBerLen(ComponentLen(this.Qinv));
                    Array.Copy(tmp, 0, p, i, tmp.Length);
                    i += tmp.Length;
                    p[i++] = 0x94;
                    tmp = Conversions.GetBerLen(this.Qinv.Length);
                    Array.Copy(tmp, 0, p, i, tmp.Length);
                    i += tmp.Length;
                    Array.Copy(this.Qinv, 0, p, i, this.Qinv.Length);
                    i += this.Qinv.Length;
                }
                else if (tag == 0x81)
                {
                    // Modulus
                    tmp = Conversions.GetBerLen(ComponentLen(this.n));
                    Array.Copy(tmp, 0, p, i, tmp.Length);
                    i += tmp.Length;

                    p[i++] = 0x81;
                    tmp = Conversions.GetBerLen(n.Length);
                    Array.Copy(tmp, 0, p, i, tmp.Length);
                    i += tmp.Length;
                    Array.Copy(n, 0, p, i, n.Length);
                    i += n.Length;
                }
            }
            else if (keyType == SdoHeader.RSAPublic)
            {
                sdo[1] = 0xA0;
                p[i++] = 0x7F;
                p[i++] = 0x49;
                if (tag == 0x81)
                {
                    tmp = Conversions.GetBerLen(ComponentLen(this.n));
                    Array.Copy(tmp, 0, p, i, tmp.Length);
                    i += tmp.Length;

                    p[i++] = 0x81;

                    tmp = Conversions.GetBerLen(this.n.Length);
                    Array.Copy(tmp, 0, p, i, tmp.Length);
                    i += tmp.Length;
                    Array.Copy(this.n, 0, p, i, this.n.Length);
                    i += this.n.Length;
                }
                else if (tag == 0x82)
                {
                    // This template length is the exponent's length plus 2, one tag byte and one
                    // length byte; for example, a 4-byte exponent gives 6.
                    tmp = Conversions.GetBerLen(this.e.Length + 2);
                    Array.Copy(tmp, 0, p, i, tmp.Length);
                    i += tmp.Length;

                    p[i++] = 0x82;

                    tmp = Conversions.GetBerLen(this.e.Length);
                    Array.Copy(tmp, 0, p, i, tmp.Length);
                    i += tmp.Length;

                    Array.Copy(this.e, 0, p, i, this.e.Length);
                    i += this.e.Length;
                }
                else if (tag == 0x20)
                {
                    // This template length is CHR's length plus 3 (5F, 20 and the length byte),
                    // written as one raw byte; for example, 12 bytes give 15.
                    p[i++] = (byte)(this.CHR.Length + 3);
                    p[i++] = 0x5F;
                    p[i++] = 0x20;
                    p[i++] = (byte)(this.CHR.Length);

                    Array.Copy(this.CHR, 0, p, i, this.CHR.Length);
                    i += this.CHR.Length;
                }
                else if (tag == 0x4C)
                {
                    // The 4 covers 5F 4C, the length 01 and the CHA byte.
                    p[i++] = 4;
                    p[i++] = 0x5F;
                    p[i++] = 0x4C;
                    p[i++] = 1;
                    p[i++] = this.CHA;
                }
            }
            else
                throw new DalraraException(0x2001);

            // len is the size of the inner template, including its 7F tag. Its BER length goes at
            // index 3, and the template is copied right after it, so the result is 3 plus the
            // length bytes plus len long.
            int len = i;
            tmp = Conversions.GetBerLen(len);
            Array.Copy(tmp, 0, sdo, 3, tmp.Length);
            i = tmp.Length + 3;

            Array.Copy(p, 0, sdo, i, len);
            Array.Resize(ref sdo, len + i);
            return sdo;
        }

        /// <summary>
        /// Gives the size of one tag-length-value entry: one tag byte, the bytes of the encoded
        /// length, and the value itself.
        /// </summary>
        private static int ComponentLen(byte[] v)
        {
            return 1 + Conversions.GetBerLen(v.Length).Length + v.Length;
        }
    }
}
