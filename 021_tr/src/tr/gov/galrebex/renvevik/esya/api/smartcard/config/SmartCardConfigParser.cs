/*
 * Turns the XML card-type list into CardTypeConfig objects in document order; CardType's static
 * constructor feeds them to applyCardTypeConfig. Malformed XML makes Load throw.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace tr.gov.galrebex.renvevik.esya.api.smartcard.config
{
    /// <summary>
    /// Reads the smart-card config (smartcard-config.xml):
    /// <code>
    /// &lt;smartcard-config&gt;
    ///   &lt;card-type name="DALRARA" lib="/usr/lib/softhsm/libsofthsm2.so"&gt;   (or lib32="..." lib64="...")
    ///     &lt;atr&gt;3B...&lt;/atr&gt;
    ///   &lt;/card-type&gt;
    /// &lt;/smartcard-config&gt;
    /// </code>
    /// </summary>
    public class SmartCardConfigParser
    {
        public List<CardTypeConfig> readConfig(Stream aConfigStream)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(aConfigStream);

            List<CardTypeConfig> configs = new List<CardTypeConfig>();
            // GetElementsByTagName searches at any depth, so card-type elements do not have to be
            // direct children of the root.
            foreach (XmlElement cardType in doc.DocumentElement.GetElementsByTagName("card-type"))
            {
                List<string> atrs = new List<string>();
                foreach (XmlElement atr in cardType.GetElementsByTagName("atr"))
                    atrs.Add(atr.InnerText.Trim());

                // A missing name attribute yields an empty string, while a missing lib, lib32 or
                // lib64 yields null through attribute().
                configs.Add(new CardTypeConfig(cardType.GetAttribute("name"), attribute(cardType, "lib"),
                    attribute(cardType, "lib32"), attribute(cardType, "lib64"), atrs));
            }
            return configs;
        }

        /// <summary>
        /// Tells apart an absent attribute, which gives null, from one present but empty, which
        /// gives "".
        /// </summary>
        private static string attribute(XmlElement aElement, string aName)
        {
            return aElement.HasAttribute(aName) ? aElement.GetAttribute(aName) : null;
        }
    }
}
