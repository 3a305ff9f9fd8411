/*
 * Holds a SEQUENCE OF InfoTypeAndValue entries and converts it to and from BER through the
 * runtime's decode and encode buffers. Decode reads entries one at a time until the SEQUENCE
 * content is used up, collects them in a list and then copies them into elements. Encode walks
 * elements from last to first, then can prefix the SEQUENCE tag and total length. Print writes
 * each entry under an indexed name.
 */
using Com.Objsys.Asn1.Runtime;
using System.IO;

namespace tr.gov.galrebex.renvevik.esya.asn.cmp
{
	public class GenMsgContent : Asn1Type
	{
		public InfoTypeAndValue[] elements;

		static GenMsgContent()
		{
			// Runs once before the type is first used and hands the shared runtime key to the base
			// class.
			Com.Objsys.Asn1.Runtime.Asn1Type.SetKey2(_cmpValues._rtkey);
		}

		public GenMsgContent()
			: base()
		{
			elements = null;
		}

		/// <summary>
		/// Creates numRecords null slots, and each slot must be filled before Encode, which calls
		/// Encode on every entry.
		/// </summary>
		public GenMsgContent(int numRecords)
			: base()
		{
			elements = new InfoTypeAndValue[numRecords];
		}

		public GenMsgContent(InfoTypeAndValue[] elements_)
			: base()
		{
			elements = elements_;
		}

		/// <summary>
		/// Throws NullReferenceException while elements is still null, as it is after the default
		/// constructor.
		/// </summary>
		public int getLength()
		{
			return elements.Length;
		}

		public override void Decode(Com.Objsys.Asn1.Runtime.Asn1BerDecodeBuffer buffer
			, bool explicitTagging, int implicitLength)
		{
			int decodeLength;
			// With explicit tagging the universal SEQUENCE tag must come next and its length is
			// read from the buffer; otherwise the caller has already read the tag and passes in
			// the content length.
			decodeLength = explicitTagging ? MatchTag(buffer, Com.Objsys.Asn1.Runtime.Asn1Tag
				.SEQUENCE) : implicitLength;
			System.Collections.ArrayList collection_ = new System.Collections.ArrayList();
			Com.Objsys.Asn1.Runtime.Asn1BerDecodeContext context = new Com.Objsys.Asn1.Runtime.Asn1BerDecodeContext
				(buffer, decodeLength);
			InfoTypeAndValue element;
			int i__ = 0;
			// The context expires once decodeLength bytes have been read, so an empty SEQUENCE
			// gives a zero-length array rather than null.
			while (!context.Expired())
			{
				element = new InfoTypeAndValue();
				element.Decode(buffer, true, i__);
				collection_.Add(element);
			}
			elements = new InfoTypeAndValue[collection_.Count];
			System.Collections.ArrayList srcArray__ = collection_;
			object[] dstArray__ = elements;
			Com.Objsys.Asn1.Runtime.Asn1Util.ToArray(srcArray__, dstArray__);
		}

		public override int Encode(Com.Objsys.Asn1.Runtime.Asn1BerEncodeBuffer buffer, bool
			 explicitTagging)
		{
			int encodeLength = 0;
			int encodedLength;
			// The buffer takes each encoding in front of what it already holds, so for entries A
			// and B it writes B first and the finished bytes read A, B.
			for (int i__ = elements.Length - 1; i__ >= 0; i__--)
			{
				encodedLength = elements[i__].Encode(buffer, true);
				encodeLength += encodedLength;
			}
			if (explicitTagging)
			{
				// The header comes last because the length, for example 10 content bytes, is known
				// only now; the returned count includes the header bytes.
				encodeLength += buffer.EncodeTagAndLength(Com.Objsys.Asn1.Runtime.Asn1Tag.SEQUENCE
					, encodeLength);
			}
			return encodeLength;
		}

		public override void Print(TextWriter _out, string _varName, int _level)
		{
			if (elements != null)
			{
				string tmpStr__;
				for (int i__ = 0; i__ < elements.Length; i__++)
				{
					tmpStr__ = _varName + "[" + i__.ToString() + "]";
					elements[i__].Print(_out, tmpStr__, _level);
				}
			}
		}
	}
}
