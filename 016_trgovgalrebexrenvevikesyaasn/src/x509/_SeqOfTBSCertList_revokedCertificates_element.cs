/*
 * Holds the revoked-certificate entries of a CRL as an array and reads and writes them as a BER
 * SEQUENCE OF, with element-wise equality, hashing and printing. Decode collects entries until the
 * enclosing length is used up and then fixes them in an array. Encode writes the entries back to
 * front and sums their sizes before the optional SEQUENCE header.
 */
using System.IO;
using System.Collections;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.x509
{
	/// <summary>
	/// The revokedCertificates list of a TBSCertList.
	/// </summary>
	public class _SeqOfTBSCertList_revokedCertificates_element : Asn1Type
	{
		/// <summary>
		/// Null until decoded or assigned; the count constructor gives an array of null slots for
		/// the caller to fill.
		/// </summary>
		public TBSCertList_revokedCertificates_element[] elements;

		static _SeqOfTBSCertList_revokedCertificates_element()
		{
			SetKey2(_ExplicitValues._rtkey);
		}

		public _SeqOfTBSCertList_revokedCertificates_element()
		{
			elements = null;
		}

		public _SeqOfTBSCertList_revokedCertificates_element(int numRecords)
		{
			elements = new TBSCertList_revokedCertificates_element[numRecords];
		}

		public _SeqOfTBSCertList_revokedCertificates_element(TBSCertList_revokedCertificates_element[] elements_)
		{
			elements = elements_;
		}

		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			int len = explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;

			// A growable list is used because the entry count is only known once the content is
			// consumed; content of length zero yields an empty array, not null.
			ArrayList list = new ArrayList();
			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, len);
			TBSCertList_revokedCertificates_element element;

			// Each element reads its own tag until the enclosing length runs out.
			while (!context.Expired())
			{
				element = new TBSCertList_revokedCertificates_element();
				element.Decode(buffer, true, 0);
				list.Add(element);
			}

			elements = new TBSCertList_revokedCertificates_element[list.Count];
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
			_SeqOfTBSCertList_revokedCertificates_element other = obj as _SeqOfTBSCertList_revokedCertificates_element;
			if (other == null)
				return false;
			// Two null arrays are equal, but a null and a non-null array are not, even when the
			// non-null one is empty.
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
