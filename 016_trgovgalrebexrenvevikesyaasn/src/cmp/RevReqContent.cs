/*
 * Holds a SEQUENCE OF RevDetails and converts it to and from BER. Decode matches the SEQUENCE tag
 * when tagging is explicit and then decodes RevDetails entries until the enclosing length is
 * spent. Encode writes them and can prepend the SEQUENCE header. No count is enforced here: zero
 * entries decode to an empty array and encode as an empty SEQUENCE.
 */
using System.IO;
using System.Collections;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.cmp
{
	/// <summary>
	/// RevReqContent of RFC 4210: the revocation requests.
	/// </summary>
	public class RevReqContent : Asn1Type
	{
		/// <summary>
		/// Must be non-null with non-null entries before Encode; Print also calls each entry
		/// without a null check.
		/// </summary>
		public RevDetails[] elements;

		static RevReqContent()
		{
			SetKey2(_cmpValues._rtkey);
		}

		public RevReqContent()
		{
			elements = null;
		}

		public RevReqContent(int numRecords)
		{
			// Creates numRecords empty slots; the caller fills them.
			elements = new RevDetails[numRecords];
		}

		public RevReqContent(RevDetails[] elements_)
		{
			elements = elements_;
		}

		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			int len = explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;

			ArrayList list = new ArrayList();
			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, len);
			RevDetails element;

			// Each element reads its own tag until the enclosing length runs out.
			while (!context.Expired())
			{
				element = new RevDetails();
				element.Decode(buffer, true, 0);
				list.Add(element);
			}

			// An empty list is accepted here and yields a zero-length array.
			elements = new RevDetails[list.Count];
			Asn1Util.ToArray(list, elements);
		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int totalSize = 0;

			// Written last to first because the buffer grows backwards.
			for (int i = elements.Length - 1; i >= 0; i--)
				totalSize += elements[i].Encode(buffer, true);

			if (explicitTagging)
				totalSize += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalSize);

			return totalSize;
		}

		public override bool Equals(object obj)
		{
			if (this == obj)
				return true;
			RevReqContent other = obj as RevReqContent;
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
			// Entry hashes 5 and 7 give 31*(31*1+5)+7 = 1123; null entries are skipped.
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
