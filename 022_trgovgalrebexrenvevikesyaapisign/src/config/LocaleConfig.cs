/*
 * Builds the culture that the signature settings use from the language and country attributes of a
 * config element, filling any missing part from the current culture. The constructor also logs the
 * result and hands it to I18nSettings.setLocale, so creating an instance changes the shared locale
 * as a side effect.
 */
using System.Globalization;
using tr.gov.galrebex.renvevik.esya.api.common.bundle;
using log4net;

namespace tr.gov.galrebex.renvevik.esya.api.signature.config
{
    public class LocaleConfig : BaseConfigElement
    {
        private readonly CultureInfo locale;
        protected ILog logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public LocaleConfig(System.Xml.XmlElement aElement) : base(aElement)
        {
            string language = mElement.GetAttribute(ConfigConstants.ATTR_LANGUAGE);
            string country = mElement.GetAttribute(ConfigConstants.ATTR_COUNTRY);
            if (string.IsNullOrEmpty(language))
                language = CultureInfo.CurrentCulture.TwoLetterISOLanguageName;
            // With no country attribute, the value starts as the text of a message string. It is
            // then replaced by the region of whichever specific culture has the same name as the
            // current culture, so a neutral or unlisted current culture keeps the message value.
            if (string.IsNullOrEmpty(country))
            {
                country = Messages.getString("signature.config.localeconfig.0");
                CultureInfo currentCulture = CultureInfo.CurrentCulture;
                foreach (CultureInfo cultureInfo in CultureInfo.GetCultures(CultureTypes.SpecificCultures))
                {
                    RegionInfo regionInfo = new RegionInfo(cultureInfo.LCID);
                    if (cultureInfo.Name == currentCulture.Name)
                        country = regionInfo.TwoLetterISORegionName;
                }
            }
            // The language and country are joined by a separator that comes from a message string.
            // The CultureInfo constructor rejects names it cannot resolve, so a bad attribute
            // makes the whole config element fail.
            locale = new CultureInfo(language + Messages.getString("signature.config.localeconfig.1") + country);
            logger.Debug(Messages.getString("signature.config.localeconfig.2") + locale?.ToString());
            I18nSettings.setLocale(locale);
        }

        public CultureInfo getLocale()
        {
            return locale;
        }
    }
}
