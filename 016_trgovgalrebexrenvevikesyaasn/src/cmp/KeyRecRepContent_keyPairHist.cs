/*
 * Holds the key-pair history of KeyRecRepContent: a SEQUENCE OF CertifiedKeyPair inside context
 * tag [2] that needs at least one entry. Decode matches [2] under explicit tagging, always matches
 * the inner SEQUENCE, decodes pairs until that length is consumed and then throws on an empty
 * list. Encode first enforces the same minimum, writes the pairs last to first, and then adds the
 * SEQUENCE header. With explicit tagging it also adds the [2] header. Print names each pair by
 * index.
 */
using Com.Objsys.Asn1.Runtime;
using System.IO;

namespace tr.gov.galrebex.renvevik.esya.asn.cmp
{
	public class KeyRecRepContent_keyPairHist : Asn1Type
	{
		/// <summary>
		/// Constructed context-specific tag [2] (class 128, form 32, number 2), set in the static
		/// constructor.
		/// </summary>
		public static readonly Com.Objsys.Asn1.Runtime.Asn1Tag _TAG;

		public CertifiedKeyPair[] elements;

		static KeyRecRepContent_keyPairHist()
		{
			_TAG = new Com.Objsys.Asn1.Runtime.Asn1Tag(128, 32, 2);
			Com.Objsys.Asn1.Runtime.Asn1Type.SetKey2(_cmpValues._rtkey);
		}

		public KeyRecRepContent_keyPairHist()
			: base()
		{
			elements = null;
		}

		/// <summary>
		/// Slots start null and must all be assigned before Encode, which calls Encode on each.
		/// </summary>
		public KeyRecRepContent_keyPairHist(int numRecords)
			: base()
		{
			elements = new CertifiedKeyPair[numRecords];
		}

		public KeyRecRepContent_keyPairHist(CertifiedKeyPair[] elements_)
			: base()
		{
			elements = elements_;
		}

		public int getLength()
		{
			return elements.Length;
		}

		public override void Decode(Com.Objsys.Asn1.Runtime.Asn1BerDecodeBuffer buffer
			, bool explicitTagging, int implicitLength)
		{
			int decodeLength;
			// The [2] tag is read only under explicit tagging, but the SEQUENCE tag on the next
			// line is matched in both cases.
			decodeLength = explicitTagging ? MatchTag(buffer, _TAG) : implicitLength;
			decodeLength = MatchTag(buffer, Com.Objsys.Asn1.Runtime.Asn1Tag.SEQUENCE);
			System.Collections.ArrayList collection_ = new System.Collections.ArrayList();
			Com.Objsys.Asn1.Runtime.Asn1BerDecodeContext context = new Com.Objsys.Asn1.Runtime.Asn1BerDecodeContext
				(buffer, decodeLength);
			CertifiedKeyPair element;
			int i__ = 0;
			// Decodes CertifiedKeyPair values one after another until the SEQUENCE length is
			// exhausted.
			while (!context.Expired())
			{
				element = new CertifiedKeyPair();
				element.Decode(buffer, true, i__);
				collection_.Add(element);
			}
			elements = new CertifiedKeyPair[collection_.Count];
			System.Collections.ArrayList srcArray__ = collection_;
			object[] dstArray__ = elements;
			Com.Objsys.Asn1.Runtime.Asn1Util.ToArray(srcArray__, dstArray__);
			// Empty input decodes structurally but breaks the one-entry minimum, so
			// Asn1ConsVioException reports the count 0.
			if (elements.Length < 1)
			{
				throw new Com.Objsys.Asn1.Runtime.Asn1ConsVioException("elements", elements.Length
					);
			}
		}

		public override int Encode(Com.Objsys.Asn1.Runtime.Asn1BerEncodeBuffer buffer, bool
			 explicitTagging)
		{
			int encodeLength = 0;
			// Rejects an empty array before anything is written; a null array throws
			// NullReferenceException here instead.
			if (elements.Length < 1)
			{
				throw new Com.Objsys.Asn1.Runtime.Asn1ConsVioException("elements", elements.Length
					);
			}
			int encodedLength;
			// Reverse order for a buffer that prepends, so pairs come out in array order.
			for (int i__ = elements.Length - 1; i__ >= 0; i__--)
			{
				encodedLength = elements[i__].Encode(buffer, true);
				encodeLength += encodedLength;
			}
			encodeLength += buffer.EncodeTagAndLength(Com.Objsys.Asn1.Runtime.Asn1Tag.SEQUENCE
				, encodeLength);
			if (explicitTagging)
			{
				// The [2] header length covers the inner SEQUENCE header plus its content, for
				// example 2 + 120 = 122 bytes.
				encodeLength += buffer.EncodeTagAndLength(_TAG, encodeLength);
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
