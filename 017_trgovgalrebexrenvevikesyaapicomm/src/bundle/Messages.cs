namespace tr.gov.galrebex.renvevik.esya.api.common.bundle
{
    /// <summary>
    /// Message texts of the API by key. The original message table is not in the repository, so a
    /// key comes back as "!key!" (the usual missing-resource form), which marks the gap in logs
    /// instead of failing.
    /// </summary>
    public static class Messages
    {
        public static string getString(string aKey)
        {
            return "!" + aKey + "!";
        }
    }
}
