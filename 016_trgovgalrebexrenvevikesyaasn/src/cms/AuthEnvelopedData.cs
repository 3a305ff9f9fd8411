/*
 * Holds the seven fields of an AuthEnvelopedData value and converts them to and from BER through
 * the ASN.1 runtime. Decode reads the fields strictly in sequence order. It rejects input that
 * lacks version, recipientInfos, authEncryptedContentInfo or mac, and accepts originatorInfo,
 * authAttrs and unauthAttrs only under context tags [0], [1] and [2]. Encode walks the same fields
 * backwards, writing each field's content before its tag and length, and adds a SEQUENCE header
 * when explicitTagging is set. Print writes the non-null fields as an indented tree, and all three
 * work on the same public fields.
 */
using Com.Objsys.Asn1.Runtime;
namespace tr.gov.galrebex.renvevik.esya.asn.cms
{
	using System;
	using System.IO;
	using tr.gov.galrebex.renvevik.esya.asn.x509;
	
	// Referenced classes of package tr.gov.galrebex.renvevik.esya.asn.cms:
	//            CMSVersion, OriginatorInfo, RecipientInfos, EncryptedContentInfo,
	//            AuthAttributes, UnauthAttributes
	
	public class AuthEnvelopedData : Asn1Type
	{
		
		/// <summary>
		/// Required on both paths: Decode throws Asn1MissingRequiredException when it is absent,
		/// and Encode uses it without a null check, as it also does recipientInfos,
		/// authEncryptedContentInfo and mac.
		/// </summary>
		public CMSVersion version;
		/// <summary>
		/// Optional; when null, Encode leaves out the [0] element, and the field stays null after
		/// Decode when the tag is not found.
		/// </summary>
		public OriginatorInfo originatorInfo;
		public RecipientInfos recipientInfos;
		public EncryptedContentInfo authEncryptedContentInfo;
		public AuthAttributes authAttrs;
		public Asn1OctetString mac;
		public UnauthAttributes unauthAttrs;
		
		/// <summary>
		/// Starts with every field null, so the required fields must be assigned before Encode is
		/// called.
		/// </summary>
		public AuthEnvelopedData()
		{
			Init();
		}
		/// <summary>
		/// Runs once before the type is first used and passes the key from _cmsValues to
		/// Asn1Type.SetKey2; the other types here do the same with their own key.
		/// </summary>
		static AuthEnvelopedData()
		{
			Asn1Type.SetKey2(_cmsValues._rtkey);
		}
		
		public AuthEnvelopedData(CMSVersion version_, OriginatorInfo originatorInfo_, RecipientInfos recipientInfos_, EncryptedContentInfo authEncryptedContentInfo_, AuthAttributes authAttrs_, Asn1OctetString mac_, UnauthAttributes unauthAttrs_)
		{
			version = version_;
			originatorInfo = originatorInfo_;
			recipientInfos = recipientInfos_;
			authEncryptedContentInfo = authEncryptedContentInfo_;
			authAttrs = authAttrs_;
			mac = mac_;
			unauthAttrs = unauthAttrs_;
		}
		
		/// <summary>
		/// Leaves the three optional fields null, so Encode omits their tagged elements.
		/// </summary>
		public AuthEnvelopedData(CMSVersion version_, RecipientInfos recipientInfos_, EncryptedContentInfo authEncryptedContentInfo_, Asn1OctetString mac_)
		{
			version = version_;
			recipientInfos = recipientInfos_;
			authEncryptedContentInfo = authEncryptedContentInfo_;
			mac = mac_;
		}
		
		/// <summary>
		/// Wraps plain values: version_ becomes a CMSVersion integer and the mac_ bytes become an
		/// Asn1OctetString.
		/// </summary>
		public AuthEnvelopedData(long version_, OriginatorInfo originatorInfo_, RecipientInfos recipientInfos_, EncryptedContentInfo authEncryptedContentInfo_, AuthAttributes authAttrs_, byte[] mac_, UnauthAttributes unauthAttrs_)
		{
			version = new CMSVersion(version_);
			originatorInfo = originatorInfo_;
			recipientInfos = recipientInfos_;
			authEncryptedContentInfo = authEncryptedContentInfo_;
			authAttrs = authAttrs_;
			mac = new Asn1OctetString(mac_);
			unauthAttrs = unauthAttrs_;
		}
		
		public AuthEnvelopedData(long version_, RecipientInfos recipientInfos_, EncryptedContentInfo authEncryptedContentInfo_, byte[] mac_)
		{
			version = new CMSVersion(version_);
			recipientInfos = recipientInfos_;
			authEncryptedContentInfo = authEncryptedContentInfo_;
			mac = new Asn1OctetString(mac_);
		}
		
		/// <summary>
		/// Clears every field; Decode calls this first so values from an earlier decode never carry
		/// over into a new one.
		/// </summary>
		public void  Init()
		{
			version = null;
			originatorInfo = null;
			recipientInfos = null;
			authEncryptedContentInfo = null;
			authAttrs = null;
			mac = null;
			unauthAttrs = null;
			
			return ;
		}
		
		public  override void  Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			// With explicitTagging the SEQUENCE header is read here and its length bounds the
			// context; otherwise the caller has already read the header and passes its length in
			// implicitLength.
			int seqLen = explicitTagging?MatchTag(buffer, Asn1Tag.SEQUENCE):implicitLength;
			
			Init();
			// The context covers the seqLen bytes of this structure; each MatchElemTag checks the
			// next element's tag and places that element's length in lenHolder.
			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, seqLen);
			IntHolder lenHolder = new IntHolder();
			// Version must come first as a universal primitive INTEGER (tag number 2); any other
			// first element throws Asn1MissingRequiredException.
			if (context.MatchElemTag((short) (Com.Objsys.Asn1.Runtime.Asn1Tag.UNIVERSAL), (short) (Com.Objsys.Asn1.Runtime.Asn1Tag.PRIMITIVE), (int) (2), lenHolder, false))
			{
				version = new CMSVersion();
				version.Decode(buffer, true, lenHolder.mValue);
			}
			else
				throw new Asn1MissingRequiredException(buffer);
			
			// Optional [0]: its content is decoded implicitly with the length taken from
			// lenHolder.
			if (context.MatchElemTag((short) (Com.Objsys.Asn1.Runtime.Asn1Tag.CONTEXT), (short) (Com.Objsys.Asn1.Runtime.Asn1Tag.CONSTRUCTED), (int) (0), lenHolder, true))
			{
				// Bytes consumed are compared with the declared length, and a mismatch throws
				// Asn1InvalidLengthException. When the length is -9999 the check is skipped, and
				// an end-of-contents tag must follow, which is consumed next.
				int mark3 = buffer.ByteCount;
				originatorInfo = new OriginatorInfo();
				originatorInfo.Decode(buffer, false, lenHolder.mValue);
				if (buffer.ByteCount - mark3 != lenHolder.mValue && lenHolder.mValue != -9999)
					throw new Asn1InvalidLengthException();
				if (lenHolder.mValue == -9999)
					Asn1Type.MatchTag(buffer, Asn1Tag.EOC);
			}
			
			// Tag number 17 is the universal SET tag.
			if (context.MatchElemTag((short) (Com.Objsys.Asn1.Runtime.Asn1Tag.UNIVERSAL), (short) (Com.Objsys.Asn1.Runtime.Asn1Tag.CONSTRUCTED), (int) (17), lenHolder, false))
			{
				recipientInfos = new RecipientInfos();
				recipientInfos.Decode(buffer, true, lenHolder.mValue);
			}
			else
				throw new Asn1MissingRequiredException(buffer);
			
			// Tag number 16 is the universal SEQUENCE tag.
			if (context.MatchElemTag((short) (Com.Objsys.Asn1.Runtime.Asn1Tag.UNIVERSAL), (short) (Com.Objsys.Asn1.Runtime.Asn1Tag.CONSTRUCTED), (int) (16), lenHolder, false))
			{
				authEncryptedContentInfo = new EncryptedContentInfo();
				authEncryptedContentInfo.Decode(buffer, true, lenHolder.mValue);
			}
			else
				throw new Asn1MissingRequiredException(buffer);
			
			// Same implicit decode and length check as originatorInfo, here under [1].
			if (context.MatchElemTag((short) (Com.Objsys.Asn1.Runtime.Asn1Tag.CONTEXT), (short) (Com.Objsys.Asn1.Runtime.Asn1Tag.CONSTRUCTED), (int) (1), lenHolder, true))
			{
				int mark3 = buffer.ByteCount;
				authAttrs = new AuthAttributes();
				authAttrs.Decode(buffer, false, lenHolder.mValue);
				if (buffer.ByteCount - mark3 != lenHolder.mValue && lenHolder.mValue != -9999)
					throw new Asn1InvalidLengthException();
				if (lenHolder.mValue == -9999)
					Asn1Type.MatchTag(buffer, Asn1Tag.EOC);
			}
			
			// Tag number 4 is the universal OCTET STRING; it must follow authAttrs or, when
			// authAttrs is absent, authEncryptedContentInfo.
			if (context.MatchElemTag((short) (Com.Objsys.Asn1.Runtime.Asn1Tag.UNIVERSAL), (short) (Com.Objsys.Asn1.Runtime.Asn1Tag.PRIMITIVE), (int) (4), lenHolder, false))
			{
				mac = new Asn1OctetString();
				mac.Decode(buffer, true, lenHolder.mValue);
			}
			else
				throw new Asn1MissingRequiredException(buffer);
			
			if (context.MatchElemTag((short) (Com.Objsys.Asn1.Runtime.Asn1Tag.CONTEXT), (short) (Com.Objsys.Asn1.Runtime.Asn1Tag.CONSTRUCTED), (int) (2), lenHolder, true))
			{
				int mark3 = buffer.ByteCount;
				unauthAttrs = new UnauthAttributes();
				unauthAttrs.Decode(buffer, false, lenHolder.mValue);
				if (buffer.ByteCount - mark3 != lenHolder.mValue && lenHolder.mValue != -9999)
					throw new Asn1InvalidLengthException();
				if (lenHolder.mValue == -9999)
					Asn1Type.MatchTag(buffer, Asn1Tag.EOC);
			}
			
			// Closes an outer SEQUENCE whose length was -9999 by consuming its end-of-contents
			// tag.
			if (explicitTagging && seqLen == -9999)
				Asn1Type.MatchTag(buffer, Asn1Tag.EOC);
			
			return ;
		}
		
		/// <summary>
		/// The buffer receives content before its tag and length, so fields are encoded from last
		/// to first: unauthAttrs, mac, authAttrs, authEncryptedContentInfo, recipientInfos,
		/// originatorInfo, version. Each call returns the bytes it added, and their sum is the
		/// length of this SEQUENCE.
		/// </summary>
		public  override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int encodedLength = 0;
			
			
			int totalLength;
			
			
			if (unauthAttrs != null)
			{
				totalLength = unauthAttrs.Encode(buffer, false);
				// The optional attribute sets are encoded without their own header and then given
				// context tag [2], [1] or [0], matching the implicit decode; for example, 40
				// content bytes under [2] become 42 bytes.
				totalLength += buffer.EncodeTagAndLength((short) (Com.Objsys.Asn1.Runtime.Asn1Tag.CONTEXT), (short) (Com.Objsys.Asn1.Runtime.Asn1Tag.CONSTRUCTED), (int) (2), totalLength);
				encodedLength += totalLength;
			}
			
			
			totalLength = mac.Encode(buffer, true);
			encodedLength += totalLength;
			
			if (authAttrs != null)
			{
				totalLength = authAttrs.Encode(buffer, false);
				totalLength += buffer.EncodeTagAndLength((short) (Com.Objsys.Asn1.Runtime.Asn1Tag.CONTEXT), (short) (Com.Objsys.Asn1.Runtime.Asn1Tag.CONSTRUCTED), (int) (1), totalLength);
				encodedLength += totalLength;
			}
			
			
			totalLength = authEncryptedContentInfo.Encode(buffer, true);
			encodedLength += totalLength;
			
			
			totalLength = recipientInfos.Encode(buffer, true);
			encodedLength += totalLength;
			
			if (originatorInfo != null)
			{
				totalLength = originatorInfo.Encode(buffer, false);
				totalLength += buffer.EncodeTagAndLength((short) (Com.Objsys.Asn1.Runtime.Asn1Tag.CONTEXT), (short) (Com.Objsys.Asn1.Runtime.Asn1Tag.CONSTRUCTED), (int) (0), totalLength);
				encodedLength += totalLength;
			}
			
			
			totalLength = version.Encode(buffer, true);
			encodedLength += totalLength;
			
			if (explicitTagging)
			{
				// Example: content totalling 300 bytes gets tag 0x30 and length bytes 0x82 0x01
				// 0x2C, so 304 is returned.
				encodedLength += buffer.EncodeTagAndLength(Com.Objsys.Asn1.Runtime.Asn1Tag.SEQUENCE, encodedLength);
			}
			
			return encodedLength;
		}
		
		/// <summary>
		/// Prints a header line with _varName, then each non-null field one level deeper under its
		/// own label, then a closing line at _level; null fields are skipped rather than printed as
		/// empty.
		/// </summary>
		public override  void  Print(TextWriter _out, System.String _varName, int _level)
		{
			Indent(_out, _level);
			_out.WriteLine(_varName + ja.jd.A());
			
			
			if (version != null)
			{
				version.Print(_out, ja.jd.bc(), _level + 1);
			}
			
			
			if (originatorInfo != null)
			{
				originatorInfo.Print(_out, ja.jd.fO(), _level + 1);
			}
			
			
			if (recipientInfos != null)
			{
				recipientInfos.Print(_out, ja.jd.fo(), _level + 1);
			}
			
			
			if (authEncryptedContentInfo != null)
			{
				authEncryptedContentInfo.Print(_out, ja.jd.fR(), _level + 1);
			}
			
			
			if (authAttrs != null)
			{
				authAttrs.Print(_out, ja.jd.fQ(), _level + 1);
			}
			
			
			if (mac != null)
			{
				mac.Print(_out, ja.jd.dk(), _level + 1);
			}
			
			
			if (unauthAttrs != null)
			{
				unauthAttrs.Print(_out, ja.jd.fq(), _level + 1);
			}
			
			
			Indent(_out, _level);
			_out.WriteLine(ja.jd.b());
		}
	}
}
