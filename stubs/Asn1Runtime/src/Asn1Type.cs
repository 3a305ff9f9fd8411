// Stand-in for the Com.Objsys.Asn1.Runtime library: base of all ASN.1 types, CHOICE base and small helpers.
using System;
using System.Collections;
using System.IO;

namespace Com.Objsys.Asn1.Runtime
{
    public abstract class Asn1Object
    {
    }

    public abstract class Asn1Type : Asn1Object
    {
        public const int INDEFINITE_LENGTH = -9999;
        public const int UNSPECIFIED_LENGTH = -9999;

        protected Asn1Type()
        {
        }

        public virtual void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
        {
            throw new Asn1Exception(GetType().Name + ": no decoder");
        }

        /// <summary>Writes the encoding in front of what the buffer holds; returns the number of octets written.</summary>
        public virtual int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
        {
            throw new Asn1Exception(GetType().Name + ": no encoder");
        }

        public virtual void Print(TextWriter writer, string varName, int level)
        {
            Indent(writer, level);
            writer.WriteLine(varName + " = " + ToString());
        }

        /// <summary>Reads a tag and length that must equal <paramref name="tag"/>; returns the length (-9999 if indefinite). MatchTag(buffer, Asn1Tag.EOC) consumes end-of-contents octets.</summary>
        public static int MatchTag(Asn1BerDecodeBuffer buffer, Asn1Tag tag)
        {
            if (tag.Equals(0, 0, 0))
            {
                buffer.MatchEoc();
                return 0;
            }
            Asn1Tag found = new Asn1Tag();
            int len = buffer.DecodeTagAndLength(found);
            if (!found.Equals(tag.Class, tag.Form, tag.IdCode))
                throw new Asn1TagMatchFailedException(buffer, tag, found);
            return len;
        }

        /// <summary>Licence key of the generated module: nothing to check here.</summary>
        public static void SetKey2(byte[] key)
        {
        }

        public void SetKey(byte[] key)
        {
        }

        public void Indent(TextWriter writer, int level)
        {
            writer.Write(new string(' ', level * 3));
        }

        // Writes contents and, when explicitTagging, the universal tag in front; returns the total length.
        internal static int EncodeContents(Asn1BerEncodeBuffer buffer, bool explicitTagging, Asn1Tag tag, byte[] contents)
        {
            int len = buffer.Copy(contents);
            if (explicitTagging)
                len += buffer.EncodeTagAndLength(tag, len);
            return len;
        }

        internal static string ToHex(byte[] value)
        {
            return value == null ? "" : BitConverter.ToString(value).Replace("-", "");
        }

        internal static bool BytesEqual(byte[] a, byte[] b)
        {
            if (a == null || b == null)
                return a == b;
            if (a.Length != b.Length)
                return false;
            for (int i = 0; i < a.Length; i++)
                if (a[i] != b[i])
                    return false;
            return true;
        }

        internal static int BytesHash(byte[] a)
        {
            int h = 17;
            if (a != null)
                foreach (byte b in a)
                    h = h * 31 + b;
            return h;
        }
    }

    public abstract class Asn1Choice : Asn1Type
    {
        public const string ID_NOT_SET = nameof(ID_NOT_SET);
        public const string UNKNOWN = nameof(UNKNOWN);

        protected byte choiceID;
        protected Asn1Type element;

        protected Asn1Choice()
        {
        }

        public int ChoiceID
        {
            get { return choiceID; }
        }

        public virtual string ElemName
        {
            get { return ID_NOT_SET; }
        }

        public Asn1Type GetElement()
        {
            return element;
        }

        public void SetElement(int choiceId, Asn1Type value)
        {
            choiceID = (byte)choiceId;
            element = value;
        }

        public override bool Equals(object obj)
        {
            Asn1Choice other = obj as Asn1Choice;
            return other != null && other.GetType() == GetType() && other.choiceID == choiceID && Equals(other.element, element);
        }

        public override int GetHashCode()
        {
            return choiceID ^ (element == null ? 0 : element.GetHashCode());
        }

        public override void Print(TextWriter writer, string varName, int level)
        {
            Indent(writer, level);
            writer.WriteLine(varName + " ::= {");
            if (element != null)
                element.Print(writer, ElemName, level + 1);
            Indent(writer, level);
            writer.WriteLine("}");
        }
    }

    public class IntHolder
    {
        public int mValue;

        public IntHolder()
        {
        }
    }

    public static class Asn1Const
    {
        public const int INDEFINITE = -9999;
        public const int UNDEFINED_LENGTH = -9999;
        public const int UNKNOWN_LENGTH = -9999;
    }

    public static class Asn1Status
    {
        public const int INDEFLEN = -9999;
    }

    public static class Asn1Util
    {
        /// <summary>Copies the collection into the pre-sized array.</summary>
        public static void ToArray(ICollection src, object[] dest)
        {
            src.CopyTo(dest, 0);
        }
    }

    /// <summary>Message texts of the runtime; their wording is not known here, so each is its own name.</summary>
    public static class Resource_asn1rt_coders
    {
        public static readonly string cse = nameof(cse);
    }
}
