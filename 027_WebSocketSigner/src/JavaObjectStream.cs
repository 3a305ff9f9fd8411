/*
 * Reads and writes a small subset of the Java object serialization stream format over a
 * caller-supplied Stream. The constructor either checks or writes the four-byte stream header, and
 * that must happen before any other call. After that, Read decodes strings, byte arrays and
 * one-field holder objects into an object[], and the Write methods emit those same shapes.
 * Multi-byte numbers pass through big-endian get/put helpers, and reads share one 2048-byte buf,
 * so calls on one instance must not overlap. The handles list lives across calls: writers add
 * entries as they emit descriptors and values, and turn an entry's list position into a
 * back-reference, so one instance should serve one stream from its header on.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
namespace WebSocketSigner
{
    /// <summary>
    /// An instance is bound to one stream direction, chosen by the constructor's read flag, and
    /// keeps the handle list for that stream only.
    /// </summary>
    public class JavaObjectStream
    {
        //We know these byte sequences are ascii
        static int _serialVersionUIDLength = 8;
        /// <summary>
        /// Written as the single flags byte of every class descriptor this class emits.
        /// </summary>
        static int _flag = 2;
        /// <summary>
        /// Added to a handles index to form the wire handle of a TC_REFERENCE. For example, index 3
        /// gives 8257539, which putInt writes as 00 7E 00 03.
        /// </summary>
        static int _baseWireHandle = 8257536;
        /// <summary>
        /// Field type code written for the one field of the byte-array holder descriptor.
        /// </summary>
        static byte _arrayTypeCode = 0x5b;
        /// <summary>
        /// Field type code written for the one field of the object holder descriptor. When
        /// ReadHolder meets this code, it takes its isArray branch.
        /// </summary>
        static byte _objectTypeCode = 0x4c;
        /// <summary>
        /// Field names and type strings below are length-prefixed by putShort when written, so each
        /// must stay shorter than 32768 bytes.
        /// </summary>
        static byte[] _byteArrayFieldName = new byte[] { 0x62, 0x79, 0x74, 0x65, 0x73 };
        static byte[] _byteArrayTypeString = new byte[] { 0x5b, 0x42 };
        static byte[] _objectFieldName = new byte[] { 0x6f, 0x62, 0x6a, 0x65, 0x63, 0x74 };
        static byte[] _objectTypeString = new byte[] { 0x4c, 0x6a, 0x61, 0x76, 0x61, 0x2f, 0x6c, 0x61, 0x6e, 0x67, 0x2f, 0x4f, 0x62, 0x6a, 0x65, 0x63, 0x74, 0x3b };
        /// <summary>
        /// Every stream starts with these four bytes. The constructor checks them when reading and
        /// emits them when writing.
        /// </summary>
        static byte[] _objectStreamStartBytes = new byte[] { 0xac, 0xed, 0x00, 0x05 };
        static readonly byte TC_OBJECT = 0x73;
        static readonly byte TC_STRING = 0x74;
        static readonly byte TC_ARRAY = 0x75;
        static readonly byte TC_CLASSDESC = 0x72;
        static readonly byte TC_ENDBLOCKDATA = 0x78;
        static readonly byte TC_NULL = 0x70;
        static readonly byte TC_REFERENCE = 0x71;
        /// <summary>
        /// Emitted as the serial version UID of the byte-array class descriptor. The sbyte values
        /// are reinterpreted as bytes when written.
        /// </summary>
        static sbyte[] _byteArraySerialVersionUID = new sbyte[] { -84, -13, 23, -8, 6, 8, 84, -32 };
        /// <summary>
        /// Class-name bytes for the byte-array holder descriptor. They also serve as that
        /// descriptor's key in handles.
        /// </summary>
        static byte[] _byteArrayHolder = new byte[] {
            0x74, 0x72, 0x2e, 0x63, 0x6f, 0x6d, 0x2e, 0x63, 0x73, 0x2e, 0x65, 0x79,
            0x65, 0x6b, 0x73, 0x2e, 0x73, 0x65, 0x63, 0x75, 0x72, 0x69, 0x74, 0x79,
            0x2e, 0x65, 0x73, 0x69, 0x67, 0x6e, 0x2e, 0x42, 0x79, 0x74, 0x65, 0x41,
            0x72, 0x72, 0x61, 0x79
        };
        /// <summary>
        /// Class-name bytes for holder type 1 in WriteObject, and the default whenever holderType
        /// is not 2.
        /// </summary>
        static byte[] _objectHolder1 = new byte[] {
            0x74, 0x72, 0x2e, 0x63, 0x6f, 0x6d, 0x2e, 0x63, 0x73, 0x2e, 0x65, 0x79,
            0x65, 0x6b, 0x73, 0x2e, 0x73, 0x65, 0x63, 0x75, 0x72, 0x69, 0x74, 0x79,
            0x2e, 0x65, 0x73, 0x69, 0x67, 0x6e, 0x2e, 0x4f, 0x62, 0x6a, 0x65, 0x63,
            0x74, 0x48, 0x6f, 0x6c, 0x64, 0x65, 0x72
        };
        /// <summary>
        /// Class-name bytes that WriteObject uses only when holderType is 2.
        /// </summary>
        static byte[] _objectHolder2 = new byte[] {
            0x74, 0x72, 0x2e, 0x63, 0x6f, 0x6d, 0x2e, 0x63, 0x73, 0x2e, 0x62, 0x61,
            0x73, 0x76, 0x75, 0x72, 0x75, 0x2e, 0x65, 0x73, 0x69, 0x67, 0x6e, 0x2e,
            0x4f, 0x62, 0x6a, 0x65, 0x63, 0x74, 0x48, 0x6f, 0x6c, 0x64, 0x65, 0x72
        };
        /// <summary>
        /// Bounds the chunk size of ReadString and ReadbyteArray. It is also the largest name
        /// ReadHolder can read into buf.
        /// </summary>
        static readonly int bufLength = 2048;
        private System.IO.Stream response;
        private byte[] buf = new byte[bufLength];
        /// <summary>
        /// Entries are matched by exact string equality through IndexOf, so a duplicate value
        /// resolves to its first position.
        /// </summary>
        private List<string> handles = new List<string>();
        /// <summary>
        /// A null stream throws before any I/O. With read true, the header is consumed and checked;
        /// otherwise it is written at once.
        /// </summary>
        public JavaObjectStream(System.IO.Stream stream, bool read)
        {
            response = stream ?? throw new ArgumentNullException("stream");

            if (read)
            {
                // ReadExactly throws EndOfStreamException if the stream ends inside the header, so
                // a short stream never reaches the comparison.
                ReadExactly(response, buf, 0, _objectStreamStartBytes.Length);
                for (int i = 0; i < _objectStreamStartBytes.Length; i++)
                {
                    if (buf[i] != _objectStreamStartBytes[i])
                    {
                        // Both byte runs are formatted as hex pairs such as AC-ED-00-05, so the
                        // message shows exactly what arrived.
                        string actual = BitConverter.ToString(buf, 0, _objectStreamStartBytes.Length);
                        string expected = BitConverter.ToString(_objectStreamStartBytes);
                        throw new InvalidDataException("Unexpected stream header. Expected " + expected + ", got " + actual);
                    }
                }
            }
            else
            {
                response.Write(_objectStreamStartBytes, 0, _objectStreamStartBytes.Length);
                // Flushing here puts the header on the wire even if nothing else is written yet.
                response.Flush();
            }
        }
        /// <summary>
        /// Stream.Read may return fewer bytes than asked, so it loops until count bytes are in
        /// place. A zero return means end of stream and throws, naming how many bytes were still
        /// missing.
        /// </summary>
        static void ReadExactly(System.IO.Stream s, byte[] buffer, int offset, int count)
        {
            int read = 0;
            while (read < count)
            {
                int bytes = s.Read(buffer, offset + read, count - read);
                if (bytes <= 0)
                {
                    throw new EndOfStreamException(string.Format("End of stream reached with {0} bytes left to read", count - read));
                }
                read += bytes;
            }
        }
        /// <summary>
        /// Big-endian: the bytes {0x01, 0x02} give 0x0102 = 258. Values of 0x8000 and above come
        /// out negative, so callers mask with 0xFFFF for unsigned lengths.
        /// </summary>
        private static short getShort(byte[] b, int off)
        {
            return (short)(((b[off + 1] & 0xFF) + ((b[off + 0] & 0xFF) << 8)));
        }
        /// <summary>
        /// Eight bytes, most significant first; each byte is masked as a long so the shifts do not
        /// sign-extend.
        /// </summary>
        private static long getLong(byte[] b, int off)
        {
            return ((b[off + 7] & 0xFFL)
                    + ((b[off + 6] & 0xFFL) << 8) + ((b[off + 5] & 0xFFL) << 16)
                    + ((b[off + 4] & 0xFFL) << 24) + ((b[off + 3] & 0xFFL) << 32)
                    + ((b[off + 2] & 0xFFL) << 40) + ((b[off + 1] & 0xFFL) << 48) + ((b[off + 0] & 0xFFL) << 56));
        }
        /// <summary>
        /// Four bytes, most significant first, so {0x00, 0x00, 0x01, 0x00} gives 256.
        /// </summary>
        private static int getInt(byte[] b, int off)
        {
            return ((b[off + 3] & 0xFF)
                    + ((b[off + 2] & 0xFF) << 8) + ((b[off + 1] & 0xFF) << 16)
                    + ((b[off + 0] & 0xFF) << 24));
        }
        /// <summary>
        /// Loops one tag byte at a time until Read returns 0, adding a string or byte[] per
        /// recognised record in stream order. Any other tag byte is dropped and the loop moves to
        /// the next byte.
        /// </summary>
        public object[] Read()
        {
            List<object> rslt = new List<object>();
            while (response.CanRead)
            {
                int n = response.Read(buf, 0, 1);
                if (n == 0)
                {
                    break;
                }
                if (buf[0] == TC_STRING)
                {
                    string newStr = ReadString();
                    rslt.Add(newStr);
                }
                else if (buf[0] == TC_OBJECT)
                {
                    // A new object is followed by either a fresh class descriptor, parsed by
                    // ReadHolder, or a back-reference to one seen earlier.
                    int tc = response.ReadByte();
                    if (tc == TC_CLASSDESC)
                    {
                        var obj = ReadHolder();
                        rslt.Add(obj);
                    }
                    else if (tc == TC_REFERENCE)
                    {
                        // The handle is computed relative to _baseWireHandle, but only the record
                        // that follows decides what is added to the result.
                        response.Read(buf, 0, 4);
                        //handle numbering
                        int refHandle = getInt(buf, 0) - _baseWireHandle;

                        // read type String
                        int type = response.ReadByte();
                        // After the reference, a string value is read directly, and an array is
                        // read after its own descriptor bytes are skipped.
                        if (type == TC_STRING)
                        {
                            string newStr = ReadString();
                            rslt.Add(newStr);
                        }
                        else if (type == TC_ARRAY)
                        {
                            response.ReadByte();//class desc
                            response.Read(buf, 0, 4);//assume always ctor first	

                            var bytes = ReadbyteArray();
                            rslt.Add(bytes);
                        }
                    }
                }
                else if (buf[0] == TC_ARRAY)
                {
                    // A top-level array skips one byte and then 17 descriptor bytes unchecked,
                    // before the length-prefixed content.
                    response.ReadByte();//class desc
                    response.Read(buf, 0, 17);//assume always ctor first					

                    var bytes = ReadbyteArray();
                    rslt.Add(bytes);
                }
            }

            // Returns an empty array when the stream ends before any recognised record.
            return rslt.ToArray();
        }

        /// <summary>
        /// Reads a two-byte unsigned length and then that many bytes as UTF-8. A length of 5000 is
        /// read in chunks of 2048, 2048 and 904 through buf.
        /// </summary>
        string ReadString()
        {
            String newStr;
            response.Read(buf, 0, 2);
            // Masking after getShort keeps lengths from 32768 to 65535 positive, so they are not
            // negative.
            ushort l = (ushort)(getShort(buf, 0) & 0xFFFF);

            byte[] s = new byte[l];
            int n = 0, read = 0;
            while (n < l)
            {
                if ((l - n) > buf.Length)
                {
                    read = buf.Length;
                }
                else
                {
                    read = l - n;
                }

                ReadExactly(response, buf, 0, read);
                Buffer.BlockCopy(buf, 0, s, n, read);
                n += read;
            }
            newStr = Encoding.UTF8.GetString(s);
            return newStr;
        }

        /// <summary>
        /// Parses a class descriptor with one field and returns that field's value. The
        /// descriptor's class name goes into handles.
        /// </summary>
        object ReadHolder()
        {
            response.Read(buf, 0, 2);
            ushort l = (ushort)(getShort(buf, 0) & 0xFFFF);
            byte[] bytStr = new byte[l];
            ReadExactly(response, bytStr, 0, l);
            // The serial version UID is skipped without being checked.
            response.Read(buf, 0, _serialVersionUIDLength);
            handles.Add(Encoding.UTF8.GetString(bytStr));
            byte flags = (byte)response.ReadByte();
            response.Read(buf, 0, 2);//number of items
            byte itemType = (byte)response.ReadByte();
            // The field's type code picks the layout. _objectTypeCode leads to a string or a raw
            // array value; any other code leads to a nested descriptor.
            bool isArray = itemType == _objectTypeCode;
            response.Read(buf, 0, 2);
            l = (ushort)(getShort(buf, 0) & 0xFFFF);
            ReadExactly(response, buf, 0, l);//Field name
            response.ReadByte();
            response.Read(buf, 0, 2);
            //read class name
            l = (ushort)(getShort(buf, 0) & 0xFFFF);
            ReadExactly(response, buf, 0, l);//Field name
            response.ReadByte();//end block data tag
            response.ReadByte();//null			

            if (isArray)
            {
                //Byte[]
                //read the class linking? bytes
                byte tc = (byte)response.ReadByte();//tc_string 

                // The tag byte read above is consumed either way: TC_STRING returns a string, and
                // any other value is treated as a length-prefixed byte array.
                if (tc == TC_STRING)
                {
                    return ReadString();
                }

                return ReadbyteArray();
            }

            //new holder
            flags = (byte)response.ReadByte();

            // The nested path reads the tag byte but does not check it, then parses a second class
            // name, skips its UID, flags and field count, and finally reads the byte array.
            byte tc1 = (byte)response.ReadByte();//tc? 
            response.Read(buf, 0, 2);
            l = (ushort)(getShort(buf, 0) & 0xFFFF);
            bytStr = new byte[l];
            ReadExactly(response, buf, 0, l);
            Buffer.BlockCopy(buf, 0, bytStr, 0, l);
            // The nested class name is also recorded, so handles grows by two entries on this
            // path.
            handles.Add(Encoding.UTF8.GetString(bytStr));
            response.Read(buf, 0, _serialVersionUIDLength);
            flags = (byte)response.ReadByte();
            response.Read(buf, 0, 2);
            response.ReadByte();//end block
            response.ReadByte();//class anchestor class name end
            // The two bytes after the field count are the end-block and null-superclass markers,
            // skipped unchecked before the value.
            return ReadbyteArray();
        }

        /// <summary>
        /// Reads a four-byte big-endian length and then exactly that many bytes. A length of 0
        /// returns an empty array.
        /// </summary>
        byte[] ReadbyteArray()
        {
            response.Read(buf, 0, 4);
            // A negative size (top bit set) throws InvalidDataException before any allocation.
            int size = getInt(buf, 0);
            if (size < 0)
            {
                throw new InvalidDataException("Invalid byte array length " + size);
            }
            // Initial capacity is capped at bufLength, so a large declared size does not reserve
            // memory before bytes arrive.
            using (MemoryStream rslt = new MemoryStream(Math.Min(size, bufLength)))
            {
                int remaining = size;
                while (remaining > 0)
                {
                    int count = Math.Min(remaining, buf.Length);
                    // Each pass reads at most 2048 bytes, and a zero read throws with the count
                    // still owed.
                    int read = response.Read(buf, 0, count);
                    if (read <= 0)
                    {
                        throw new EndOfStreamException(string.Format("End of stream reached with {0} bytes left to read", remaining));
                    }
                    rslt.Write(buf, 0, read);
                    remaining -= read;
                }
                return rslt.ToArray();
            }
        }

        /// <summary>
        /// Encodes as UTF-8 first, so the length prefix counts bytes, not characters.
        /// </summary>
        public void WriteString(string str)
        {
            WriteString(Encoding.UTF8.GetBytes(str));
        }

        /// <summary>
        /// Writes TC_STRING, a two-byte length and the raw bytes. Each call adds one handles entry,
        /// even for a repeated string.
        /// </summary>
        public void WriteString(byte[] str)
        {
            response.Write(new byte[] { TC_STRING }, 0, 1);
            byte[] by = new byte[2];
            // The length is cast to short, so it must stay below 32768 bytes for the prefix to
            // read back as the true length.
            putShort(by, 0, (short)str.Length);
            response.Write(by, 0, by.Length);
            response.Write(str, 0, str.Length);
            handles.Add(Encoding.UTF8.GetString(str));
        }

        /// <summary>
        /// Writes TC_ARRAY, then either a new class descriptor or a reference to the earlier one,
        /// then a four-byte length and the bytes.
        /// </summary>
        public void WriteByteArray(byte[] str)
        {
            byte[] by = new byte[2];
            //new byte array
            response.Write(new byte[] { TC_ARRAY }, 0, 1);
            // The marker entry made of the type string plus CL exists only after the first array
            // descriptor is written. Its position is the handle reused for later arrays.
            int hashcode = handles.IndexOf(Encoding.UTF8.GetString(_byteArrayTypeString) + "CL");
            //if previously used get handle
            if (hashcode > -1)
            {
                //following old class desc
                response.Write(new byte[] { TC_REFERENCE }, 0, 1);
                by = new byte[4];
                putInt(by, 0, _baseWireHandle + hashcode);
                response.Write(by, 0, by.Length);
            }
            else
            {
                // The first array descriptor is written in full: the type string, the UID, _flag,
                // zero fields, end-block and null superclass.
                response.Write(new byte[] { TC_CLASSDESC }, 0, 1);
                putShort(by, 0, (short)_byteArrayTypeString.Length);
                response.Write(by, 0, by.Length);
                response.Write(_byteArrayTypeString, 0, _byteArrayTypeString.Length);
                handles.Add(Encoding.UTF8.GetString(_byteArrayTypeString));
                handles.Add(Encoding.UTF8.GetString(_byteArrayTypeString) + "CL");
                response.Write((byte[])(object)_byteArraySerialVersionUID, 0, _byteArraySerialVersionUID.Length);
                response.Write(new byte[] { (byte)(_flag) }, 0, 1);
                by = new byte[2];
                putShort(by, 0, 0);
                response.Write(by, 0, by.Length);
                response.Write(new byte[] { TC_ENDBLOCKDATA }, 0, 1);
                response.Write(new byte[] { TC_NULL }, 0, 1);
            }

            by = new byte[4];
            // Unlike strings, array length is a four-byte int, so arrays are not capped at 32767
            // bytes.
            putInt(by, 0, str.Length);
            response.Write(by, 0, by.Length);
            response.Write(str, 0, str.Length);
            // Each array adds one entry, prefixed so it does not collide with string entries of
            // the same text.
            handles.Add("[B" + Encoding.UTF8.GetString(str));
        }

        /// <summary>
        /// Write ObjectHolder type objects. 
        /// type1 : tr.com.cs.eyeks.security.esign.ObjectHolder 
        /// type2 : tr.com.cs.basvuru.esign.ObjectHolder 
        /// </summary>
        public void WriteObject(string str, int holderType = 2)
        {
            // new object
            response.Write(new byte[] { TC_OBJECT }, 0, 1);
            // new class desc - because we are serializing only one type in each stream
            // classname object holder
            byte[] objectClassHolder = _objectHolder1;
            // Only 2 selects _objectHolder2; every other value, including 1, keeps _objectHolder1.
            if (holderType == 2)
            { // our assumption is that if user does not supply 1 it will be 2
                objectClassHolder = _objectHolder2;
            }
            byte[] by = new byte[2];
            // A holder class already written in this stream is sent as a reference to its first
            // handles position instead of a full descriptor.
            int hashcode = handles.IndexOf(Encoding.UTF8.GetString(objectClassHolder));
            //if previously used get handle
            if (hashcode > -1)
            {
                //following old class desc
                response.Write(new byte[] { TC_REFERENCE }, 0, 1);
                by = new byte[4];
                // Example: if the class name was the first entry, index 0, the handle written is
                // 8257536.
                putInt(by, 0, _baseWireHandle + hashcode);
                response.Write(by, 0, by.Length);
            }
            else
            {
                // The descriptor declares one field named by _objectFieldName, with UID 1, and
                // ends with TC_ENDBLOCKDATA and TC_NULL (no superclass).
                response.Write(new byte[] { TC_CLASSDESC }, 0, 1);
                putShort(by, 0, (short)objectClassHolder.Length);
                response.Write(by, 0, by.Length);
                response.Write(objectClassHolder, 0, objectClassHolder.Length);
                handles.Add(Encoding.UTF8.GetString(objectClassHolder));
                //sub SerialVersionID
                by = new byte[_serialVersionUIDLength];
                // putLong(1) yields seven zero bytes followed by 01.
                putLong(by, 0, 1);
                response.Write(by, 0, by.Length);
                //write flags (1 sub class)
                response.Write(new byte[] { (byte)(_flag) }, 0, 1);

                //Field Count X1 as of now
                by = new byte[2];
                putShort(by, 0, 1);
                response.Write(by, 0, by.Length);
                //tc_object for next string
                response.Write(new byte[] { _objectTypeCode }, 0, 1);
                by = new byte[2];
                putShort(by, 0, (short)_objectFieldName.Length);
                response.Write(by, 0, by.Length);
                response.Write(_objectFieldName, 0, _objectFieldName.Length);
                //string type info
                WriteString(_objectTypeString);
                response.Write(new byte[] { TC_ENDBLOCKDATA }, 0, 1);
                response.Write(new byte[] { TC_NULL }, 0, 1);
            }

            // The field value follows the descriptor as a plain TC_STRING record, so it adds its
            // own handles entry.
            WriteString(str);
        }

        /// <summary>
        /// Same layout as WriteObject, but it uses the byte-array holder class and an array-typed
        /// field, and the value is written by WriteByteArray.
        /// </summary>
        public void WriteByte(byte[] bytes)
        {
            response.Write(new byte[] { TC_OBJECT }, 0, 1);

            byte[] by = new byte[2];
            // When this descriptor is written a second time, it becomes a TC_REFERENCE.
            int hashcode = handles.IndexOf(Encoding.UTF8.GetString(_byteArrayHolder));
            //if previously used get handle
            if (hashcode > -1)
            {
                //following old class desc
                response.Write(new byte[] { TC_REFERENCE }, 0, 1);
                by = new byte[4];
                putInt(by, 0, _baseWireHandle + hashcode);
                response.Write(by, 0, by.Length);
            }
            else
            {
                response.Write(new byte[] { TC_CLASSDESC }, 0, 1);
                putShort(by, 0, (short)_byteArrayHolder.Length);
                response.Write(by, 0, by.Length);
                response.Write(_byteArrayHolder, 0, _byteArrayHolder.Length);
                handles.Add(Encoding.UTF8.GetString(_byteArrayHolder));
                //sub SerialVersionID
                by = new byte[_serialVersionUIDLength];
                putLong(by, 0, 1);
                response.Write(by, 0, by.Length);
                //write flags (1 sub class)
                response.Write(new byte[] { (byte)(_flag) }, 0, 1);

                //Field Count X1 as of now
                by = new byte[2];
                putShort(by, 0, 1);
                response.Write(by, 0, by.Length);
                //tc_object for next string
                response.Write(new byte[] { _arrayTypeCode }, 0, 1);
                by = new byte[2];
                putShort(by, 0, (short)_byteArrayFieldName.Length);
                response.Write(by, 0, by.Length);
                response.Write(_byteArrayFieldName, 0, _byteArrayFieldName.Length);
                //string type info
                WriteString(_byteArrayTypeString);
                response.Write(new byte[] { TC_ENDBLOCKDATA }, 0, 1);
                response.Write(new byte[] { TC_NULL }, 0, 1);
            }

            // WriteByteArray also writes or references the array class descriptor, so the first
            // call emits two descriptors.
            WriteByteArray(bytes);
        }


        /// <summary>
        /// Big-endian: 258 is stored as {0x01, 0x02}. Only the low 16 bits are kept.
        /// </summary>
        private static void putShort(byte[] b, int off, short val)
        {
            b[off + 1] = (byte)(val);
            b[off + 0] = (byte)((short)val >> 8);
        }

        /// <summary>
        /// Most significant byte first, the inverse of getInt.
        /// </summary>
        private static void putInt(byte[] b, int off, int val)
        {
            b[off + 3] = (byte)(val);
            b[off + 2] = (byte)(val >> 8);
            b[off + 1] = (byte)(val >> 16);
            b[off + 0] = (byte)(val >> 24);
        }

        /// <summary>
        /// Most significant byte first, the inverse of getLong.
        /// </summary>
        private static void putLong(byte[] b, int off, long val)
        {
            b[off + 7] = (byte)(val);
            b[off + 6] = (byte)(val >> 8);
            b[off + 5] = (byte)(val >> 16);
            b[off + 4] = (byte)(val >> 24);
            b[off + 3] = (byte)(val >> 32);
            b[off + 2] = (byte)(val >> 40);
            b[off + 1] = (byte)(val >> 48);
            b[off + 0] = (byte)(val >> 56);
        }

        /// <summary>
        /// Closes the underlying stream, so the instance cannot be used afterwards.
        /// </summary>
        public void Close()
        {
            response.Close();
        }
        /// <summary>
        /// Pushes buffered output after writes; the constructor flushes only the header.
        /// </summary>
        public void Flush()
        {
            response.Flush();
        }
    }
}
