using System.Globalization;

namespace tr.gov.galrebex.renvevik.esya.api.common.bundle
{
    /// <summary>
    /// Locale of the API's messages, set from the signature configuration.
    /// </summary>
    public static class I18nSettings
    {
        private static CultureInfo sLocale = CultureInfo.CurrentUICulture;

        public static void setLocale(CultureInfo aLocale)
        {
            sLocale = aLocale;
        }
    }
}
