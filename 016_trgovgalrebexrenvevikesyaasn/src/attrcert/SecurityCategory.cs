using System.IO;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.attrcert{
    /// <summary>
    /// SEQUENCE of [0] type, an OID tagged implicitly (primitive), and [1] value_, an open type
    /// inside an explicit constructed tag. Both are required.
    /// </summary>
    public class SecurityCategory : Asn1Type {

		public Asn1ObjectIdentifier type;
		public Asn1OpenType value_;

		static SecurityCategory()
		{
			SetKey2(_attrcertValues._rtkey);
		}
		/**
		 * Constructor for the SecurityCategory class
		 */
		public SecurityCategory() {
			Init();
		}
		/**
		 * Constructor for the SecurityCategory class which sets the string
		 * values to the passed in values.
		 * <p>This constructor results in all non-passed in OPTIONAL
		 * elements or untagged DEFAULT elements with non-specified
		 * values being initialized to the default value.
		 */
		public SecurityCategory(Asn1ObjectIdentifier type_, Asn1OpenType value__)
		{
			type = type_;
			value_ = value__;
		}
		/**
		 * Constructor for the SecurityCategory class which sets the string
		 * values to the passed in values.
		 * <p>This constructor results in all non-passed in OPTIONAL
		 * elements or untagged DEFAULT elements with non-specified
		 * values being initialized to the default value.
		 */
		public SecurityCategory(int[] type_, Asn1OpenType value__)
		{
			type = new Asn1ObjectIdentifier(type_);
			value_ = value__;
		}
		public void Init() {
			/* clear all optional elements */
			type = null;
			value_ = null;
		}

		public override void Decode (Asn1BerDecodeBuffer buffer,
			bool explicitTagging, int implicitLength)
		{
			int llen = (explicitTagging) ?
				MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;

			// Clear first so a field that is not decoded stays null.
			Init();
		  	Asn1BerDecodeContext seqContext = new Asn1BerDecodeContext(buffer, llen);
			IntHolder lenHolder = new IntHolder();

			// The OID content follows the [0] tag directly, so it is decoded without its own tag,
			// using the tag's length.
			if (seqContext.MatchElemTag((short)128, 0, 0, lenHolder, true)) {
				int bufInitPos1 = buffer.ByteCount;
				this.type = new Asn1ObjectIdentifier();
				this.type.Decode(buffer, false, lenHolder.mValue);
				int decodeLength1 = buffer.ByteCount - bufInitPos1;
				if((decodeLength1 != lenHolder.mValue) && (lenHolder.mValue != -9999))
					throw new Asn1InvalidLengthException ();
			}
			else { throw new Asn1MissingRequiredException(buffer); }
			if (seqContext.MatchElemTag((short)128, (short)0x20,
				1, lenHolder, true)) {
				this.value_ = new Asn1OpenType();
				// The open type carries its own inner tag and length, so it is read with
				// explicitTagging true and no length is passed.
				this.value_.Decode(buffer, true, 0);
			}
			else { throw new Asn1MissingRequiredException(buffer); }
		} //Decode

		public override int Encode (Asn1BerEncodeBuffer buffer,
							bool explicitTagging) {
			int totalEncodedLen=0, encodedLen;

			// value_ is encoded before type because the buffer fills from the end. Both must be
			// set or Encode throws.
			encodedLen = this.value_.Encode(buffer, true);
			encodedLen += buffer.EncodeTagAndLength((short)128,
				(short)0x20, 1, encodedLen);
			totalEncodedLen += encodedLen;
			encodedLen = this.type.Encode (buffer, false);
			encodedLen += buffer.EncodeTagAndLength ((short)128,
				0, 0, encodedLen);
			totalEncodedLen += encodedLen;
			if (explicitTagging) {
			totalEncodedLen += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalEncodedLen); }
			return (totalEncodedLen);
		} //Encode

		public override void Print (TextWriter _out, string _varName,
									int _level) {
			Indent(_out, _level);
			_out.WriteLine(_varName + " = {");

			if(this.type != null)
				this.type.Print(_out, "type", _level+1);
			if(this.value_ != null)
				this.value_.Print(_out, "value_", _level+1);

			Indent(_out, _level);
			_out.WriteLine("}");
			return;
		}
}
}
