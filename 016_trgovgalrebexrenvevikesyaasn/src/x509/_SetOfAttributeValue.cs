using System.IO;
using System.Collections;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.x509
{
	/// <summary>
	/// SET OF AttributeValue: the values of an Attribute, each kept as an open type.
	/// </summary>
	public class _SetOfAttributeValue : Asn1Type
	{
		public Asn1OpenType[] elements;

		static _SetOfAttributeValue()
		{
			SetKey2(_ExplicitValues._rtkey);
		}

		public _SetOfAttributeValue()
		{
			elements = null;
		}

		public _SetOfAttributeValue(int numRecords)
		{
			elements = new Asn1OpenType[numRecords];
		}

		public _SetOfAttributeValue(Asn1OpenType[] elements_)
		{
			elements = elements_;
		}

		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			int len = explicitTagging ? MatchTag(buffer, Asn1Tag.SET) : implicitLength;

			ArrayList list = new ArrayList();
			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, len);
			Asn1OpenType element;

			// Each element reads its own tag until the enclosing length runs out.
			while (!context.Expired())
			{
				element = new Asn1OpenType();
				element.Decode(buffer, true, 0);
				list.Add(element);
			}

			elements = new Asn1OpenType[list.Count];
			Asn1Util.ToArray(list, elements);
		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int totalSize = 0;

			// DER orders the members of a SET OF by their encodings: each one is encoded into a
			// scratch buffer, the encodings are sorted, and then written to the caller's buffer.
			Asn1BerEncodeBuffer origbuffer = buffer;
			buffer = new Asn1DerEncodeBuffer();
			Asn1OctetString[] orderedStrings = new Asn1OctetString[elements.Length];
			for (int i = elements.Length - 1; i >= 0; i--)
			{
				totalSize += elements[i].Encode(buffer, true);
				orderedStrings[i] = new Asn1OctetString(buffer.MsgCopy);
				buffer.Reset();
			}
			buffer = origbuffer;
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
			_SetOfAttributeValue other = obj as _SetOfAttributeValue;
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
