/*
 * Holds two optional GeneralSubtrees lists, permitted and excluded, and converts them to and from
 * BER as a SEQUENCE with implicit context tags [0] and [1]. Decode sets only the fields whose tags
 * appear and leaves the others null. Encode writes only the non-null ones. Equals, GetHashCode and
 * Print treat a null field as absent, and an instance with both fields null encodes with no
 * content bytes.
 */
namespace tr.gov.galrebex.renvevik.esya.asn.x509
{
	using System;
	using System.IO;
	using Com.Objsys.Asn1.Runtime;
	public class NameConstraints : Asn1Type
	{
		static NameConstraints() {
			SetKey2(_ImplicitValues._rtkey);
		}
		/// <summary>Create a new empty instance </summary>
		public NameConstraints() {
			Init();
		}

		/// <summary>Create a populated instance in one step </summary>
		public NameConstraints(GeneralSubtrees permittedSubtrees_,
							   GeneralSubtrees excludedSubtrees_) {
			this.permittedSubtrees = permittedSubtrees_;
			this.excludedSubtrees = excludedSubtrees_;
		}

        #region Fields

		public GeneralSubtrees permittedSubtrees;
		public GeneralSubtrees excludedSubtrees;

        #endregion



        #region Methods


		public void Init() {
			permittedSubtrees = null;
			excludedSubtrees = null;
		}

		public override bool Equals(Object obj)  {
			if (this == obj)
				return true;

			if (!(obj is NameConstraints))
				return false;

			NameConstraints other = (NameConstraints) obj;
	
			// Null on both sides matches, and null on one side only does not.
			if (this.permittedSubtrees == null) {
				if (other.permittedSubtrees != null) 
					return false;
			}
			else if (!this.permittedSubtrees.Equals(other.permittedSubtrees)) {
				return false;
			}
		
			if (this.excludedSubtrees == null) {
				if (other.excludedSubtrees != null) 
					return false;
			}
			else if (!this.excludedSubtrees.Equals(other.excludedSubtrees)) {
				return false;
			}
		
			return true;
		}

		/// <summary>
		/// With only excludedSubtrees set, of hash h, the result is 31 + h, the same as with only
		/// permittedSubtrees of hash h.
		/// </summary>
		public override int GetHashCode() {
			int result = 1;
			if (this.permittedSubtrees != null)
				result = 31*result + this.permittedSubtrees.GetHashCode();
			if (this.excludedSubtrees != null)
				result = 31*result + this.excludedSubtrees.GetHashCode();

			return result;
		}
        #endregion




        #region Encoding and Decoding



		/// <summary>This method decodes a NameConstraints from the provided BER buffer</summary>
		public override void Decode(Asn1BerDecodeBuffer buffer,bool explicitTagging, int implicitLength)  {
			int sectionLength = (int)(explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength);
			// Needed because both members are optional: without the reset, a field from an earlier
			// decode would survive when its tag is absent.
			Init();
			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, sectionLength);
			IntHolder len = new IntHolder();

			if (context.MatchElemTag(Asn1Tag.CONTEXT_SPECIFIC, Asn1Tag.CONSTRUCTED, 0, len, true)) {
				int savedLength1 = (int)buffer.ByteCount;
				permittedSubtrees = new GeneralSubtrees();
				// The [0] tag is implicit and replaces the SEQUENCE tag of GeneralSubtrees, so the
				// inner decode gets explicitTagging false and the length read with the context
				// tag.
				permittedSubtrees.Decode(buffer, false, len.mValue);
				// Rejects the list if the inner decode consumed a different number of bytes than
				// the [0] length, unless that length is -9999.
				if ((buffer.ByteCount - savedLength1) != len.mValue && len.mValue != -9999)
					throw new Asn1InvalidLengthException();
			}

			// There is no else branch, so a missing [1] just leaves excludedSubtrees null.
			if (context.MatchElemTag(Asn1Tag.CONTEXT_SPECIFIC, Asn1Tag.CONSTRUCTED, 1, len, true)) {
				int savedLength1 = (int)buffer.ByteCount;
				excludedSubtrees = new GeneralSubtrees();
				excludedSubtrees.Decode(buffer, false, len.mValue);
				if ((buffer.ByteCount - savedLength1) != len.mValue && len.mValue != -9999)
					throw new Asn1InvalidLengthException();
			}

		}



		/// <summary>This method encodes this NameConstraints to the provided BER buffer</summary>
		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)  {

			int totalLength = 0;
			int sectionLength;

			// Encoded before permittedSubtrees because the buffer fills from the end, which puts
			// [0] ahead of [1] in the output. Each list is encoded without its own tag, and the
			// context tag takes its place.
			if (excludedSubtrees != null) {
				sectionLength = excludedSubtrees.Encode(buffer, false);
				sectionLength += buffer.EncodeTagAndLength(Asn1Tag.CONTEXT_SPECIFIC,
					Asn1Tag.CONSTRUCTED, 1, sectionLength);
				totalLength += sectionLength;
			}

			if (permittedSubtrees != null) {
				sectionLength = permittedSubtrees.Encode(buffer, false);
				sectionLength += buffer.EncodeTagAndLength(Asn1Tag.CONTEXT_SPECIFIC,
					Asn1Tag.CONSTRUCTED, 0, sectionLength);
				totalLength += sectionLength;
			}

			if (explicitTagging) {
				totalLength += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalLength);
			}

			return totalLength;
		}

        #endregion



        #region Printing
		public override void Print(TextWriter _out, String _varName, int _level) {
			Indent(_out, _level);
			_out.WriteLine(_varName + " ::= {");
			if (permittedSubtrees != null) {
				permittedSubtrees.Print(_out, "permittedSubtrees", _level + 1);
			}
			if (excludedSubtrees != null) {
				excludedSubtrees.Print(_out, "excludedSubtrees", _level + 1);
			}

            Indent(_out, _level);
			_out.WriteLine("}");
		}



        #endregion
	}
}
