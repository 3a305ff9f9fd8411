using System.IO;
using Com.Objsys.Asn1.Runtime;
using tr.gov.galrebex.renvevik.esya.asn.ess;
using tr.gov.galrebex.renvevik.esya.asn.crmf;
namespace tr.gov.galrebex.renvevik.esya.asn.attrcert{
/// <summary>
/// SEQUENCE of an optional [0] roleAuthority and a required [1] roleName. Both are context tags
/// with the constructed bit (0x20) set.
/// </summary>
public class RoleSyntax : Asn1Type {

		public tr.gov.galrebex.renvevik.esya.asn.x509.GeneralNames roleAuthority;
		public tr.gov.galrebex.renvevik.esya.asn.x509.GeneralName roleName;

		static RoleSyntax()
		{
			SetKey2(_attrcertValues._rtkey);
		}
		/**
		 * Constructor for the RoleSyntax class
		 */
		public RoleSyntax() {
			Init();
		}
		/**
		 * Constructor for the RoleSyntax class which sets the string
		 * values to the passed in values.
		 * <p>This constructor results in all non-passed in OPTIONAL
		 * elements or untagged DEFAULT elements with non-specified
		 * values being initialized to the default value.
		 */
		public RoleSyntax(tr.gov.galrebex.renvevik.esya.asn.x509.GeneralNames roleAuthority_, tr.gov.galrebex.renvevik.esya.asn.x509.GeneralName roleName_)
		{
			roleAuthority = roleAuthority_;
			roleName = roleName_;
		}
		/**
		 * Constructor for the RoleSyntax class which sets the string
		 * values to the passed in values.
		 * <p>This constructor initializes just all required elements.
		 */
		public RoleSyntax(tr.gov.galrebex.renvevik.esya.asn.x509.GeneralName roleName_)
		{
			// roleAuthority stays null, so Encode leaves it out.
			roleName = roleName_;
		}

		public void Init() {
			/* clear all optional elements */
			roleAuthority = null;
			roleName = null;
		}

		public override void Decode (Asn1BerDecodeBuffer buffer,
			bool explicitTagging, int implicitLength)
		{
			int llen = (explicitTagging) ?
				MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;

			// Clear both fields first so an absent roleAuthority is left null and does not keep a
			// value from an earlier decode.
			Init();
		  	Asn1BerDecodeContext seqContext = new Asn1BerDecodeContext(buffer, llen);
			IntHolder lenHolder = new IntHolder();

			if (seqContext.MatchElemTag((short)128, (short)0x20, 0, lenHolder, true)) {
				int bufInitPos1 = buffer.ByteCount;
				this.roleAuthority = new tr.gov.galrebex.renvevik.esya.asn.x509.GeneralNames();
				this.roleAuthority.Decode(buffer, false, lenHolder.mValue);
				int decodeLength1 = buffer.ByteCount - bufInitPos1;
				// The bytes consumed must equal the length in the [0] tag. The check is skipped
				// when the holder reports -9999.
				if((decodeLength1 != lenHolder.mValue) && (lenHolder.mValue != -9999))
					throw new Asn1InvalidLengthException ();
			}
			// roleName is required. Without [1] Decode throws Asn1MissingRequiredException, even
			// if [0] was read.
			if (seqContext.MatchElemTag((short)128, (short)0x20, 1, lenHolder, true)) {
				int bufInitPos1 = buffer.ByteCount;
				this.roleName = new tr.gov.galrebex.renvevik.esya.asn.x509.GeneralName();
				this.roleName.Decode(buffer, false, lenHolder.mValue);
				int decodeLength1 = buffer.ByteCount - bufInitPos1;
				if((decodeLength1 != lenHolder.mValue) && (lenHolder.mValue != -9999))
					throw new Asn1InvalidLengthException ();
			}
			else { throw new Asn1MissingRequiredException(buffer); }
		} //Decode

		public override int Encode (Asn1BerEncodeBuffer buffer,
							bool explicitTagging) {
			int totalEncodedLen=0, encodedLen;

			// Fields are encoded in reverse because the buffer fills from the end. roleName must
			// be non-null here or Encode throws.
			encodedLen = this.roleName.Encode (buffer, false);
			encodedLen += buffer.EncodeTagAndLength ((short)128,
				(short)0x20, 1, encodedLen);
			totalEncodedLen += encodedLen;

			// The only optional field. When it is null, neither the value nor its [0] tag is
			// written.
			if (this.roleAuthority != null) {
				encodedLen = this.roleAuthority.Encode (buffer, false);
				encodedLen += buffer.EncodeTagAndLength ((short)128,
					(short)0x20, 0, encodedLen);
				totalEncodedLen += encodedLen;
			}
			if (explicitTagging) {
			totalEncodedLen += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalEncodedLen); }
			return (totalEncodedLen);
		} //Encode

		public override void Print (TextWriter _out, string _varName,
									int _level) {
			Indent(_out, _level);
			_out.WriteLine(_varName + " = {");

			if(this.roleAuthority != null)
				this.roleAuthority.Print(_out, "roleAuthority", _level+1);
			if(this.roleName != null)
				this.roleName.Print(_out, "roleName", _level+1);

			Indent(_out, _level);
			_out.WriteLine("}");
			return;
		}
}
}
