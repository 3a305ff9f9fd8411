using System;
using System.IO;
using System.Xml;

namespace tr.gov.galrebex.renvevik.esya.api.common.util
{
    /// <summary>
    /// Reads appSettings entries from the running application's configuration file (app.config),
    /// for values the API needs but does not carry itself.
    /// </summary>
    internal static class AppSettings
    {
        /// <summary>
        /// The value of the entry with this key, or null when there is no such entry or file.
        /// </summary>
        internal static string get(string aKey)
        {
            string file = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
            if (file == null || !File.Exists(file))
                return null;
            XmlDocument doc = new XmlDocument();
            doc.Load(file);
            foreach (XmlNode node in doc.SelectNodes("/configuration/appSettings/add"))
            {
                XmlElement add = node as XmlElement;
                if (add != null && add.GetAttribute("key") == aKey)
                    return add.GetAttribute("value");
            }
            return null;
        }
    }
}
