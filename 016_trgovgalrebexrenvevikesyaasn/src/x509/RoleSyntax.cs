/*
 * Represents a SEQUENCE with an optional roleAuthority under context tag [0] and a required
 * roleName under [1], each with its own tag replaced by the context tag. Decode clears both
 * fields, reads [0] if it is present, then reads [1] and throws when [1] is absent. Encode writes
 * roleName before roleAuthority because later writes land in front of earlier ones, which puts [0]
 * before [1] in the output. Equals and GetHashCode treat a null field as matching only a null
 * field.
 */
using System;
using System.IO;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.x509
{
public class RoleSyntax : Asn1Type {
	public GeneralNames roleAuthority;
	public GeneralName roleName;

	static RoleSyntax() {
		Asn1Type.SetKey2(_ImplicitValues._rtkey);
	}

	public RoleSyntax() {
		Init();
	}

	public RoleSyntax(GeneralNames roleAuthority_, GeneralName roleName_) {
		roleAuthority = roleAuthority_;
		roleName = roleName_;
	}

	/// <summary>
	/// Leaves roleAuthority null, so Encode omits the [0] field.
	/// </summary>
	public RoleSyntax(GeneralName roleName_) {
		roleName = roleName_;
	}

	public void Init() {
		roleAuthority = null;
		roleName = null;
	}

	public override bool Equals(Object obj) {
		if (this == obj)
			return true;
		if (!(obj is RoleSyntax))
			return false;

		RoleSyntax other_ = (RoleSyntax)obj;

		if (roleAuthority == null) {
			if (other_.roleAuthority != null)
				return false;
		}
		else if (! roleAuthority.Equals(other_.roleAuthority))
			return false;
		if (roleName == null) {
			if (other_.roleName != null)
				return false;
		}
		else if (! roleName.Equals(other_.roleName))
			return false;
		return true;
	}

	public override int GetHashCode() {
		int result = 1;
		if (roleAuthority != null)
			result = 31 * result + roleAuthority.GetHashCode();
		if (roleName != null)
			result = 31 * result + roleName.GetHashCode();
		return result;
	}

	public override void Decode(Asn1BerDecodeBuffer buffer,
		bool explicitTagging, int implicitLength) {
		int decodeLen = 0;
		if (explicitTagging)
			decodeLen = Asn1Type.MatchTag(buffer, Com.Objsys.Asn1.Runtime.Asn1Tag.SEQUENCE);
		else decodeLen = implicitLength;

		// Clears the fields so a reused instance keeps no roleAuthority from an earlier decode
		// when [0] is absent.
		Init();
		Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, decodeLen);
		IntHolder lenHolder = new IntHolder();

		// Context-specific class (128), constructed (32), tag 0. On a match, lenHolder receives
		// the field's length, and the field is decoded without its own tag.
		if (context.MatchElemTag(128, 32, 0, lenHolder, true)) {
			int OldByteCount = (int)buffer.ByteCount;
			roleAuthority = new GeneralNames();
			roleAuthority.Decode(buffer, false, lenHolder.mValue);
			// Compares the bytes actually consumed with the declared length, so a field that
			// decodes shorter or longer than its header states raises Asn1InvalidLengthException.
			if ((((int)buffer.ByteCount - OldByteCount) != lenHolder.mValue) && (lenHolder.mValue != -9999))
				throw new Asn1InvalidLengthException();
		}


		if (context.MatchElemTag(128, 32, 1, lenHolder, true)) {
			int OldByteCount = (int)buffer.ByteCount;
			roleName = new GeneralName();
			roleName.Decode(buffer, false, lenHolder.mValue);
			if ((((int)buffer.ByteCount - OldByteCount) != lenHolder.mValue) && (lenHolder.mValue != -9999))
				throw new Asn1InvalidLengthException();
		} else {
			// roleName is required, so a missing [1] field throws.
			throw new Asn1MissingRequiredException(buffer);
		}
	}

	public override int Encode(Asn1BerEncodeBuffer buffer,
		bool explicitTagging) {
		int encodedLength = 0;
		int totalByteCount = 0;

		// roleName must be set before encoding; it goes first because the buffer fills from the
		// end.
		totalByteCount = roleName.Encode(buffer, false);
		// Wraps the field in the [1] tag with its content length; for example, 10 content bytes
		// with a 2-byte tag and length add 12.
		totalByteCount += buffer.EncodeTagAndLength(128, 32, 1, totalByteCount);
		encodedLength += totalByteCount;

		if (roleAuthority != null) {
			totalByteCount = roleAuthority.Encode(buffer, false);
			totalByteCount += buffer.EncodeTagAndLength(128, 32, 0, totalByteCount);
			encodedLength += totalByteCount;
		}

		if (explicitTagging) {
			encodedLength += buffer.EncodeTagAndLength(Com.Objsys.Asn1.Runtime.Asn1Tag.SEQUENCE, encodedLength);
		}

		return encodedLength;
	}

	public override void Print(System.IO.TextWriter _out, String _varName, int _level)
	{
		Indent(_out, _level);
		_out.WriteLine(_varName + ja.jd.A());

		if (roleAuthority != null)
			roleAuthority.Print(_out, ja.jd.bB(), _level + 1);
		if (roleName != null)
			roleName.Print(_out, ja.jd.bb(), _level + 1);
		Indent(_out, _level);
		_out.WriteLine(ja.jd.b());
	}
}
}
