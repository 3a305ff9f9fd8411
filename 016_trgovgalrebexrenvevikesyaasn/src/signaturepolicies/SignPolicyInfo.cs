/*
 * Holds a signature policy's identifier, issue date, issuer names, field of application,
 * validation policy and optional extensions, and converts them to and from BER as a SEQUENCE of
 * untagged elements. Decode clears the fields with Init, then expects them in order with their
 * universal tags: OBJECT IDENTIFIER (6), GeneralizedTime (24), a constructed SEQUENCE (16) for the
 * issuer names, one of five string tags for the DirectoryString CHOICE, then SEQUENCEs for the
 * validation policy and the optional extensions. Encode writes the fields in reverse order, and
 * each field writes its own tag, so no extra headers are added. Print lists the set fields one
 * level deeper.
 */
using System;
using System.IO;
using Com.Objsys.Asn1.Runtime;
namespace tr.gov.galrebex.renvevik.esya.asn.signaturepolicies
{
	/// <remarks><pre>
	/// Type:   SignPolicyInfo
	/// File:   SignPolicyInfo.cs
	/// </pre></remarks>
	public class SignPolicyInfo : Asn1Type
	{
		/// <summary>
		/// Leaves every field null through Init, ready for Decode.
		/// </summary>
		public SignPolicyInfo()
		{
			Init();
		}
		public SignPolicyInfo(Com.Objsys.Asn1.Runtime.Asn1ObjectIdentifier signPolicyIdentifier_, Com.Objsys.Asn1.Runtime.Asn1GeneralizedTime dateOfIssue_, tr.gov.galrebex.renvevik.esya.asn.x509.GeneralNames policyIssuerName_, tr.gov.galrebex.renvevik.esya.asn.x509.DirectoryString fieldOfApplication_, SignatureValidationPolicy signatureValidationPolicy_, SignPolExtensions signPolExtensions_)
		{
			signPolicyIdentifier = signPolicyIdentifier_;
			dateOfIssue = dateOfIssue_;
			policyIssuerName = policyIssuerName_;
			fieldOfApplication = fieldOfApplication_;
			signatureValidationPolicy = signatureValidationPolicy_;
			signPolExtensions = signPolExtensions_;
		}
		/// <summary>
		/// Leaves signPolExtensions null, so Encode writes five fields.
		/// </summary>
		public SignPolicyInfo(Com.Objsys.Asn1.Runtime.Asn1ObjectIdentifier signPolicyIdentifier_, Com.Objsys.Asn1.Runtime.Asn1GeneralizedTime dateOfIssue_, tr.gov.galrebex.renvevik.esya.asn.x509.GeneralNames policyIssuerName_, tr.gov.galrebex.renvevik.esya.asn.x509.DirectoryString fieldOfApplication_, SignatureValidationPolicy signatureValidationPolicy_)
		{
			signPolicyIdentifier = signPolicyIdentifier_;
			dateOfIssue = dateOfIssue_;
			policyIssuerName = policyIssuerName_;
			fieldOfApplication = fieldOfApplication_;
			signatureValidationPolicy = signatureValidationPolicy_;
		}
		/// <summary>
		/// Converts the identifier arcs and the date string into runtime types; for example
		/// int[]{1, 2, 3} becomes the OID 1.2.3.
		/// </summary>
		public SignPolicyInfo(int[] signPolicyIdentifier_, System.String dateOfIssue_, tr.gov.galrebex.renvevik.esya.asn.x509.GeneralNames policyIssuerName_, tr.gov.galrebex.renvevik.esya.asn.x509.DirectoryString fieldOfApplication_, SignatureValidationPolicy signatureValidationPolicy_, SignPolExtensions signPolExtensions_)
		{
			signPolicyIdentifier = new Com.Objsys.Asn1.Runtime.Asn1ObjectIdentifier(signPolicyIdentifier_);
			dateOfIssue = new Com.Objsys.Asn1.Runtime.Asn1GeneralizedTime(dateOfIssue_);
			policyIssuerName = policyIssuerName_;
			fieldOfApplication = fieldOfApplication_;
			signatureValidationPolicy = signatureValidationPolicy_;
			signPolExtensions = signPolExtensions_;
		}
		public SignPolicyInfo(int[] signPolicyIdentifier_, System.String dateOfIssue_, tr.gov.galrebex.renvevik.esya.asn.x509.GeneralNames policyIssuerName_, tr.gov.galrebex.renvevik.esya.asn.x509.DirectoryString fieldOfApplication_, SignatureValidationPolicy signatureValidationPolicy_)
		{
			signPolicyIdentifier = new Com.Objsys.Asn1.Runtime.Asn1ObjectIdentifier(signPolicyIdentifier_);
			dateOfIssue = new Com.Objsys.Asn1.Runtime.Asn1GeneralizedTime(dateOfIssue_);
			policyIssuerName = policyIssuerName_;
			fieldOfApplication = fieldOfApplication_;
			signatureValidationPolicy = signatureValidationPolicy_;
		}
		public void Init()
		{
			signPolicyIdentifier = null;
			dateOfIssue = null;
			policyIssuerName = null;
			fieldOfApplication = null;
			signatureValidationPolicy = null;
			signPolExtensions = null;
		}
		public override void Decode(Com.Objsys.Asn1.Runtime.Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			System.Int32 totalLength = explicitTagging? MatchTag(buffer, Asn1Tag.SEQUENCE): implicitLength;
			// Clearing first keeps extensions from an earlier decode on the same instance from
			// surviving when the new data has none.
			Init();
			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, totalLength);
			Com.Objsys.Asn1.Runtime.IntHolder lenHolder = new Com.Objsys.Asn1.Runtime.IntHolder();
			// MatchElemTag is called with false and the field is decoded with explicitTagging
			// true, the pairing this code uses for elements that carry their own universal tag;
			// the implicit [n] fields of EncryptedDataPackage use true and false instead.
			if (context.MatchElemTag(0, 0, 6, lenHolder, false))
			{
				signPolicyIdentifier = new Com.Objsys.Asn1.Runtime.Asn1ObjectIdentifier();
				signPolicyIdentifier.Decode(buffer, true, lenHolder.mValue);
			}
			else
				throw new Asn1MissingRequiredException(buffer);
			if (context.MatchElemTag(0, 0, 24, lenHolder, false))
			{
				dateOfIssue = new Com.Objsys.Asn1.Runtime.Asn1GeneralizedTime(true);
				dateOfIssue.Decode(buffer, true, lenHolder.mValue);
			}
			else
				throw new Asn1MissingRequiredException(buffer);
			// 32 is the constructed form bit and 16 is SEQUENCE, the tag under which GeneralNames
			// is expected.
			if (context.MatchElemTag(0, 32, 16, lenHolder, false))
			{
				policyIssuerName = new tr.gov.galrebex.renvevik.esya.asn.x509.GeneralNames();
				policyIssuerName.Decode(buffer, true, lenHolder.mValue);
			}
			else
				throw new Asn1MissingRequiredException(buffer);
			// A CHOICE has no single tag of its own, so the next tag is peeked and compared with
			// UTF8String (12), PrintableString (19), TeletexString (20), UniversalString (28) and
			// BMPString (30). Any other tag, or the end of the SEQUENCE, throws
			// Asn1MissingRequiredException.
			if (!context.Expired())
			{
				Asn1Tag tag = buffer.PeekTag();
				// CHOICE validation takes place below
				if (tag.Equals(0, 0, 12) || tag.Equals(0, 0, 19) || tag.Equals(0, 0, 20) || tag.Equals(0, 0, 28) || tag.Equals(0, 0, 30))
				{
					fieldOfApplication = new tr.gov.galrebex.renvevik.esya.asn.x509.DirectoryString();
					fieldOfApplication.Decode(buffer, true, lenHolder.mValue);
				}
				else
					throw new Asn1MissingRequiredException(buffer);
			}
			else
				throw new Asn1MissingRequiredException(buffer);
			// This element and the extensions both carry the SEQUENCE tag, so only position
			// separates them: the first SEQUENCE after the field of application is the validation
			// policy, and a second one is the extensions.
			if (context.MatchElemTag(0, 32, 16, lenHolder, false))
			{
				signatureValidationPolicy = new SignatureValidationPolicy();
				signatureValidationPolicy.Decode(buffer, true, lenHolder.mValue);
			}
			else
				throw new Asn1MissingRequiredException(buffer);
			// Optional: with no further SEQUENCE the extensions stay null from Init.
			if (context.MatchElemTag(0, 32, 16, lenHolder, false))
			{
				signPolExtensions = new SignPolExtensions();
				signPolExtensions.Decode(buffer, true, lenHolder.mValue);
			}
		}
		/// <summary>
		/// Every field except signPolExtensions is dereferenced without a check, so all five must
		/// be set before calling Encode.
		/// </summary>
		public override System.Int32 Encode(Com.Objsys.Asn1.Runtime.Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			System.Int32 totalLength = 0;
			System.Int32 encodedLength;

			// The extensions come last in the SEQUENCE, so they are encoded first into the
			// back-to-front buffer.
			if (signPolExtensions != null)
			{
				encodedLength = signPolExtensions.Encode(buffer, true);
				totalLength += encodedLength;
			}
			// No EncodeTagAndLength is called per field because each Encode with true writes its
			// own tag and length; totalLength is the sum of those full encodings.
			encodedLength = signatureValidationPolicy.Encode(buffer, true);
			totalLength += encodedLength;
			encodedLength = fieldOfApplication.Encode(buffer, true);
			totalLength += encodedLength;
			encodedLength = policyIssuerName.Encode(buffer, true);
			totalLength += encodedLength;
			encodedLength = dateOfIssue.Encode(buffer, true);
			totalLength += encodedLength;
			encodedLength = signPolicyIdentifier.Encode(buffer, true);
			totalLength += encodedLength;
			if (explicitTagging)
				totalLength += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalLength);
			return totalLength;
		}
		/// <summary>/*assigned value */</summary>
		public Com.Objsys.Asn1.Runtime.Asn1ObjectIdentifier signPolicyIdentifier;
		/// <summary>/*assigned value */</summary>
		public Com.Objsys.Asn1.Runtime.Asn1GeneralizedTime dateOfIssue;
		/// <summary>/*assigned value */</summary>
		public tr.gov.galrebex.renvevik.esya.asn.x509.GeneralNames policyIssuerName;
		/// <summary>/*assigned value */</summary>
		public tr.gov.galrebex.renvevik.esya.asn.x509.DirectoryString fieldOfApplication;
		/// <summary>/*assigned value */</summary>
		public SignatureValidationPolicy signatureValidationPolicy;
		/// <summary>/*optional*/</summary>
		public SignPolExtensions signPolExtensions;
		/// <summary>
		/// Runs once before the type is first used and hands the signaturepolicies module's _rtkey
		/// to Asn1Type.
		/// </summary>
		static SignPolicyInfo()
		{
			Asn1Type.SetKey2(_signaturepoliciesValues._rtkey);
		}
		/// <summary>
		/// Prints the name line at _level, each non-null field at _level + 1, then a closing line
		/// at _level.
		/// </summary>
		public override void Print(System.IO.TextWriter _out, System.String _varName, System.Int32 _level)
		{
			Indent(_out, _level);
			_out.WriteLine(_varName + ja.jd.A());
			if (signPolicyIdentifier != null)
				signPolicyIdentifier.Print(_out, ja.jd.DF(), _level + 1);
			if (dateOfIssue != null)
				dateOfIssue.Print(_out, ja.jd.Df(), _level + 1);
			if (policyIssuerName != null)
				policyIssuerName.Print(_out, ja.jd.DG(), _level + 1);
			if (fieldOfApplication != null)
				fieldOfApplication.Print(_out, ja.jd.cO(), _level + 1);
			if (signatureValidationPolicy != null)
				signatureValidationPolicy.Print(_out, ja.jd.Dg(), _level + 1);
			if (signPolExtensions != null)
				signPolExtensions.Print(_out, ja.jd.Cz(), _level + 1);
			Indent(_out, _level);
			_out.WriteLine(ja.jd.b());
		}
	}
}
