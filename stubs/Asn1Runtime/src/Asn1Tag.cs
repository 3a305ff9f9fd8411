// Stand-in for the Com.Objsys.Asn1.Runtime library: ASN.1 tag (class and form as raw identifier-octet bits, X.690 8.1.2).
namespace Com.Objsys.Asn1.Runtime
{
    /// <summary>
    /// Class and Form hold the identifier-octet bits as they appear in the first octet, so
    /// Constructed simply compares Form with CONS. Equality and hashing use class, form and tag
    /// number together, and the explicit int conversion yields only the tag number.
    /// </summary>
    public class Asn1Tag
    {
        public const short UNIV = 0, UNIVERSAL = 0, CLASS_UNIVERSAL = 0;
        public const short APPL = 0x40, APP = 0x40;
        public const short CTXT = 0x80, CONTEXT = 0x80, CONTEXT_SPECIFIC = 0x80, CONTEXT_CLASS = 0x80, CLASS_CONTEXT = 0x80, CNTX = 0x80;
        public const short PRIM = 0, PRIMITIVE = 0;
        public const short CONS = 0x20, CONSTRUCTED = 0x20, CONSTR = 0x20, EXP = 0x20;

        public static readonly Asn1Tag EOC = new Asn1Tag(UNIV, PRIM, 0);
        public static readonly Asn1Tag INTEGER = new Asn1Tag(UNIV, PRIM, 2);
        public static readonly Asn1Tag OCTET_STRING = new Asn1Tag(UNIV, PRIM, 4);
        public static readonly Asn1Tag OBJECT_IDENTIFIER = new Asn1Tag(UNIV, PRIM, 6);
        public static readonly Asn1Tag SEQUENCE = new Asn1Tag(UNIV, CONS, 16);
        public static readonly Asn1Tag SET = new Asn1Tag(UNIV, CONS, 17);

        public short Class;
        public short Form;
        public int IdCode;

        public Asn1Tag()
        {
        }

        public Asn1Tag(int cls, int form, int id)
        {
            Class = (short)cls;
            Form = (short)form;
            IdCode = id;
        }

        internal bool Constructed
        {
            get { return Form == CONS; }
        }

        public bool Equals(int cls, int form, int id)
        {
            return Class == cls && Form == form && IdCode == id;
        }

        /// <summary>Compares class and form, and the tag number of <paramref name="tag"/>.</summary>
        public bool Equals(short cls, short form, Asn1Tag tag)
        {
            return tag != null && Equals(cls, form, tag.IdCode);
        }

        public override bool Equals(object obj)
        {
            Asn1Tag other = obj as Asn1Tag;
            return other != null && Equals(other.Class, other.Form, other.IdCode);
        }

        public override int GetHashCode()
        {
            return (Class | Form) ^ (IdCode << 8);
        }

        /// <summary>The tag number (callers pass (int)Asn1Tag.SEQUENCE as a tag number).</summary>
        public static explicit operator int(Asn1Tag tag)
        {
            return tag.IdCode;
        }

        public override string ToString()
        {
            string cls = Class == UNIV ? "UNIVERSAL" : Class == APPL ? "APPLICATION" : Class == CTXT ? "CONTEXT" : "PRIVATE";
            return "[" + cls + " " + IdCode + "]" + (Constructed ? " constructed" : "");
        }
    }
}
