// Part of the stand-in for the portals' Java servlets: reads the Java object serialization subset that
// 027's JavaObjectStream writes (strings, byte arrays and one-field holder objects, with its own handle
// numbering) and writes replies the way a servlet's ObjectOutputStream writes strings and byte arrays.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace PortalServlets
{
    public static class JavaStream
    {
        private const byte TC_NULL = 0x70, TC_REFERENCE = 0x71, TC_CLASSDESC = 0x72, TC_OBJECT = 0x73, TC_STRING = 0x74, TC_ARRAY = 0x75, TC_ENDBLOCKDATA = 0x78;
        private const int BaseWireHandle = 0x7E0000;
        private static readonly byte[] Magic = { 0xAC, 0xED, 0x00, 0x05 };
        // serialVersionUID of byte[] in the Java stream format
        private static readonly byte[] ByteArraySuid = { 0xAC, 0xF3, 0x17, 0xF8, 0x06, 0x08, 0x54, 0xE0 };

        private sealed class ClassDesc
        {
            public string Name;
            public List<char> FieldTypes = new List<char>();
        }

        /// <summary>Reads every top-level item; a holder object gives its one field's value. Items are string, byte[] or null.</summary>
        public static List<object> ReadAll(Stream aStream)
        {
            BinaryReader reader = new BinaryReader(aStream);
            byte[] magic = reader.ReadBytes(4);
            if (magic.Length != 4 || magic[0] != Magic[0] || magic[1] != Magic[1] || magic[2] != Magic[2] || magic[3] != Magic[3])
                throw new InvalidDataException("Not a Java object stream");
            List<object> handles = new List<object>();
            List<object> items = new List<object>();
            int tag;
            while ((tag = aStream.ReadByte()) >= 0)
                items.Add(ReadContent(reader, (byte)tag, handles));
            return items;
        }

        private static object ReadContent(BinaryReader aReader, byte aTag, List<object> aHandles)
        {
            switch (aTag)
            {
                case TC_NULL:
                    return null;
                case TC_STRING:
                    // Reads a two-byte length and decodes with standard UTF-8, whereas Java writes
                    // strings in modified UTF-8, so a U+0000 or a character outside the Basic
                    // Multilingual Plane decodes differently here.
                    string text = Encoding.UTF8.GetString(aReader.ReadBytes(ReadShort(aReader)));
                    aHandles.Add(text);
                    return text;
                case TC_ARRAY:
                    ReadClassDesc(aReader, aHandles);
                    byte[] bytes = aReader.ReadBytes(ReadInt(aReader));
                    aHandles.Add(bytes);
                    return bytes;
                case TC_OBJECT:
                    ClassDesc desc = ReadClassDesc(aReader, aHandles);
                    object value = null;
                    // Java reads primitive field values as raw bytes by type, but here every field
                    // is read as tagged content and only the last value is kept, and the object
                    // itself gets no handle.
                    foreach (char type in desc.FieldTypes)
                        value = ReadContent(aReader, aReader.ReadByte(), aHandles);
                    return value;
                // Tags that Java's ObjectInputStream accepts here, such as TC_REFERENCE back to an
                // earlier string, TC_LONGSTRING or TC_BLOCKDATA, end in this exception.
                default:
                    throw new InvalidDataException("Unexpected tag 0x" + aTag.ToString("x2"));
            }
        }

        private static ClassDesc ReadClassDesc(BinaryReader aReader, List<object> aHandles)
        {
            byte tag = aReader.ReadByte();
            if (tag == TC_REFERENCE)
            {
                int index = ReadInt(aReader) - BaseWireHandle;
                ClassDesc known = index >= 0 && index < aHandles.Count ? aHandles[index] as ClassDesc : null;
                if (known == null)
                    throw new InvalidDataException("Reference " + index + " is not a class description");
                return known;
            }
            if (tag != TC_CLASSDESC)
                throw new InvalidDataException("Class description expected, got 0x" + tag.ToString("x2"));
            ClassDesc desc = new ClassDesc { Name = Encoding.UTF8.GetString(aReader.ReadBytes(ReadShort(aReader))) };
            // The writer numbers an array class description twice, any other once.
            aHandles.Add(desc);
            if (desc.Name.StartsWith("["))
                aHandles.Add(desc);
            aReader.ReadBytes(8 + 1); // serialVersionUID, flags
            int fields = ReadShort(aReader);
            for (int i = 0; i < fields; i++)
            {
                char type = (char)aReader.ReadByte();
                aReader.ReadBytes(ReadShort(aReader)); // field name
                if (type == 'L' || type == '[')
                    ReadContent(aReader, aReader.ReadByte(), aHandles); // field class name
                desc.FieldTypes.Add(type);
            }
            if (aReader.ReadByte() != TC_ENDBLOCKDATA || aReader.ReadByte() != TC_NULL)
                throw new InvalidDataException("Class annotations or a superclass are not expected in " + desc.Name);
            return desc;
        }

        /// <summary>Writes the items (string or byte[], at most one byte[]) as a Java object stream.</summary>
        public static byte[] Write(params object[] aItems)
        {
            MemoryStream output = new MemoryStream();
            output.Write(Magic, 0, Magic.Length);
            foreach (object item in aItems)
            {
                if (item is string text)
                {
                    byte[] bytes = Encoding.UTF8.GetBytes(text);
                    output.WriteByte(TC_STRING);
                    // Only the low two bytes of the length are written, whereas Java writes texts
                    // over 65535 bytes as TC_LONGSTRING with an eight-byte length.
                    WriteBigEndian(output, bytes.Length, 2);
                    output.Write(bytes, 0, bytes.Length);
                }
                else if (item is byte[] array)
                {
                    output.WriteByte(TC_ARRAY);
                    output.WriteByte(TC_CLASSDESC);
                    WriteBigEndian(output, 2, 2);
                    output.Write(Encoding.ASCII.GetBytes("[B"), 0, 2);
                    output.Write(ByteArraySuid, 0, ByteArraySuid.Length);
                    output.WriteByte(0x02); // serializable
                    WriteBigEndian(output, 0, 2);
                    output.WriteByte(TC_ENDBLOCKDATA);
                    output.WriteByte(TC_NULL);
                    WriteBigEndian(output, array.Length, 4);
                    output.Write(array, 0, array.Length);
                }
                else
                    output.WriteByte(TC_NULL);
            }
            return output.ToArray();
        }

        private static int ReadShort(BinaryReader aReader)
        {
            byte[] b = aReader.ReadBytes(2);
            return (b[0] << 8) | b[1];
        }

        private static int ReadInt(BinaryReader aReader)
        {
            byte[] b = aReader.ReadBytes(4);
            return (b[0] << 24) | (b[1] << 16) | (b[2] << 8) | b[3];
        }

        private static void WriteBigEndian(Stream aStream, int aValue, int aLength)
        {
            for (int i = aLength - 1; i >= 0; i--)
                aStream.WriteByte((byte)(aValue >> (8 * i)));
        }
    }
}
