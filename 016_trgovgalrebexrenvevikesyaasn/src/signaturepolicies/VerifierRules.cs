/*
 * Holds the unsigned attributes a verifier must find, plus optional extensions, and converts them
 * to and from BER as a SEQUENCE of two untagged SEQUENCE elements. Both fields share the SEQUENCE
 * tag, so Decode separates them only by position: the first element is the required attributes and
 * a second element, if any, is the extensions. Encode writes them in reverse order into the
 * back-to-front buffer.
 */
using System;
using System.IO;
using Com.Objsys.Asn1.Runtime;
namespace tr.gov.galrebex.renvevik.esya.asn.signaturepolicies
{
	/// <remarks><pre>
	/// Type:   VerifierRules
	/// File:   VerifierRules.cs
	/// </pre></remarks>
	public class VerifierRules : Asn1Type
	{
		public VerifierRules()
		{
			Init();
		}
		public VerifierRules(CMSAttrs mandatedUnsignedAttr_, SignPolExtensions signPolExtensions_)
		{
			mandatedUnsignedAttr = mandatedUnsignedAttr_;
			signPolExtensions = signPolExtensions_;
		}
		/// <summary>
		/// Leaves signPolExtensions null, so only the attributes are encoded.
		/// </summary>
		public VerifierRules(CMSAttrs mandatedUnsignedAttr_)
		{
			mandatedUnsignedAttr = mandatedUnsignedAttr_;
		}
		public void Init()
		{
			mandatedUnsignedAttr = null;
			signPolExtensions = null;
		}
		public override void Decode(Com.Objsys.Asn1.Runtime.Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			System.Int32 totalLength = explicitTagging? MatchTag(buffer, Asn1Tag.SEQUENCE): implicitLength;
			// Clearing first keeps extensions from an earlier decode from remaining on this
			// instance.
			Init();
			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, totalLength);
			Com.Objsys.Asn1.Runtime.IntHolder lenHolder = new Com.Objsys.Asn1.Runtime.IntHolder();
			if (context.MatchElemTag(0, 32, 16, lenHolder, false))
			{
				mandatedUnsignedAttr = new CMSAttrs();
				mandatedUnsignedAttr.Decode(buffer, true, lenHolder.mValue);
			}
			else
				throw new Asn1MissingRequiredException(buffer);
			// A second SEQUENCE, if present, is taken as the extensions; otherwise they stay null.
			if (context.MatchElemTag(0, 32, 16, lenHolder, false))
			{
				signPolExtensions = new SignPolExtensions();
				signPolExtensions.Decode(buffer, true, lenHolder.mValue);
			}
		}
		/// <summary>
		/// mandatedUnsignedAttr is dereferenced without a check and must be set before calling
		/// Encode.
		/// </summary>
		public override System.Int32 Encode(Com.Objsys.Asn1.Runtime.Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			System.Int32 totalLength = 0;
			System.Int32 encodedLength;

			// The extensions come last in the SEQUENCE, so they are written first into the
			// back-to-front buffer.
			if (signPolExtensions != null)
			{
				encodedLength = signPolExtensions.Encode(buffer, true);
				totalLength += encodedLength;
			}
			encodedLength = mandatedUnsignedAttr.Encode(buffer, true);
			totalLength += encodedLength;
			if (explicitTagging)
				totalLength += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalLength);
			return totalLength;
		}
		/// <summary>/*assigned value */</summary>
		public CMSAttrs mandatedUnsignedAttr;
		/// <summary>/*optional*/</summary>
		public SignPolExtensions signPolExtensions;
		/// <summary>
		/// Runs once before the type is first used and hands the signaturepolicies module's _rtkey
		/// to Asn1Type.
		/// </summary>
		static VerifierRules()
		{
			Asn1Type.SetKey2(_signaturepoliciesValues._rtkey);
		}
		/// <summary>
		/// Prints the name line at _level, the non-null fields at _level + 1, and a closing line at
		/// _level.
		/// </summary>
		public override void Print(System.IO.TextWriter _out, System.String _varName, System.Int32 _level)
		{
			Indent(_out, _level);
			_out.WriteLine(_varName + ja.jd.A());
			if (mandatedUnsignedAttr != null)
				mandatedUnsignedAttr.Print(_out, ja.jd.Dc(), _level + 1);
			if (signPolExtensions != null)
				signPolExtensions.Print(_out, ja.jd.Cz(), _level + 1);
			Indent(_out, _level);
			_out.WriteLine(ja.jd.b());
		}
	}
}
