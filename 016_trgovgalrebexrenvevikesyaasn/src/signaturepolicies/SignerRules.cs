/*
 * Holds the rules a signer must follow and converts them to and from a BER SEQUENCE: an optional
 * external-data flag, required signed and unsigned attribute sets, certificate reference and info
 * requirements, and optional extensions. The two requirement fields act as defaulted values. Init
 * sets them to signerOnly and none, Decode replaces them only when context tags [0] and [1]
 * appear, and Encode writes them only when they differ from those defaults. The two attribute sets
 * share the SEQUENCE tag and are matched by position. Extensions sit under context tag [2] and are
 * omitted when null.
 */
namespace tr.gov.galrebex.renvevik.esya.asn.signaturepolicies
{
	/*element SignerRules*/
	using System;
	using Com.Objsys.Asn1.Runtime;
	using System.IO;

	public class SignerRules : Asn1Type
	{

		public Asn1Boolean externalSignedData;

		public CMSAttrs mandatedSignedAttr;

		public CMSAttrs mandatedUnsignedAttr;

		public CertRefReq mandatedCertificateRef;

		public CertInfoReq mandatedCertificateInfo;

		public SignPolExtensions signPolExtensions;

		static SignerRules() 
		{
			SetKey2(_signaturepoliciesValues._rtkey);
		}

		/*constructor*/
		public SignerRules ()
		{
			Init ();
		}

		/*constructor*/
		public SignerRules (Asn1Boolean externalSignedData_,CMSAttrs mandatedSignedAttr_,CMSAttrs mandatedUnsignedAttr_,
			CertRefReq mandatedCertificateRef_,CertInfoReq mandatedCertificateInfo_,SignPolExtensions signPolExtensions_)
		{
			externalSignedData = externalSignedData_;
			mandatedSignedAttr = mandatedSignedAttr_;
			mandatedUnsignedAttr = mandatedUnsignedAttr_;
			mandatedCertificateRef = mandatedCertificateRef_;
			mandatedCertificateInfo = mandatedCertificateInfo_;
			signPolExtensions = signPolExtensions_;
		}

		/*constructor*/
		public SignerRules (CMSAttrs mandatedSignedAttr_,CMSAttrs mandatedUnsignedAttr_)
		{
			mandatedSignedAttr = mandatedSignedAttr_;
			mandatedUnsignedAttr = mandatedUnsignedAttr_;
			mandatedCertificateRef = CertRefReq.signerOnly();
			mandatedCertificateInfo = CertInfoReq.none();
		}

		/*constructor*/
		public SignerRules (bool externalSignedData_,CMSAttrs mandatedSignedAttr_,CMSAttrs mandatedUnsignedAttr_,
			CertRefReq mandatedCertificateRef_, CertInfoReq mandatedCertificateInfo_,SignPolExtensions signPolExtensions_)
		{
			externalSignedData = new Asn1Boolean(externalSignedData_);
			mandatedSignedAttr = mandatedSignedAttr_;
			mandatedUnsignedAttr = mandatedUnsignedAttr_;
			mandatedCertificateRef = mandatedCertificateRef_;
			mandatedCertificateInfo = mandatedCertificateInfo_;
			signPolExtensions = signPolExtensions_;
		}

		/// <summary>
		/// mandatedCertificateRef and mandatedCertificateInfo are reset to their defaults rather
		/// than to null. After a decode that lacks tag [0] or [1], they still hold values that
		/// Encode can compare.
		/// </summary>
		public void Init()
		{
			externalSignedData = null;
			mandatedSignedAttr = null;
			mandatedUnsignedAttr = null;
			mandatedCertificateRef = CertRefReq.signerOnly();
			mandatedCertificateInfo = CertInfoReq.none();
			signPolExtensions = null;
		}

		public override void Decode (Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			int seqLen = explicitTagging ? MatchTag (buffer, Asn1Tag.SEQUENCE) : implicitLength;
			Init();
			Asn1BerDecodeContext context = new Asn1BerDecodeContext (buffer, seqLen);
			IntHolder val_ = new IntHolder ();
  
			// Universal primitive tag 1 is BOOLEAN. There is no else branch, so an absent flag
			// leaves the field null.
			if (context.MatchElemTag ((System.Int16) 0, (System.Int16) 0, (System.Int16) 1, val_, false))             
			{
				externalSignedData = new Asn1Boolean ();
				externalSignedData.Decode (buffer, true, val_.mValue);
			}

			if (context.MatchElemTag ((System.Int16) 0, (System.Int16) 32, (System.Int16) 16, val_, false))             
			{
				mandatedSignedAttr = new CMSAttrs ();
				mandatedSignedAttr.Decode (buffer, true, val_.mValue);
			}
			else 
			{
				throw new Asn1MissingRequiredException (buffer);
			}

			if (context.MatchElemTag ((System.Int16) 0, (System.Int16) 32, (System.Int16) 16, val_, false))             
			{
				mandatedUnsignedAttr = new CMSAttrs ();
				mandatedUnsignedAttr.Decode (buffer, true, val_.mValue);
			}
			else 
			{
				throw new Asn1MissingRequiredException (buffer);
			}

			// Context-specific constructed tag [0] wraps an ENUMERATED value, and val_ receives
			// the length of the wrapper's content.
			if (context.MatchElemTag ((System.Int16) 128, (System.Int16) 32, (System.Int16) 0, val_, true))             
			{
				// The byte count before the inner decode is saved so that the bytes consumed can
				// be compared with the wrapper length. For example, a content length of 3 must
				// match the ENUMERATED tag, its length octet and one value octet.
				int seqLen2 = buffer.ByteCount;
				int val2 = buffer.DecodeEnumValue (Asn1Enumerated._TAG, true, val_.mValue);
				// ValueOf turns the decoded integer into the enumeration's value object, which
				// replaces the signerOnly default.
				mandatedCertificateRef = CertRefReq.ValueOf(val2);
				if (((buffer.ByteCount - seqLen2) != val_.mValue) && (val_.mValue != -9999)) 
				{
					throw new Asn1InvalidLengthException ();
				}
			}

			if (context.MatchElemTag ((System.Int16) 128, (System.Int16) 32, (System.Int16) 1, val_, true))             
			{
				int seqLen2 = buffer.ByteCount;
				int val2 = buffer.DecodeEnumValue (Asn1Enumerated._TAG, true, val_.mValue);
				mandatedCertificateInfo = CertInfoReq.ValueOf(val2);
				if (((buffer.ByteCount - seqLen2) != val_.mValue) && (val_.mValue != -9999)) 
				{
					throw new Asn1InvalidLengthException ();
				}
			}

			// Extensions under [2] are decoded with their own SEQUENCE tag inside the wrapper and
			// then length-checked in the same way.
			if (context.MatchElemTag ((System.Int16) 128, (System.Int16) 32, (System.Int16) 2, val_, true)) 
			{
				int seqLen2 = buffer.ByteCount;
				signPolExtensions = new SignPolExtensions ();
				signPolExtensions.Decode (buffer, true, val_.mValue);
				if (((buffer.ByteCount - seqLen2) != val_.mValue) && (val_.mValue != -9999)) 
				{
					throw new Asn1InvalidLengthException ();
				}
			}
		}

		public override int Encode (Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int encodedLength = 0;
			int contentLen;
			int encLen;

			// Each context-tagged field is encoded first and then wrapped in its [n] tag and
			// length, since the buffer grows backwards. For example, a 30-byte extension sequence
			// plus a 2-byte [2] header adds 32.
			if (signPolExtensions != null) 
			{
				encLen = signPolExtensions.Encode (buffer, true);
				contentLen = encLen;
				contentLen += buffer.EncodeTagAndLength ((System.Int16) 128, (System.Int16) 32, (System.Int16) 2, contentLen);
				encodedLength += contentLen;
			}

			// mandatedCertificateInfo and mandatedCertificateRef must be non-null here, because
			// Equals is called on them. A value equal to its default is left out, which matches
			// how Decode falls back to that default.
			if (!mandatedCertificateInfo.Equals(CertInfoReq.none())) 
			{
				encLen = mandatedCertificateInfo.Encode (buffer, true);
				contentLen = encLen;
				contentLen += buffer.EncodeTagAndLength ((System.Int16) 128, (System.Int16) 32, (System.Int16) 1, contentLen);
				encodedLength += contentLen;
			}

			if (!mandatedCertificateRef.Equals(CertRefReq.signerOnly())) 
			{
				encLen = mandatedCertificateRef.Encode (buffer, true);
				contentLen = encLen;
				contentLen += buffer.EncodeTagAndLength ((System.Int16) 128, (System.Int16) 32, (System.Int16) 0, contentLen);
				encodedLength += contentLen;
			}

			// Both attribute sets are required and are written without a null check.
			encLen = mandatedUnsignedAttr.Encode (buffer, true);
			encodedLength += encLen;

			encLen = mandatedSignedAttr.Encode (buffer, true);
			encodedLength += encLen;

			// externalSignedData is written last so that it appears first in the output, in the
			// order Decode expects.
			if (externalSignedData != null) 
			{
				encLen = externalSignedData.Encode (buffer, true);
				encodedLength += encLen;
			}
  
			if (explicitTagging) 
			{
				encodedLength += buffer.EncodeTagAndLength (Asn1Tag.SEQUENCE, encodedLength);
			}
			return encodedLength;
		}

		public override void Print (TextWriter _out, string _varName, int _level)
		{
			Indent (_out, _level);
			_out.WriteLine (_varName + ja.jd.A());

			if (externalSignedData != null) 
			{
				externalSignedData.Print (_out, ja.jd.Db(), _level + 1);
			}
			if (mandatedSignedAttr != null) 
			{
				mandatedSignedAttr.Print (_out, ja.jd.DC(), _level + 1);
			}
			if (mandatedUnsignedAttr != null) 
			{
				mandatedUnsignedAttr.Print (_out, ja.jd.Dc(), _level + 1);
			}
			if (mandatedCertificateRef != null) 
			{
				mandatedCertificateRef.Print (_out, ja.jd.DD(), _level + 1);
			}
			if (mandatedCertificateInfo != null) 
			{
				mandatedCertificateInfo.Print (_out, ja.jd.Dd(), _level + 1);
			}
			if (signPolExtensions != null) 
			{
				signPolExtensions.Print (_out, ja.jd.Cz(), _level + 1);
			}
			Indent (_out, _level);
			_out.WriteLine (ja.jd.b());
		}

	}

}
