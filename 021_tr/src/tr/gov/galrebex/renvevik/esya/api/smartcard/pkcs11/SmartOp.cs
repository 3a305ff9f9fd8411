using System.Collections.Generic;
using Net.Pkcs11Interop.HighLevelAPI;
using tr.gov.galrebex.renvevik.esya.api.common.util.bag;

namespace tr.gov.galrebex.renvevik.esya.api.smartcard.pkcs11
{
    /// <summary>
    /// Terminals: the slots holding an initialised token in the PKCS#11 modules of the configured card types, each
    /// named "&lt;token label&gt; (&lt;slot description&gt;)". A module configured for several card types is read once,
    /// under the first of them; a module that can't be loaded on this machine has no terminals.
    /// </summary>
    public static class SmartOp
    {
        public static string[] getCardTerminals()
        {
            List<string> names = new List<string>();
            foreach (KeyValuePair<string, Pair<long, CardType>> terminal in listTerminals())
                names.Add(terminal.Key);
            return names.ToArray();
        }

        public static Pair<long, CardType> getSlotAndCardType(string aTerminal)
        {
            foreach (KeyValuePair<string, Pair<long, CardType>> terminal in listTerminals())
            {
                if (terminal.Key == aTerminal)
                    return terminal.Value;
            }
            throw new SmartCardException("Terminal not found: " + aTerminal);
        }

        /// <summary>
        /// Slot and card type of the first terminal.
        /// </summary>
        public static Pair<long, CardType> findCardTypeAndSlot()
        {
            List<KeyValuePair<string, Pair<long, CardType>>> terminals = listTerminals();
            if (terminals.Count == 0)
                throw new SmartCardException("No smart card terminal with a card found");
            return terminals[0].Value;
        }

        private static List<KeyValuePair<string, Pair<long, CardType>>> listTerminals()
        {
            List<KeyValuePair<string, Pair<long, CardType>>> terminals = new List<KeyValuePair<string, Pair<long, CardType>>>();
            HashSet<string> modules = new HashSet<string>();
            foreach (CardType cardType in CardType.getCardTypes())
            {
                string path = cardType.getModulePath();
                if (path == null || !modules.Add(path))
                    continue;

                Pkcs11Module module;
                try
                {
                    module = Pkcs11Module.acquire(cardType);
                }
                catch (SmartCardException)
                {
                    continue;
                }
                try
                {
                    foreach (ISlot slot in module.getSlots(true))
                    {
                        ITokenInfo token = Pkcs11Module.call(() => slot.GetTokenInfo());
                        if (!token.TokenFlags.TokenInitialized)
                            continue;
                        string name = token.Label.Trim() + " (" + Pkcs11Module.call(() => slot.GetSlotInfo()).SlotDescription.Trim() + ")";
                        terminals.Add(new KeyValuePair<string, Pair<long, CardType>>(name, new Pair<long, CardType>((long)slot.SlotId, cardType)));
                    }
                }
                finally
                {
                    module.release();
                }
            }
            return terminals;
        }
    }
}
