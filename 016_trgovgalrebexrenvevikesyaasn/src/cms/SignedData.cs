/*
 * Represents the CMS SignedData SEQUENCE and decodes, encodes and prints it in BER. Its fields are
 * version, digest algorithms, encapsulated content, optional certificates [0], optional revocation
 * data [1] and signer infos. Decode matches each field's tag in order, throwing
 * Asn1MissingRequiredException for any absent required field and skipping absent optional ones.
 * The two optional fields are implicitly tagged, so their inner types are decoded and encoded
 * without their own tags and the context tags are handled here. Encode writes the fields in
 * reverse order into a buffer that fills from the end.
 */
using System;
namespace tr.gov.galrebex.renvevik.esya.asn.cms
{
	public class SignedData : Com.Objsys.Asn1.Runtime.Asn1Type
	{
		static SignedData()
		{
			SetKey2(_cmsValues._rtkey);
		}
		
		public CMSVersion version;
		public DigestAlgorithmIdentifiers digestAlgorithms;
		public EncapsulatedContentInfo encapContentInfo;
		/// <summary>
		/// The [0] and [1] fields are optional: null means absent, and they are then left out of
		/// the encoding. All other fields must be set before Encode.
		/// </summary>
		public CertificateSet certificates;
		public RevocationInfoChoices crls;
		public SignerInfos signerInfos;
		
#region Constructors
		public SignedData()
		{
			Init();
		}
		public SignedData(CMSVersion version_, DigestAlgorithmIdentifiers digestAlgorithms_, EncapsulatedContentInfo encapContentInfo_, CertificateSet certificates_, RevocationInfoChoices crls_, SignerInfos signerInfos_)
		{
			this.version = version_;
			this.digestAlgorithms = digestAlgorithms_;
			this.encapContentInfo = encapContentInfo_;
			this.certificates = certificates_;
			this.crls = crls_;
			this.signerInfos = signerInfos_;
		}
		public SignedData(CMSVersion version_, DigestAlgorithmIdentifiers digestAlgorithms_, EncapsulatedContentInfo encapContentInfo_, SignerInfos signerInfos_)
		{
			this.version = version_;
			this.digestAlgorithms = digestAlgorithms_;
			this.encapContentInfo = encapContentInfo_;
			this.signerInfos = signerInfos_;
		}
		/// <summary>
		/// The long overloads wrap the version number in a new CMSVersion.
		/// </summary>
		public SignedData(long version_, DigestAlgorithmIdentifiers digestAlgorithms_, EncapsulatedContentInfo encapContentInfo_, CertificateSet certificates_, RevocationInfoChoices crls_, SignerInfos signerInfos_)
		{
			this.version = new CMSVersion(version_);
			this.digestAlgorithms = digestAlgorithms_;
			this.encapContentInfo = encapContentInfo_;
			this.certificates = certificates_;
			this.crls = crls_;
			this.signerInfos = signerInfos_;
		}
		public SignedData(long version_, DigestAlgorithmIdentifiers digestAlgorithms_, EncapsulatedContentInfo encapContentInfo_, SignerInfos signerInfos_)
		{
			this.version = new CMSVersion(version_);
			this.digestAlgorithms = digestAlgorithms_;
			this.encapContentInfo = encapContentInfo_;
			this.signerInfos = signerInfos_;
		}
#endregion
		
		public  void  Init()
		{
			version = null;
			digestAlgorithms = null;
			encapContentInfo = null;
			certificates = null;
			crls = null;
			signerInfos = null;
		}

		public override void  Decode(Com.Objsys.Asn1.Runtime.Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			int bytesDecoded;
			int totalLength = 0;
			if (explicitTagging)
			{
				totalLength = MatchTag(buffer, Com.Objsys.Asn1.Runtime.Asn1Tag.SEQUENCE);
			}
			else
			{
				totalLength = implicitLength;
			}
			// Clears all fields so no optional value from an earlier decode survives into this
			// one.
			Init();
			Com.Objsys.Asn1.Runtime.Asn1BerDecodeContext seqContext = new Com.Objsys.Asn1.Runtime.Asn1BerDecodeContext(buffer, totalLength);
			Com.Objsys.Asn1.Runtime.IntHolder elemLen = new Com.Objsys.Asn1.Runtime.IntHolder();
			// Universal tags are used here: 2 is INTEGER for the version, constructed 17 is SET
			// for the digest algorithms and signer infos, and constructed 16 is SEQUENCE for the
			// content info.
			if (seqContext.MatchElemTag((short) 0, (short) 0, 2, elemLen, false))
			{
				version = new CMSVersion();
				version.Decode(buffer, true, elemLen.mValue);
			}
			else
			{
				throw new Com.Objsys.Asn1.Runtime.Asn1MissingRequiredException(buffer);
			}
			if (seqContext.MatchElemTag((short) 0, (short) 32, 17, elemLen, false))
			{
				digestAlgorithms = new DigestAlgorithmIdentifiers();
				digestAlgorithms.Decode(buffer, true, elemLen.mValue);
			}
			else
			{
				throw new Com.Objsys.Asn1.Runtime.Asn1MissingRequiredException(buffer);
			}
			if (seqContext.MatchElemTag((short) 0, (short) 32, 16, elemLen, false))
			{
				encapContentInfo = new EncapsulatedContentInfo();
				encapContentInfo.Decode(buffer, true, elemLen.mValue);
			}
			else
			{
				throw new Com.Objsys.Asn1.Runtime.Asn1MissingRequiredException(buffer);
			}
			// Context-specific constructed tag [0], the 0x80 class plus the constructed bit.
			// ByteCount before and after the inner decode checks that exactly the declared length
			// was consumed. A length of -9999, which the code treats as indefinite, skips that
			// check and instead requires an end-of-contents tag.
			if (seqContext.MatchElemTag((short) 0x80, (short) 32, 0, elemLen, true))
			{
				bytesDecoded = buffer.ByteCount;
				certificates = new CertificateSet();
				certificates.Decode(buffer, false, elemLen.mValue);
				if (buffer.ByteCount - bytesDecoded != elemLen.mValue && elemLen.mValue != - 9999)
					throw new Com.Objsys.Asn1.Runtime.Asn1InvalidLengthException();
				if (elemLen.mValue == - 9999)
				{
					MatchTag(buffer, Com.Objsys.Asn1.Runtime.Asn1Tag.EOC);
				}
			}
			// Same pattern as [0], for the revocation data under context tag [1].
			if (seqContext.MatchElemTag((short) 0x80, (short) 32, 1, elemLen, true))
			{
				bytesDecoded = buffer.ByteCount;
				crls = new RevocationInfoChoices();
				crls.Decode(buffer, false, elemLen.mValue);
				if (buffer.ByteCount - bytesDecoded != elemLen.mValue && elemLen.mValue != - 9999)
					throw new Com.Objsys.Asn1.Runtime.Asn1InvalidLengthException();
				if (elemLen.mValue == - 9999)
				{
					MatchTag(buffer, Com.Objsys.Asn1.Runtime.Asn1Tag.EOC);
				}
			}
			if (seqContext.MatchElemTag((short) 0, (short) 32, 17, elemLen, false))
			{
				signerInfos = new SignerInfos();
				signerInfos.Decode(buffer, true, elemLen.mValue);
			}
			else
			{
				throw new Com.Objsys.Asn1.Runtime.Asn1MissingRequiredException(buffer);
			}
			// When the outer SEQUENCE was read here with the -9999 length, its closing
			// end-of-contents tag is consumed after the last field.
			if (explicitTagging && totalLength == - 9999)
			{
				MatchTag(buffer, Com.Objsys.Asn1.Runtime.Asn1Tag.EOC);
			}
		}

		public override int Encode(Com.Objsys.Asn1.Runtime.Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int totalLength = 0;
			
			// signerInfos goes first because the buffer fills from the end. version, written last,
			// ends up at the front of the output.
			int enc_len = signerInfos.Encode(buffer, true);
			totalLength += enc_len;
			
			if (crls != null)
			{
				// Encoded without its own tag, then wrapped in context tag [1]. enc_len includes
				// the added tag and length bytes.
				enc_len = crls.Encode(buffer, false);
				enc_len += buffer.EncodeTagAndLength((short) 0x80, (short) 32, 1, enc_len);
				totalLength += enc_len;
			}
			
			if (certificates != null)
			{
				enc_len = certificates.Encode(buffer, false);
				// For example, 300 bytes of certificates get tag 0xA0 and a three-byte long-form
				// length (0x82 0x01 0x2C), so enc_len becomes 304.
				enc_len += buffer.EncodeTagAndLength((short) 0x80, (short) 32, 0, enc_len);
				totalLength += enc_len;
			}
			
			enc_len = encapContentInfo.Encode(buffer, true);
			totalLength += enc_len;
			
			enc_len = digestAlgorithms.Encode(buffer, true);
			totalLength += enc_len;
			
			enc_len = version.Encode(buffer, true);
			totalLength += enc_len;
			
			if (explicitTagging)
			{
				totalLength += buffer.EncodeTagAndLength(Com.Objsys.Asn1.Runtime.Asn1Tag.SEQUENCE, totalLength);
			}
			return totalLength;
		}

		public override void  Print(System.IO.TextWriter _out, System.String _varName, int _level)
		{
			Indent(_out, _level);
			_out.WriteLine(_varName + ja.jd.A());
			if (version != null)
			{
				version.Print(_out, ja.jd.bc(), _level + 1);
			}
			if (digestAlgorithms != null)
			{
				digestAlgorithms.Print(_out, ja.jd.GJ(), _level + 1);
			}
			if (encapContentInfo != null)
			{
				encapContentInfo.Print(_out, ja.jd.fp(), _level + 1);
			}
			if (certificates != null)
			{
				certificates.Print(_out, ja.jd.gj(), _level + 1);
			}
			if (crls != null)
			{
				crls.Print(_out, ja.jd.fz(), _level + 1);
			}
			if (signerInfos != null)
			{
				signerInfos.Print(_out, ja.jd.gK(), _level + 1);
			}
			Indent(_out, _level);
			_out.WriteLine(ja.jd.b());
		}
	}   //SignedData
}
