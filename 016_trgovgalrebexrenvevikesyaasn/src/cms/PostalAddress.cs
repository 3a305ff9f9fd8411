/*
 * Holds a SEQUENCE OF DirectoryString limited to between one and six entries and converts it to
 * and from BER. Decode gathers elements until the enclosing length is spent, and only then checks
 * the count, throwing a constraint violation for zero or more than six. Encode checks the same
 * range before writing anything, then writes the elements last to first into a buffer that fills
 * from the end. Equals and GetHashCode compare element by element, and Print lists each entry with
 * its index.
 */
using System.IO;
using System.Collections;
using Com.Objsys.Asn1.Runtime;
using tr.gov.galrebex.renvevik.esya.asn.x509;

namespace tr.gov.galrebex.renvevik.esya.asn.cms
{
	/// <summary>
	/// PostalAddress of RFC 5126: SEQUENCE SIZE (1..6) OF DirectoryString.
	/// </summary>
	public class PostalAddress : Asn1Type
	{
		public DirectoryString[] elements;

		static PostalAddress()
		{
			SetKey2(_cmsValues._rtkey);
		}

		public PostalAddress()
		{
			elements = null;
		}

		/// <summary>
		/// numRecords is not range-checked here. Encode will reject a count outside 1 to 6, and the
		/// null slots must be filled before Encode or Print.
		/// </summary>
		public PostalAddress(int numRecords)
		{
			elements = new DirectoryString[numRecords];
		}

		public PostalAddress(DirectoryString[] elements_)
		{
			elements = elements_;
		}

		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			int len = explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;

			ArrayList list = new ArrayList();
			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, len);
			DirectoryString element;

			// Each element reads its own tag until the enclosing length runs out.
			while (!context.Expired())
			{
				element = new DirectoryString();
				element.Decode(buffer, true, 0);
				list.Add(element);
			}

			elements = new DirectoryString[list.Count];
			Asn1Util.ToArray(list, elements);
			// Example: an empty SEQUENCE decodes to a zero-length array and throws here, and so
			// does a seventh entry. By this point elements has already been replaced by the
			// decoded array.
			if (elements.Length < 1 || elements.Length > 6)
				throw new Asn1ConsVioException(nameof(elements), elements.Length);
		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int totalSize = 0;

			// The check runs before the loop, so an out-of-range array writes nothing into the
			// buffer. A null array throws on the Length access instead.
			if (elements.Length < 1 || elements.Length > 6)
				throw new Asn1ConsVioException(nameof(elements), elements.Length);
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
			PostalAddress other = obj as PostalAddress;
			if (other == null)
				return false;
			// Two null arrays are equal. Otherwise the lengths must match and each pair of entries
			// must be equal, with null equal only to null.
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
				// Entries print at the caller's level, with names like "addr[0]", and no
				// surrounding braces.
				for (int i = 0; i < elements.Length; i++)
					elements[i].Print(_out, _varName + "[" + i.ToString() + "]", _level);
			}
		}
	}
}
