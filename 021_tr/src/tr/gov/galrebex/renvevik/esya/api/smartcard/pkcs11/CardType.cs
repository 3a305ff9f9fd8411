using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using tr.gov.galrebex.renvevik.esya.api.smartcard.config;

namespace tr.gov.galrebex.renvevik.esya.api.smartcard.pkcs11
{
    /// <summary>
    /// Card types, each with the PKCS#11 module file that drives its cards and the ATRs of its cards. No module is
    /// built in: they come from the smart-card config, either the file named by the appSettings key
    /// "SmartCardConfig" (read when the class is first used; a relative path is taken from the application folder)
    /// or a config the caller applies with applyCardTypeConfig. A config entry with a new name adds a card type.
    /// </summary>
    public class CardType
    {
        public enum Application
        {
            SIGNATURE
        }

        public const string CONFIG_SETTING = "SmartCardConfig";

        private static readonly List<CardType> sCardTypes = new List<CardType>();

        public static readonly CardType UNKNOWN = new CardType("UNKNOWN");
        public static readonly CardType DALRARA = new CardType("DALRARA");
        public static readonly CardType DALRARA_KK = new CardType("DALRARA_KK");
        public static readonly CardType CARDOS = new CardType("CARDOS");
        public static readonly CardType ALADDIN = new CardType("ALADDIN");
        public static readonly CardType DATAKEY = new CardType("DATAKEY");
        public static readonly CardType GEMPLUS = new CardType("GEMPLUS");
        public static readonly CardType KEYCORP = new CardType("KEYCORP");
        public static readonly CardType NCIPHER = new CardType("NCIPHER");
        public static readonly CardType SAFESIGN = new CardType("SAFESIGN");
        public static readonly CardType SEFIROT = new CardType("SEFIROT");
        public static readonly CardType AEPKEYPER = new CardType("AEPKEYPER");
        public static readonly CardType UTIMACO = new CardType("UTIMACO");
        public static readonly CardType TKART = new CardType("TKART");
        public static readonly CardType NETID = new CardType("NETID");

        static CardType()
        {
            string file = ConfigurationManager.AppSettings[CONFIG_SETTING];
            if (string.IsNullOrEmpty(file))
                return;
            using (Stream stream = File.OpenRead(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file)))
                applyCardTypeConfig(new SmartCardConfigParser().readConfig(stream));
        }

        private readonly string mName;
        private string mLib;
        private string mLib32;
        private string mLib64;
        private readonly List<string> mATRs = new List<string>();

        private CardType(string aName)
        {
            mName = aName;
            sCardTypes.Add(this);
        }

        public string getName()
        {
            return mName;
        }

        /// <summary>
        /// The module file as the config gives it (lib, else the one for this process's width).
        /// </summary>
        public string getLibName()
        {
            return mLib ?? getModulePath();
        }

        public Application getApplication()
        {
            return Application.SIGNATURE;
        }

        /// <summary>
        /// The module file this process loads for the card type, or null when none is configured.
        /// </summary>
        internal string getModulePath()
        {
            string lib = Environment.Is64BitProcess ? mLib64 : mLib32;
            return string.IsNullOrEmpty(lib) ? (string.IsNullOrEmpty(mLib) ? null : mLib) : lib;
        }

        public override string ToString()
        {
            return mName;
        }

        /// <summary>
        /// The card type with this name or module file, UNKNOWN when none has it.
        /// </summary>
        public static CardType getCardType(string aLibOrName)
        {
            lock (sCardTypes)
            {
                foreach (CardType cardType in sCardTypes)
                {
                    if (same(cardType.mName, aLibOrName) || same(cardType.mLib, aLibOrName)
                        || same(cardType.mLib32, aLibOrName) || same(cardType.mLib64, aLibOrName))
                        return cardType;
                }
            }
            return UNKNOWN;
        }

        public static CardType[] getCardTypes()
        {
            lock (sCardTypes)
                return sCardTypes.ToArray();
        }

        /// <summary>
        /// The card type whose config lists this ATR (hex, case and spaces ignored), UNKNOWN when none does.
        /// </summary>
        public static CardType getCardTypeFromATR(string aATR, Application aApplication)
        {
            string atr = normalizeATR(aATR);
            lock (sCardTypes)
            {
                foreach (CardType cardType in sCardTypes)
                {
                    if (cardType.mATRs.Contains(atr))
                        return cardType;
                }
            }
            return UNKNOWN;
        }

        /// <summary>
        /// Sets the module files of the named card types (adding the types not known yet) and adds their ATRs.
        /// </summary>
        public static void applyCardTypeConfig(List<CardTypeConfig> aConfigs)
        {
            lock (sCardTypes)
            {
                foreach (CardTypeConfig config in aConfigs)
                {
                    CardType cardType = sCardTypes.Find(c => same(c.mName, config.getName())) ?? new CardType(config.getName());
                    cardType.mLib = config.getLib();
                    cardType.mLib32 = config.getLib32();
                    cardType.mLib64 = config.getLib64();
                    if (config.getATRs() != null)
                    {
                        foreach (string atr in config.getATRs())
                            cardType.mATRs.Add(normalizeATR(atr));
                    }
                }
            }
        }

        private static bool same(string aOne, string aOther)
        {
            return !string.IsNullOrEmpty(aOne) && string.Equals(aOne, aOther, StringComparison.OrdinalIgnoreCase);
        }

        private static string normalizeATR(string aATR)
        {
            return aATR.Replace(" ", "").Replace(":", "").ToUpperInvariant();
        }
    }
}
