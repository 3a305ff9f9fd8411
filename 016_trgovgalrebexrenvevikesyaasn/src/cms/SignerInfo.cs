/*
 * Holds a BER SEQUENCE of seven fields in this order: version, sid, digest algorithm, optional
 * signed attributes under implicit [0], signature algorithm, signature octet string, and optional
 * unsigned attributes under implicit [1]. Decode reads the fields in that order and throws
 * Asn1MissingRequiredException when a required one is absent. Encode writes them from last to
 * first, so each length is known before its header. A null field marks an absent optional member,
 * and Print skips every null field.
 */
namespace tr.gov.galrebex.renvevik.esya.asn.cms
{
	using System;
	using System.IO;
	using Com.Objsys.Asn1.Runtime;

	using AlgorithmIdentifier = tr.gov.galrebex.renvevik.esya.asn.x509.AlgorithmIdentifier;

	public class SignerInfo : Asn1Type
	{
		public CMSVersion version;

		public SignerIdentifier sid;

		public AlgorithmIdentifier digestAlgorithm;

		public SignedAttributes signedAttrs;

		public AlgorithmIdentifier signatureAlgorithm;

		public Asn1OctetString signature;

		public UnsignedAttributes unsignedAttrs;

		public SignerInfo()
		{
			Init();
		}


		public SignerInfo(CMSVersion version_, SignerIdentifier sid_, AlgorithmIdentifier digestAlgorithm_, SignedAttributes signedAttrs_, AlgorithmIdentifier signatureAlgorithm_, Asn1OctetString signature_, UnsignedAttributes unsignedAttrs_)
		{
			version = version_;
			sid = sid_;
			digestAlgorithm = digestAlgorithm_;
			signedAttrs = signedAttrs_;
			signatureAlgorithm = signatureAlgorithm_;
			signature = signature_;
			unsignedAttrs = unsignedAttrs_;
		}


		public SignerInfo(CMSVersion version_, SignerIdentifier sid_, AlgorithmIdentifier digestAlgorithm_, AlgorithmIdentifier signatureAlgorithm_, Asn1OctetString signature_)
		{
			version = version_;
			sid = sid_;
			digestAlgorithm = digestAlgorithm_;
			signatureAlgorithm = signatureAlgorithm_;
			signature = signature_;
		}


		/// <summary>
		/// These overloads wrap a raw version number and signature bytes into CMSVersion and
		/// Asn1OctetString. The overloads without attribute parameters leave both attribute fields
		/// null, so Encode omits them.
		/// </summary>
		public SignerInfo(long version_, SignerIdentifier sid_, AlgorithmIdentifier digestAlgorithm_, SignedAttributes signedAttrs_, AlgorithmIdentifier signatureAlgorithm_, byte[] signature_, UnsignedAttributes unsignedAttrs_)
		{
			version = new CMSVersion(version_);
			sid = sid_;
			digestAlgorithm = digestAlgorithm_;
			signedAttrs = signedAttrs_;
			signatureAlgorithm = signatureAlgorithm_;
			signature = new Asn1OctetString(signature_);
			unsignedAttrs = unsignedAttrs_;
		}


		public SignerInfo(long version_, SignerIdentifier sid_, AlgorithmIdentifier digestAlgorithm_, AlgorithmIdentifier signatureAlgorithm_, byte[] signature_)
		{
			version = new CMSVersion(version_);
			sid = sid_;
			digestAlgorithm = digestAlgorithm_;
			signatureAlgorithm = signatureAlgorithm_;
			signature = new Asn1OctetString(signature_);
		}


		/// <summary>
		/// Decode calls Init first, so a reused instance keeps no values from an earlier decode.
		/// </summary>
		public void Init()
		{
			version = null;
			sid = null;
			digestAlgorithm = null;
			signedAttrs = null;
			signatureAlgorithm = null;
			signature = null;
			unsignedAttrs = null;
		}


		static SignerInfo()
		{
			Asn1Type.SetKey2(_cmsValues._rtkey);
		}


		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			// With explicit tagging, the outer SEQUENCE tag is matched here and its length read.
			// Otherwise the caller has already consumed the tag and passes the content length.
			int seqOflen = explicitTagging ? Asn1Type.MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;
			Init();


			// The context tracks the bytes left in this SEQUENCE. MatchElemTag and Expired use it
			// to tell when the fields run out.
			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, seqOflen);
			IntHolder elemLen = new IntHolder();

			if (context.MatchElemTag((short) 0, (short) 0, 2, elemLen, false))
			{
				version = new CMSVersion();
				((Asn1Type) version).Decode(buffer, true, elemLen.mValue);
			}
			else
			{
				throw new Asn1MissingRequiredException(buffer);
			}

			if (!context.Expired())
			{
				// sid is an untagged CHOICE, so its tag is peeked without being consumed. The tag
				// must be one of the two that SignerIdentifier.Decode accepts: SEQUENCE or context
				// [0].
				Asn1Tag tag = buffer.PeekTag();
				if (tag.Equals((short) 0, (short) 32, 16) || tag.Equals((short) 128, (short) 0, 0))
				{
					sid = new SignerIdentifier();
					((Asn1Type) sid).Decode(buffer, true, elemLen.mValue);
				}
				else
				{
					throw new Asn1MissingRequiredException(buffer);
				}
			}
			else
			{
				throw new Asn1MissingRequiredException(buffer);
			}

			if (context.MatchElemTag((short) 0, (short) 32, 16, elemLen, false))
			{
				digestAlgorithm = new AlgorithmIdentifier();
				digestAlgorithm.Decode(buffer, true, elemLen.mValue);
			}
			else
			{
				throw new Asn1MissingRequiredException(buffer);
			}

			// The signed attributes are implicitly tagged, so they decode with explicitTagging
			// false. The bytes consumed must match the [0] length. When that length is -9999, no
			// count check is made and an end-of-contents marker is matched instead.
			if (context.MatchElemTag((short) 128, (short) 32, 0, elemLen, true))
			{
				int itemCounter = buffer.ByteCount;
				signedAttrs = new SignedAttributes();
				signedAttrs.Decode(buffer, false, elemLen.mValue);
				if (buffer.ByteCount - itemCounter != elemLen.mValue && elemLen.mValue != - 9999)
				{
					throw new Asn1InvalidLengthException();
				}
				if (elemLen.mValue == - 9999)
				{
					Asn1Type.MatchTag(buffer, Asn1Tag.EOC);
				}
			}

			if (context.MatchElemTag((short) 0, (short) 32, 16, elemLen, false))
			{
				signatureAlgorithm = new AlgorithmIdentifier();
				signatureAlgorithm.Decode(buffer, true, elemLen.mValue);
			}
			else
			{
				throw new Asn1MissingRequiredException(buffer);
			}

			if (context.MatchElemTag((short) 0, (short) 0, 4, elemLen, false))
			{
				signature = new Asn1OctetString();
				((Asn1Type) signature).Decode(buffer, true, elemLen.mValue);
			}
			else
			{
				throw new Asn1MissingRequiredException(buffer);
			}

			// The unsigned attributes under [1] follow the same length rule as the signed
			// attributes, including the end-of-contents match for a -9999 length.
			if (context.MatchElemTag((short) 128, (short) 32, 1, elemLen, true))
			{
				int itemCounter = buffer.ByteCount;
				unsignedAttrs = new UnsignedAttributes();
				unsignedAttrs.Decode(buffer, false, elemLen.mValue);
				if (buffer.ByteCount - itemCounter != elemLen.mValue && elemLen.mValue != - 9999)
				{
					throw new Asn1InvalidLengthException();
				}
				if (elemLen.mValue == - 9999)
				{
					Asn1Type.MatchTag(buffer, Asn1Tag.EOC);
				}
			}

			// An outer length of -9999 is closed by its own end-of-contents marker. That marker is
			// consumed only when this method matched the outer tag.
			if (explicitTagging)
			{
				if (seqOflen == - 9999)
				{
					Asn1Type.MatchTag(buffer, Asn1Tag.EOC);
				}
			}
		}  // decode


		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int seqOfLen = 0;
			int sublen;
			// Optional members are written only when non-null. Each implicit attribute set gets
			// its context tag and length after its content. The required fields are dereferenced
			// without checks, so they must all be set before encoding.
			if (unsignedAttrs != null)
			{
						
				sublen = unsignedAttrs.Encode(buffer, false);
				sublen += buffer.EncodeTagAndLength((short) 128, (short) 32, 1, sublen);
				seqOfLen += sublen;
			}

						
			sublen = ((Asn1Type) signature).Encode(buffer, true);
			seqOfLen += sublen;


						
			sublen = signatureAlgorithm.Encode(buffer, true);
			seqOfLen += sublen;

			if (signedAttrs != null)
			{
								
				sublen = signedAttrs.Encode(buffer, false);
				sublen += buffer.EncodeTagAndLength((short) 128, (short) 32, 0, sublen);
				seqOfLen += sublen;
			}


						
			sublen = digestAlgorithm.Encode(buffer, true);
			seqOfLen += sublen;


						
			sublen = ((Asn1Type) sid).Encode(buffer, true);
			seqOfLen += sublen;


						
			sublen = ((Asn1Type) version).Encode(buffer, true);
			seqOfLen += sublen;


			if (explicitTagging)
			{
				// The SEQUENCE header covers the summed field lengths, and the returned total
				// includes the header bytes.
				seqOfLen += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, seqOfLen);
			}

			return seqOfLen;
		}
		// encode



		public override void Print(TextWriter _out, string _varName, int _level)
		{
			// Each non-null field prints one level deeper than the enclosing braces.
			Indent(_out, _level);
			_out.WriteLine(_varName + " ::= {");

			if (version != null)
			{
				((Asn1Type) version).Print(_out, ja.jd.bc(), _level + 1);
			}
			if (sid != null)
			{
				((Asn1Type) sid).Print(_out, ja.jd.gl(), _level + 1);
			}
			if (digestAlgorithm != null)
			{
				digestAlgorithm.Print(_out, ja.jd.fk(), _level + 1);
			}
			if (signedAttrs != null)
			{
				signedAttrs.Print(_out, ja.jd.gM(), _level + 1);
			}
			if (signatureAlgorithm != null)
			{
				signatureAlgorithm.Print(_out, ja.jd.U(), _level + 1);
			}
			if (signature != null)
			{
				((Asn1Type) signature).Print(_out, ja.jd.u(), _level + 1);
			}
			if (unsignedAttrs != null)
			{
				unsignedAttrs.Print(_out, ja.jd.gm(), _level + 1);
			}

			Indent(_out, _level);
			_out.WriteLine("}");
		}
	}
}
