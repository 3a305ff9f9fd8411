/*
 * Declares the TMaliMuhurTipi values with explicit numbers 0 to 14; mmtNone is 0, which is also
 * the enum's default value.
 */
namespace MaliMuhurHelper
{
    public enum TMaliMuhurTipi
    {
        mmtNone = 0,
        mmtDalrara = 1,
        mmtDalraraKK = 2,
        mmtCardos = 3,
        mmtAladdin = 4,
        mmtDatakey = 5,
        mmtGemplus = 6,
        mmtKeycorp = 7,
        mmtNCipher = 8,
        mmtSafesign = 9,
        mmtSefirot = 10,
        mmtAepkeyper = 11,
        mmtUtimaco = 12,
        mmtTKart = 13,
        mmtNetId = 14
    };
}
