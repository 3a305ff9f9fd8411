/*
 * Wraps the PC/SC (WinSCard) API behind static methods that share one context handle, and finds
 * the PKCS#11 slot and card type for a named reader. Init must run before ListReaders or Connect,
 * because both pass _ctx to the native calls; Destroy releases the context and lets Init run
 * again. getSlotAndCardType connects to the reader to read the card's ATR, derives the card type
 * from it, then scans that type's token slots for one whose description matches the reader name.
 * Connect, GetStatus and Disconnect make up the short-lived connection that getAtr uses.
 */
using System;
using System.Text;
using System.Configuration;

using tr.gov.galrebex.renvevik.esya.api.smartcard.pkcs11;
using cardType = tr.gov.galrebex.renvevik.esya.api.smartcard.pkcs11.CardType;
using tr.gov.galrebex.renvevik.esya.api.common.util;
using tr.gov.galrebex.renvevik.esya.api.common.util.bag;
using tr.gov.galrebex.renvevik.esya.api.smartcard.winscard;

namespace ESigner
{
    public class ESSmart
    {
        #region Variables
        /// <summary>
        /// True only between a successful Init and the next Destroy; it stops a second context from
        /// being established and stops a release of one that was never made.
        /// </summary>
        private static bool _context;
        private static IntPtr _ctx;
        #endregion


        #region Public Functions
        public static void Init()
        {
            if (_context)
                return;

            // A nonzero return code means no context was created; _context then stays false, so a
            // later Init tries again.
            if (SCard.SCardEstablishContext(SCardScope.System, IntPtr.Zero, IntPtr.Zero, ref _ctx) != 0)
                throw (new Exception("Unable to establish smart card context"));

            _context = true;
            /*API gets ConnectionString from application configuration file.
                Because there isn't any we will add line below, so ESYA-API will not complain
                that there's no ConnectionString*/
            try
            {
                // Adds a SQLite row to the DbProviderFactories table of the "system.data" section.
                // An Init after Destroy adds the same row again, and a clash with an existing row
                // raises the ConstraintException that is swallowed below.
                System.Data.DataSet dataset = (System.Data.DataSet)ConfigurationManager.GetSection("system.data");
                //add db provider sqlite
                dataset.Tables[0].Rows.Add(new Object[] {
            "SQLite Data Provider"
            , ".Net Framework Data Provider for SQLite"
            , "System.Data.SQLite"
            , "System.Data.SQLite.SQLiteFactory, System.Data.SQLite"
            } );
            }
            catch (System.Data.ConstraintException)
            {
                //ignored, because it's in the lib but not important
            }

        }

        public static string[] ListReaders()
        {
            int len = 256;
            byte[] array = new byte[256];

            if (SCard.SCardListReaders(_ctx, null, array, ref len) != 0)
                return new string[0];

            int j, i;
            int count = 0;
            // The buffer holds NUL-separated names followed by one extra NUL, and len comes back
            // as the count actually written. Counting zeros before the last byte therefore counts
            // names. For "A\0B\0\0", len is 5 and zeros at positions 1 and 3 give a count of 2;
            // the loop below then reads "A" from offset 0 and "B" from offset 2.
            for (i = 0; i < len - 1; i++)
                if (array[i] == 0) count++;

            string[] rdrs = new string[count];
            for (i = 0, j = 0; i < count; i++)
            {
                rdrs[i] = byteArrayToString(array, j);
                j = j + rdrs[i].Length + 1;
            }

            return rdrs;
        }
        #endregion


        #region Private Functions
        /// <summary>
        /// Stops at the first zero byte or at the array's end, and turns each byte straight into a
        /// char, with no multi-byte decoding.
        /// </summary>
        private static string byteArrayToString(byte[] array, int offset)
        {
            StringBuilder str = new StringBuilder();
            for (int i = offset; i < array.Length && array[i] != 0x00; i++)
            {
                str.Append(string.Format("{0}", (char)array[i]));
            }
            return str.ToString();
        }

        //Kart okuyucunun hem slot hem de card type ini bulur ilk bulunan type ile devam eder.
        public static Pair<long, cardType> getSlotAndCardType(string terminal)
        {
            return getSlotAndCardType(terminal, cardType.Application.SIGNATURE);
        }

        //Kart okuyucunun hem slot hem de card type ını bulur ilk bulunan type ile devam eder.
        public static Pair<long, cardType> getSlotAndCardType(string terminal, cardType.Application aApplication)
        {
            cardType cardType = cardType.getCardTypeFromATR(StringUtil.ToString(getAtr(terminal)), aApplication);

            return new Pair<long, cardType>(_terminaldenSlotBul(cardType, terminal), cardType);
        }

        // Kart okuyucuya bağlı kartın türünü oluşturup, slotları arar
        private static long _terminaldenSlotBul(cardType aCardType, string aTerminalName)
        {
            // Walks only slots that report a token. Each slot description is trimmed, cut at its
            // first NUL, and counts as a match when it is a substring of the terminal name. If no
            // slot matches, index stays 0.
            SmartCard sc = new SmartCard(aCardType);
            long[] slots = sc.getTokenPresentSlotList();
            long index = 0;

            foreach (long slot in slots)
            {
                string terminalname = new String(sc.getSlotInfo(slot).slotDescription).Trim();
                if (terminalname.IndexOf(WinsCard.NULL_CHAR) > 0)
                    terminalname = terminalname.Substring(0, terminalname.IndexOf(WinsCard.NULL_CHAR));

                if (aTerminalName.Contains(terminalname))
                {
                    index = slot;
                    break;
                }
            }
            return index;
        }

        /// <summary>
        /// Connect returns IntPtr.Zero when the reader can't be opened. GetStatus then returns an
        /// unfilled SmartStatus, so the value returned here is that status's unset ATR field.
        /// </summary>
        public static byte[] getAtr(string terminalName)
        {
            IntPtr handle = Connect(terminalName);
            byte[] tempAtr = GetStatus(handle).ATR;

            Disconnect(handle);

            return tempAtr;
        }

        public static SmartStatus GetStatus(IntPtr hCard)
        {
            SmartStatus ss = new SmartStatus();
            if (hCard == IntPtr.Zero)
                return ss;

            byte[] readerBuf = new byte[256];
            int len = readerBuf.Length;
            int state = 0;
            int protocol = 0;
            byte[] ATR = new byte[32];
            int ATRLen = ATR.Length;
            // On success the reader name leaves out the last two bytes counted in len, which are
            // the list's closing NULs. The ATR is copied into an array sized to the ATRLen
            // actually returned rather than to the 32-byte buffer.
            if (SCard.SCardStatus(hCard, readerBuf, ref len, ref state, ref protocol, ATR, ref ATRLen) == 0)
            {
                string cardName = HexUtil.HexToAscii(HexUtil.BinToHex(readerBuf, 0, len - 2));
                ss.ReaderName = cardName;
                ss.ReaderState = (SCardReaderState)state;
                ss.ReaderProtocol = (SCardProtocol)protocol;
                ss.ATR = new byte[ATRLen];
                Array.Copy(ATR, ss.ATR, (int)ATRLen);
            }

            return ss;
        }

        public static void Disconnect(IntPtr hCard)
        {
            SCard.SCardDisconnect(hCard, SCardDisposition.Leave);
            return;
        }
        #endregion


        #region Smart Card Connect
        public static IntPtr Connect(string readerName)
        {
            return Connect(readerName, SCardShare.Shared, SCardProtocol.Any);
        }

        public static IntPtr Connect(string readerName, SCardShare access)
        {
            return Connect(readerName, access, SCardProtocol.Any);
        }

        public static IntPtr Connect(string readerName, SCardShare access, SCardProtocol protocol)
        {
            // activeProtocol receives the negotiated protocol, but it is not returned; a failure
            // comes back as IntPtr.Zero instead of an exception.
            int activeProtocol = 1;
            IntPtr hCard = IntPtr.Zero;

            if (SCard.SCardConnect(_ctx, readerName, access, protocol, ref hCard, ref activeProtocol) != 0)
                return IntPtr.Zero;

            return hCard;
        }
        #endregion

        #region Destructor
        public static void Destroy()
        {
            if (!_context) return;
            SCard.SCardReleaseContext(_ctx);
            _context = false;
        }
        #endregion
        
    }
}
