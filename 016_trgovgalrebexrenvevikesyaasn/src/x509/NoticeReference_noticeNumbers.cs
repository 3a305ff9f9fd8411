/*
 * Holds a variable-length array of Asn1Integer values and converts it to and from BER as a
 * SEQUENCE OF INTEGER. Decode reads integers until the enclosing length is used up and stores them
 * in a new array. Encode writes them back in array order, and Equals and GetHashCode go element by
 * element. The public array may be null, but getLength and Encode assume it is not.
 */
namespace tr.gov.galrebex.renvevik.esya.asn.x509
{
	using System;
	using System.IO;
	using Com.Objsys.Asn1.Runtime;

	public class NoticeReference_noticeNumbers : Asn1Type
	{
		static NoticeReference_noticeNumbers() {
			SetKey2(_ImplicitValues._rtkey);
		}
		/// <summary>Create a new empty instance </summary>
		public NoticeReference_noticeNumbers() {
			elements = null;
		}
		/// <summary>Create a new empty instance with array elements</summary>
		public NoticeReference_noticeNumbers(int numRecords) {
			// The slots start null, and each must be filled before Encode, which calls every
			// element.
			elements = new Asn1Integer[numRecords];
		}
		/// <summary>Create a populated instance in one step </summary>
		public NoticeReference_noticeNumbers(Asn1Integer[] elements_) {
			elements = elements_;
		}
		public int getLength() {
			return elements.Length;
	    }

        #region Fields

		public Asn1Integer[] elements;

        #endregion



        #region Methods


		public override bool Equals(Object obj)  {
			if (this == obj)
				return true;

			if (!(obj is NoticeReference_noticeNumbers))
				return false;

			Asn1Integer[] other = ((NoticeReference_noticeNumbers) obj).elements;
			if (elements == null && other != null)
				return false;
			if (elements != null && other == null)
				return false;
			if (elements == null && other == null)
				return true;

			if (elements.Length != other.Length)
				return false;

			// Once the lengths match, elements are compared index by index, and a null at the same
			// index on both sides counts as a match.
			for (int i = 0; i < elements.Length; i++) {
				if (elements[i] == null && other[i] != null)
					return false;
				if (other[i] == null && elements[i] != null)
					return false;

				if (other[i] != null || elements[i] != null) {
					if (!elements[i].Equals(other[i])) {
						return false;
					}
				}
			}

			return true;
		}

		public override int GetHashCode() {
			int result = 1;
			if (elements != null) {
				// Null elements are skipped rather than hashed, so {a, null} and {a} both give 31
				// + hash(a).
				for (int i = 0; i < elements.Length; i++) {
					if (elements[i] != null)
						result = 31*result + elements[i].GetHashCode();
				}
			}

			return result;
		}
        #endregion




        #region Encoding and Decoding



		/// <summary>This method decodes a NoticeReference_noticeNumbers from the provided BER buffer</summary>
		public override void Decode(Asn1BerDecodeBuffer buffer,bool explicitTagging, int implicitLength)  {
			int sectionLength = (int)(explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength);
			System.Collections.IList _array = new System.Collections.ArrayList();
			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, sectionLength);
			// Reads until the context's length is used up, so an empty SEQUENCE yields a
			// zero-length array rather than null. Each integer is decoded with its own tag.
			while (!context.Expired()) {
				Asn1Integer _arrayElem = new Asn1Integer();
				_arrayElem.Decode(buffer, true, 0);
				_array.Add(_arrayElem);
			}
			elements = new Asn1Integer[_array.Count];
			Asn1Util.ToArray(_array, elements);

		}



		/// <summary>This method encodes this NoticeReference_noticeNumbers to the provided BER buffer</summary>
		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)  {


			int totalLength = 0;
			int sectionLength;
			// Runs from last to first because the buffer fills from the end, so the output lists
			// the integers in array order.
			for (int i = elements.Length - 1; i >= 0; i--) {
				sectionLength = elements[i].Encode(buffer, true);
				totalLength += sectionLength;
			}

			if (explicitTagging) {
				totalLength += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalLength);
			}

			return totalLength;
		}
        #endregion



        #region Printing
		/// <summary>
		/// Prints each element at the caller's level as name[index], with no enclosing braces, and
		/// prints nothing when the array is null.
		/// </summary>
		public override void Print(TextWriter _out, String _varName, int _level) {
			if (elements != null) {
				for (int _idx = 0; _idx < elements.Length; _idx++) {
					String _printName = _varName + "[" + _idx.ToString()+"]";
					elements[_idx].Print(_out,_printName, _level);
				}
			}
		}



        #endregion
	}
}
