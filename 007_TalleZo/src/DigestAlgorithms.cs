/*
 * Lists seven digest algorithm choices as enum members, MD5 through SHA512.
 */
namespace TalleZo
{
    public enum DigestAlgorithms
    {
        MD5,
        RIPEMD160,
        SHA1,
        SHA224,
        SHA256,
        SHA384,
        SHA512
    }
}
