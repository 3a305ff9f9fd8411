namespace SignLib
{
    /// <summary>
    /// Shared static readonly settings, fixed once the type is initialised.
    /// </summary>
    class Constants
    {

        // Sadece nitelikli sertifikalarla imzalama
        public static readonly bool WORK_ONLY_WITH_QUALIFIED_CERTS = true;

        // KEY-İmza için Gerekli Pin Bilgileri
        public static readonly string SMART_CARD_PIN = "<SMART_CARD_PIN>"; // DALRARA pin'i
    }
}
