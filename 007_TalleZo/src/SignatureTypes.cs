/*
 * Signature levels numbered from 0 (ES_BES) to 9 (ES_A) in declaration order.
 */
namespace TalleZo
{
    public enum SignatureTypes : int
    {
        ES_BES,
        ES_EPES,
        ES_T,
        ES_C,
        ES_X_Type1,
        ES_X_Type2,
        ES_XL,
        ES_XL_Type1,
        ES_XL_Type2,
        ES_A
    }
}
