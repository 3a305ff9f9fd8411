/*
 * Holds a SEQUENCE OF PKIStatusInfo that must not be empty, and converts it to and from BER.
 * Decode matches the SEQUENCE tag when tagging is explicit, otherwise it uses the given length,
 * then decodes PKIStatusInfo entries until the enclosed bytes run out. Encode enforces the same
 * minimum of one before writing anything. Equals, GetHashCode and Print walk the array in index
 * order.
 */
using System.IO;
using System.Collections;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.cmp
{
	/// <summary>
	/// SEQUENCE SIZE (1..MAX) OF PKIStatusInfo.
	/// </summary>
	public class RevRepContent_status : Asn1Type
	{
		/// <summary>
		/// Null until a constructor or Decode sets it; Encode needs a non-null array of non-null
		/// entries.
		/// </summary>
		public PKIStatusInfo[] elements;

		static RevRepContent_status()
		{
			SetKey2(_cmpValues._rtkey);
		}

		public RevRepContent_status()
		{
			elements = null;
		}

		public RevRepContent_status(int numRecords)
		{
			// Slots start null and must be assigned before encoding.
			elements = new PKIStatusInfo[numRecords];
		}

		public RevRepContent_status(PKIStatusInfo[] elements_)
		{
			elements = elements_;
		}

		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			int len = explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;

			ArrayList list = new ArrayList();
			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, len);
			PKIStatusInfo element;

			// Each element reads its own tag until the enclosing length runs out.
			while (!context.Expired())
			{
				element = new PKIStatusInfo();
				element.Decode(buffer, true, 0);
				list.Add(element);
			}

			// An empty SEQUENCE still decodes and leaves an empty array behind before the size
			// exception is thrown.
			elements = new PKIStatusInfo[list.Count];
			Asn1Util.ToArray(list, elements);
			if (elements.Length < 1)
				throw new Asn1ConsVioException(nameof(elements), elements.Length);
		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int totalSize = 0;

			// Checked before anything is written, so a rejected list leaves the buffer untouched.
			if (elements.Length < 1)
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
			RevRepContent_status other = obj as RevRepContent_status;
			if (other == null)
				return false;
			// Two null arrays are equal; a null array never equals a non-null one, even an empty
			// one.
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
			// Null entries add nothing, so [null, X] hashes the same as [X]. One entry with hash 4
			// gives 31*1+4 = 35.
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
