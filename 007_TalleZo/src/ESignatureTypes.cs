/*
 * Signature type names whose implicit int values run from 0 (TYPE_BES) to 10 (TYPE_ESX_Type2), in
 * declaration order.
 */
namespace TalleZo
{
    public enum ESignatureTypes : int
    {
        TYPE_BES,
        TYPE_EPES,
        TYPE_ESA,
        TYPE_ESAv2,
        TYPE_ESC,
        TYPE_EST,
        TYPE_ESXLong,
        TYPE_ESXLong_Type1,
        TYPE_ESXLong_Type2,
        TYPE_ESX_Type1,
        TYPE_ESX_Type2
    }
}
