namespace tr.gov.galrebex.renvevik.esya.api.signature.config
{
    /// <summary>
    /// Element and attribute names of the signature config file (format in Config).
    /// </summary>
    public static class ConfigConstants
    {
        public const string ATTR_LANGUAGE = "language";
        public const string ATTR_COUNTRY = "country";
    }
}
