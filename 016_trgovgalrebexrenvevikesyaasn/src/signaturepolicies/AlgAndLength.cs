/*
 * Models a SEQUENCE of a required algorithm OID, an optional INTEGER minimum key length and
 * optional SignPolExtensions, with BER decoding, encoding and indented printing. Decode clears the
 * fields through Init and then matches each component in order, so absent optional parts stay
 * null. Encode writes the components in reverse order into the back-filled buffer and adds the
 * SEQUENCE header last. Print shows only the fields that are set.
 */
using Com.Objsys.Asn1.Runtime;
using System.IO;

namespace tr.gov.galrebex.renvevik.esya.asn.signaturepolicies
{

public class AlgAndLength : Asn1Type
{

	public Asn1ObjectIdentifier algID;
	public Asn1Integer minKeyLength;
	public SignPolExtensions signPolExtensions;

	static AlgAndLength()
	{
		SetKey2(_signaturepoliciesValues._rtkey);
	}

	public AlgAndLength()
	{
		Init();
	}

	public AlgAndLength(Asn1ObjectIdentifier algID_, Asn1Integer minKeyLength_, SignPolExtensions signPolExtensions_)
	{
		algID = algID_;
		minKeyLength = minKeyLength_;
		signPolExtensions = signPolExtensions_;
	}

	/// <summary>
	/// Leaves minKeyLength and signPolExtensions null, so they are omitted when encoding.
	/// </summary>
	public AlgAndLength(Asn1ObjectIdentifier algID_)
	{
		algID = algID_;
	}

	/// <summary>
	/// The int array holds the OID arcs, and the long becomes the INTEGER value.
	/// </summary>
	public AlgAndLength(int[] algID_, long minKeyLength_, SignPolExtensions signPolExtensions_)
	{
		algID = new Asn1ObjectIdentifier(algID_);
		minKeyLength = new Asn1Integer(minKeyLength_);
		signPolExtensions = signPolExtensions_;
	}

	public AlgAndLength(int[] algID_)
	{
		algID = new Asn1ObjectIdentifier(algID_);
	}

	public void Init()
	{
		algID = null;
		minKeyLength = null;
		signPolExtensions = null;
	}

	public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
	{
		int content_length = explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;
		// Resets the fields so that values from an earlier decode of this instance cannot survive
		// when optional parts are absent.
		Init();
		Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, content_length);
		Asn1Type element;
		IntHolder implicit_holder = new IntHolder();
		// The arguments request universal class, primitive form, tag 6 (OBJECT IDENTIFIER); when
		// the next element is anything else the required field is missing and decoding fails.
		if (context.MatchElemTag(0, 0, 6, implicit_holder, false))
		{
			this.algID = new Asn1ObjectIdentifier();
			element = this.algID;
			element.Decode(buffer, true, implicit_holder.mValue);
		}
		else
		{
			throw new Asn1MissingRequiredException(buffer);
		}
		// Optional universal INTEGER (tag 2); if it is not next, decoding moves on to the
		// extensions check.
		if (context.MatchElemTag(0, 0, 2, implicit_holder, false))
		{
			this.minKeyLength = new Asn1Integer();
			element = this.minKeyLength;
			element.Decode(buffer, true, implicit_holder.mValue);
		}
		// Form value 32 means constructed and tag 16 means SEQUENCE, which is how
		// SignPolExtensions is expected to appear.
		if (context.MatchElemTag(0, 32, 16, implicit_holder, false))
		{
			this.signPolExtensions = new SignPolExtensions();
			element = this.signPolExtensions;
			element.Decode(buffer, true, implicit_holder.mValue);
		}
	}

	public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
	{
		int totalBytesEncoded = 0;
		int encodedLength;
		// Written first because the buffer grows backward, so the extensions end up last in the
		// output.
		if (null != signPolExtensions)
		{
			encodedLength = signPolExtensions.Encode(buffer, true);
			totalBytesEncoded += encodedLength;
		}
		if (null != minKeyLength)
		{
			encodedLength = minKeyLength.Encode(buffer, true);
			totalBytesEncoded += encodedLength;
		}
		// algID has no null check, so it must be set before encoding.
		encodedLength = algID.Encode(buffer, true);
		totalBytesEncoded += encodedLength;
		if (explicitTagging)
		{
			totalBytesEncoded += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalBytesEncoded);
		}
		return totalBytesEncoded;
	}

	public override void Print(System.IO.TextWriter _out, string _varName, int _level)
	{
		// Nested fields print one level deeper, inside braces that carry the variable name.
		Indent(_out, _level);
		_out.WriteLine(_varName + " {");
		if (null != algID)
		{
			algID.Print(_out, "algID", _level + 1);
		}
		if (null != minKeyLength)
		{
			minKeyLength.Print(_out, "minKeyLength", _level + 1);
		}
		if (null != signPolExtensions)
		{
			signPolExtensions.Print(_out, "signPolExtensions", _level + 1);
		}
		Indent(_out, _level);
		_out.WriteLine("}");
	}
}
}
