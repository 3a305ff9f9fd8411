using System.Collections.Generic;

namespace tr.gov.galrebex.renvevik.esya.api.smartcard.config
{
    /// <summary>
    /// One card type of the smart-card config: its name, the PKCS#11 module file (one for any process, or one each
    /// for 32- and 64-bit processes) and the ATRs of its cards. Any of the last four may be null.
    /// </summary>
    public class CardTypeConfig
    {
        private readonly string mName;
        private readonly string mLib;
        private readonly string mLib32;
        private readonly string mLib64;
        private readonly List<string> mATRs;

        public CardTypeConfig(string aName, string aLib, string aLib32, string aLib64, List<string> aATRs)
        {
            mName = aName;
            mLib = aLib;
            mLib32 = aLib32;
            mLib64 = aLib64;
            mATRs = aATRs;
        }

        internal string getName() { return mName; }
        internal string getLib() { return mLib; }
        internal string getLib32() { return mLib32; }
        internal string getLib64() { return mLib64; }
        internal List<string> getATRs() { return mATRs; }
    }
}
