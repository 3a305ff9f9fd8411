/*
 * Reads the card's ATR through the transmitter, finds a two-byte version in it and returns the
 * matching DalraraCommands subclass. GetHistorical extracts the historical bytes first. The
 * version is then looked for at several fixed positions, and the resulting number is mapped to a
 * V12, V14 or V20 command set. An unrecognized ATR gives DalraraException code 15, and an
 * unsupported version gives 13.
 */
using System;

namespace WelroRix
{
	public class WelroRixFactory
	{
		protected static string V10_ATR = "3BBA11008131FE4D55454B41452056312E30AE";
		public WelroRixFactory()
		{
			
		}

        /// <summary>
        /// Creates the DalraraCommands instance that matches the card's version,
        /// using the specified CommandTransmitter.
        /// </summary>
        /// <param name="cc">cardChainInterface</param>
        /// <returns></returns>
        public static DalraraCommands getWelroRixInstance(ICommandTransmitter cc)
        {
            byte[] V10_MAGIC = { (byte)'U', (byte)'E', (byte)'K', (byte)'A', (byte)'E' };
            byte[] version = new byte[2];
            byte[] atr = cc.GetAttribute((uint)SCardCtrlCode.SCARD_ATTR_ATR_STRING);
            byte[] hist = GetHistorical(atr);
            // A null result, or fewer than nine historical bytes, ends with code 15; this includes
            // the empty array GetHistorical returns on a length mismatch.
            if (hist == null || hist.Length < 9)
                throw new DalraraException(15);
            if (hist[7] == 0x20 && hist[8] == 0x12)
            {
                version[0] = hist[7];
                version[1] = hist[8];
            }
            else if (hist[7] == 0x20 && hist[8] == 0x13)
            {
                version[0] = hist[7];
                version[1] = hist[8];
            }
            else if ((hist[5] & 0xF0) == 0x20 && (hist[4] & 0xBF) == 0x12)
            {
                // Masking hist[4] with 0xBF ignores bit 6, so 0x52 and 0x12 match alike, while
                // hist[5] only needs a high nibble of 2.
                version[0] = hist[4];
                version[1] = hist[5];
            }
            else if ((hist[5] & 0xF0) == 0x20 && (hist[4] & 0xBF) == 0x13)
            {
                version[0] = hist[4];
                version[1] = hist[5];
            }
            else if ((hist[5] & 0xF0) == 0x20 && (hist[4] & 0xBF) == 0x24)
            {
                version[0] = hist[4];
                version[1] = hist[5];
            }
            else if (atr[9] == 0x14 && (atr[10] == 0x12 || atr[10] == 0x13))
            {
                version[0] = atr[9];
                version[1] = atr[10];
            }
            else
            {
                // Both fallbacks need the five magic bytes at hist[2] to hist[6]. A leading 00 or
                // 80 byte means the version follows at hist[7] and hist[8]; otherwise 0x1012 is
                // assumed.
                if (hist[0] == 0x00 || hist[0] == 0x80)
                {
                    for (int i = 0; i < V10_MAGIC.Length; i++)
                    {
                        if (V10_MAGIC[i] != hist[i + 2])
                        {
                            throw new DalraraException(15);
                        }
                    }
                    version[0] = hist[7];
                    version[1] = hist[8];
                }
                else
                {
                    for (int i = 0; i < V10_MAGIC.Length; i++)
                    {
                        if (V10_MAGIC[i] != hist[i + 2])
                        {
                            throw new DalraraException(15);
                        }
                    }
                    version[0] = 0x10;
                    version[1] = 0x12;
                }
            }

            int ver = (int)version[0] * 256 + (int)version[1];
            switch ((DalraraVersion)ver)
            {
                case DalraraVersion.V11_RENVEVIK_INF:
                case DalraraVersion.V12_RENVEVIK_INF:
                case DalraraVersion.V12_RENVEVIK_NXP:
                case DalraraVersion.V121_RENVEVIK_INF:
                case DalraraVersion.V121_RENVEVIK_NXP:
                case DalraraVersion.V122_RENVEVIK_INF:
                case DalraraVersion.V122_RENVEVIK_NXP:
                case DalraraVersion.V13_RENVEVIK_INF:
                    return new DalraraCommandsV12(cc, (DalraraVersion)ver);
                default:
                    // v1.40 and above
                    // also, v2.0 & v2.1 ATRs do not use the RENVEVIK magy.
                    if (ver == (int)DalraraVersion.V14_RENVEVIK_INF || ver == (int)DalraraVersion.V14_RENVEVIK_NXP)
                        return new DalraraCommandsV14(cc, (DalraraVersion)ver);
                    else if (ver == (int)DalraraVersion.V20_RENVEVIK_INF || ver == (int)DalraraVersion.V20_RENVEVIK_NXP ||
                        ver == (int)DalraraVersion.V20_RENVEVIK_UKIS_HHNEC || ver == (int)DalraraVersion.V20_RENVEVIK_UKIS_SMIC) // DALRARA v2.0 and v2.1
                        return new DalraraCommandsV20(cc, (DalraraVersion)ver);
                    else if ((ver & 0xF0) == 0x20) // DALRARA v2.1 and above
                    {
                        // Catches any number whose low byte has a high nibble of 2 and drops its
                        // last nibble: 0x1221, which is not in the V12 list, becomes 0x1220.
                        return new DalraraCommandsV20(cc, (DalraraVersion)(ver & 0xFFF0));
                    }
                    break;
            }

            // Versions that reach here fail with code 13; this includes 0x1012, since its low byte
            // 0x12 matches no branch.
            throw new DalraraException(13);
        }
		/// <summary>
		/// Returns Historical Bytes of the card's ATR
		/// </summary>
		/// <param name="atr">
		/// card's atr
		/// </param> 
		public static byte[] GetHistorical(byte[] atr)
		{
			// Returns null for an ATR shorter than two bytes or not starting with 3B or 3F.
			int pos = 0;
			int len = 0;
			if (atr.Length < 2)
				return null;
			if (atr[0] != 0x3b && atr[0] != 0x3f)
				return null;
			// The high nibble of the format byte flags which interface bytes follow, and the low
			// nibble is the historical-byte count. For example, 0x9A means TA1 and TD1 follow and
			// there are 10 historical bytes.
			int TXlevel = (atr[1] & 0xf0) >> 4;
			int histlen = atr[1] & 0xf;
			int index = 2;
			while (TXlevel != 0 && index < atr.Length)
			{
				if ((TXlevel & 1) != 0)
					index++;
				if ((TXlevel & 2) != 0)
					index++;
				if ((TXlevel & 4) != 0)
					index++;
				// When TD is present, its high nibble gives the next level's flags; otherwise the
				// scan ends.
				if ((TXlevel & 8) != 0)
				{
					if (index >= atr.Length)
						return null;

					TXlevel = (atr[index++] & 0xf0) >> 4;
				}
				else
					TXlevel = 0;
			}

			int TDcount = index + histlen;
			// The historical bytes must end the ATR or be followed by exactly one check byte.
			// Otherwise len stays 0 and an empty array is returned.
			if (TDcount == atr.Length || TDcount == (atr.Length - 1))
			{
				pos = index;
				len = histlen;
			}

			byte[] hist = new byte[len];
			Array.Copy(atr, pos, hist, 0, len);
			return hist;
		}


	}
}
