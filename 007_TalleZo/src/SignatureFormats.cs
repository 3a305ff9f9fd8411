/*
 * Names three signature formats, numbered CAdES 0, XAdES 1 and PAdES 2.
 */
namespace TalleZo
{
    public enum SignatureFormats : int
    {
        CAdES,
        XAdES,
        PAdES,
    }
}
