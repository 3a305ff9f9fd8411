/*
 * Holds a SET OF Attribute with at least one entry and converts it to and from BER, with the
 * entries in DER order. Decode matches the SET tag when tagging is explicit and takes entries in
 * the order they arrive. Encode first encodes each entry alone into a scratch DER buffer, then
 * sorts those byte strings and writes them into the caller's buffer. Empty lists are rejected in
 * both directions.
 */
using System.IO;
using System.Collections;
using Com.Objsys.Asn1.Runtime;
using tr.gov.galrebex.renvevik.esya.asn.x509;

namespace tr.gov.galrebex.renvevik.esya.asn.cms
{
	/// <summary>
	/// AuthAttributes of RFC 5083: SET SIZE (1..MAX) OF Attribute.
	/// </summary>
	public class AuthAttributes : Asn1Type
	{
		public Attribute[] elements;

		static AuthAttributes()
		{
			SetKey2(_cmsValues._rtkey);
		}

		public AuthAttributes()
		{
			elements = null;
		}

		public AuthAttributes(int numRecords)
		{
			elements = new Attribute[numRecords];
		}

		public AuthAttributes(Attribute[] elements_)
		{
			elements = elements_;
		}

		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			// A SET tag is matched here, not SEQUENCE.
			int len = explicitTagging ? MatchTag(buffer, Asn1Tag.SET) : implicitLength;

			ArrayList list = new ArrayList();
			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, len);
			Attribute element;

			// Each element reads its own tag until the enclosing length runs out.
			while (!context.Expired())
			{
				element = new Attribute();
				element.Decode(buffer, true, 0);
				list.Add(element);
			}

			elements = new Attribute[list.Count];
			Asn1Util.ToArray(list, elements);
			// The decoded order is kept as received; no sorting is applied on input.
			if (elements.Length < 1)
				throw new Asn1ConsVioException(nameof(elements), elements.Length);
		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int totalSize = 0;

			// Checked before the scratch buffer is made, so an empty list writes nothing.
			if (elements.Length < 1)
				throw new Asn1ConsVioException(nameof(elements), elements.Length);
			// DER orders the members of a SET OF by their encodings: each one is encoded into a
			// scratch buffer, the encodings are sorted, and then written to the caller's buffer.
			Asn1BerEncodeBuffer origbuffer = buffer;
			buffer = new Asn1DerEncodeBuffer();
			Asn1OctetString[] orderedStrings = new Asn1OctetString[elements.Length];
			for (int i = elements.Length - 1; i >= 0; i--)
			{
				totalSize += elements[i].Encode(buffer, true);
				// Captures the bytes written so far. Reset comes next so that each slot holds the
				// encoding of exactly one element.
				orderedStrings[i] = new Asn1OctetString(buffer.MsgCopy);
				buffer.Reset();
			}
			// From here on, writes go to the caller's buffer again.
			buffer = origbuffer;
			// Uses the comparison Asn1OctetString supplies; only the encodings are reordered, and
			// the elements array keeps its order.
			System.Array.Sort(orderedStrings);
			for (int i = elements.Length - 1; i >= 0; i--)
				orderedStrings[i].Encode(buffer, false);

			if (explicitTagging)
				totalSize += buffer.EncodeTagAndLength(Asn1Tag.SET, totalSize);

			return totalSize;
		}

		public override bool Equals(object obj)
		{
			if (this == obj)
				return true;
			AuthAttributes other = obj as AuthAttributes;
			if (other == null)
				return false;
			if (elements == null || other.elements == null)
				return elements == other.elements;
			if (elements.Length != other.elements.Length)
				return false;
			for (int i = 0; i < elements.Length; i++)
				if (elements[i] == null ? other.elements[i] != null : !elements[i].Equals(other.elements[i]))
					return false;
			return true;
		}

		public override int GetHashCode()
		{
			int result = 1;
			if (elements != null)
				for (int i = 0; i < elements.Length; i++)
					if (elements[i] != null)
						result = 31 * result + elements[i].GetHashCode();
			return result;
		}

		public override void Print(TextWriter _out, string _varName, int _level)
		{
			if (elements != null)
			{
				for (int i = 0; i < elements.Length; i++)
					elements[i].Print(_out, _varName + "[" + i.ToString() + "]", _level);
			}
		}
	}
}
