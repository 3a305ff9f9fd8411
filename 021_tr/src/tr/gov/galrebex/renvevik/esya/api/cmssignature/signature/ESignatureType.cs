/*
 * A closed set of signature-form constants built like a Java enum: the constructor is private, so
 * the eleven static instances are the only values and can be compared by reference, while name()
 * and ToString() give back the text each was created with.
 */
namespace tr.gov.galrebex.renvevik.esya.api.cmssignature.signature
{
    /// <summary>
    /// CAdES signature forms. The names are those of 007's ESignatureTypes, which is mapped onto
    /// this class by name().
    /// </summary>
    public class ESignatureType
    {
        public static readonly ESignatureType TYPE_BES = new ESignatureType("TYPE_BES");
        public static readonly ESignatureType TYPE_EPES = new ESignatureType("TYPE_EPES");
        public static readonly ESignatureType TYPE_EST = new ESignatureType("TYPE_EST");
        public static readonly ESignatureType TYPE_ESC = new ESignatureType("TYPE_ESC");
        public static readonly ESignatureType TYPE_ESX_Type1 = new ESignatureType("TYPE_ESX_Type1");
        public static readonly ESignatureType TYPE_ESX_Type2 = new ESignatureType("TYPE_ESX_Type2");
        public static readonly ESignatureType TYPE_ESXLong = new ESignatureType("TYPE_ESXLong");
        public static readonly ESignatureType TYPE_ESXLong_Type1 = new ESignatureType("TYPE_ESXLong_Type1");
        public static readonly ESignatureType TYPE_ESXLong_Type2 = new ESignatureType("TYPE_ESXLong_Type2");
        public static readonly ESignatureType TYPE_ESA = new ESignatureType("TYPE_ESA");
        public static readonly ESignatureType TYPE_ESAv2 = new ESignatureType("TYPE_ESAv2");

        /// <summary>
        /// C# runs static initializers in textual order, so this array has to stay below the eleven
        /// fields; above them it would be filled with nulls. A new constant must also be added
        /// here, or values() will not return it.
        /// </summary>
        private static readonly ESignatureType[] sValues =
        {
            TYPE_BES, TYPE_EPES, TYPE_EST, TYPE_ESC, TYPE_ESX_Type1, TYPE_ESX_Type2,
            TYPE_ESXLong, TYPE_ESXLong_Type1, TYPE_ESXLong_Type2, TYPE_ESA, TYPE_ESAv2
        };

        private readonly string mName;

        private ESignatureType(string aName)
        {
            mName = aName;
        }

        public static ESignatureType[] values()
        {
            // Returns a clone so a caller cannot reorder or overwrite the shared array.
            return (ESignatureType[])sValues.Clone();
        }

        public string name()
        {
            return mName;
        }

        public override string ToString()
        {
            return mName;
        }
    }
}
