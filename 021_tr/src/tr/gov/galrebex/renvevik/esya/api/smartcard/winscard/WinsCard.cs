namespace tr.gov.galrebex.renvevik.esya.api.smartcard.winscard
{
    public static class WinsCard
    {
        /// <summary>
        /// Terminator of the fixed-length PC/SC and PKCS#11 strings.
        /// </summary>
        public const char NULL_CHAR = '\0';
    }
}
