/*
 * Represents a SEQUENCE with two optional parts, a hash algorithm under explicit context tag [0]
 * and a certificate identifier under [1], followed by a required BIT STRING hash value. Decode
 * tries each tag in order, leaves absent optional fields null and throws when the BIT STRING is
 * missing. Encode writes the hash first and the algorithm last; because the buffer fills toward
 * its front, the output reads in field order. Print shows only the fields that are set.
 */
using tr.gov.galrebex.renvevik.esya.asn.crmf;
using tr.gov.galrebex.renvevik.esya.asn.x509;
using Com.Objsys.Asn1.Runtime;
using System.IO;

namespace tr.gov.galrebex.renvevik.esya.asn.cmp
{
	public class OOBCertHash : Asn1Type
	{
		public AlgorithmIdentifier hashAlg;

		public CertId certId;

		public Asn1BitString hashVal;

		static OOBCertHash()
		{
			Com.Objsys.Asn1.Runtime.Asn1Type.SetKey2(_cmpValues._rtkey);
		}

		public OOBCertHash()
			: base()
		{
			Init();
		}

		public OOBCertHash(AlgorithmIdentifier hashAlg_, CertId certId_, Asn1BitString hashVal_
			)
			: base()
		{
			hashAlg = hashAlg_;
			certId = certId_;
			hashVal = hashVal_;
		}

		/// <summary>
		/// Sets only the required hash value; the optional parts stay null and Encode leaves them
		/// out.
		/// </summary>
		public OOBCertHash(Asn1BitString hashVal_)
			: base()
		{
			hashVal = hashVal_;
		}

		/// <summary>
		/// Decode calls this first so that optional parts absent from the new input read as null.
		/// </summary>
		public void Init()
		{
			hashAlg = null;
			certId = null;
			hashVal = null;
		}

		public override void Decode(Com.Objsys.Asn1.Runtime.Asn1BerDecodeBuffer buffer
			, bool explicitTagging, int implicitLength)
		{
			int decodeLength;
			decodeLength = explicitTagging ? MatchTag(buffer, Com.Objsys.Asn1.Runtime.Asn1Tag
				.SEQUENCE) : implicitLength;
			Init();
			Com.Objsys.Asn1.Runtime.Asn1BerDecodeContext context = new Com.Objsys.Asn1.Runtime.Asn1BerDecodeContext
				(buffer, decodeLength);
			Com.Objsys.Asn1.Runtime.IntHolder lenHolder = new Com.Objsys.Asn1.Runtime.IntHolder
				();
			// Explicit [0] wrapper: the algorithm is decoded inside it, and the bytes consumed
			// must equal the wrapper's length unless that length is -9999.
			if (context.MatchElemTag(128, 32, 0, lenHolder, true))
			{
				int startByteCnt_ = buffer.ByteCount;
				hashAlg = new AlgorithmIdentifier();
				hashAlg.Decode(buffer, true, lenHolder.mValue);
				if (buffer.ByteCount - startByteCnt_ != lenHolder.mValue && lenHolder.mValue != -9999)
				{
					throw new Asn1InvalidLengthException();
				}
			}
			// Same check for the [1] wrapper around CertId; a length mismatch throws
			// Asn1InvalidLengthException.
			if (context.MatchElemTag(128, 32, 1, lenHolder, true))
			{
				int startByteCnt_ = buffer.ByteCount;
				certId = new CertId();
				certId.Decode(buffer, true, lenHolder.mValue);
				if (buffer.ByteCount - startByteCnt_ != lenHolder.mValue && lenHolder.mValue != -9999)
				{
					throw new Asn1InvalidLengthException();
				}
			}
			// Universal primitive tag 3 is BIT STRING; decoding fails here when it is absent, even
			// if both optional parts were found.
			if (context.MatchElemTag(0, 0, 3, lenHolder, false))
			{
				hashVal = new Asn1BitString();
				hashVal.Decode(buffer, true, lenHolder.mValue);
			}
			else
			{
				throw new Asn1MissingRequiredException(buffer);
			}
		}

		public override int Encode(Com.Objsys.Asn1.Runtime.Asn1BerEncodeBuffer buffer, bool
			 explicitTagging)
		{
			int encodeLength = 0;
			int encodedLength;
			// hashVal is not null-checked, so it must be set before Encode.
			encodedLength = hashVal.Encode(buffer, true);
			encodeLength += encodedLength;
			if (certId != null)
			{
				encodedLength = certId.Encode(buffer, true);
				// The identifier gets a constructed context [1] header sized to its own encoding;
				// for example, 40 content bytes give a header announcing 40.
				encodedLength += buffer.EncodeTagAndLength(128, 32, 1, encodedLength);
				encodeLength += encodedLength;
			}
			if (hashAlg != null)
			{
				encodedLength = hashAlg.Encode(buffer, true);
				// The algorithm is written last, so its [0] wrapper ends up first in the finished
				// bytes.
				encodedLength += buffer.EncodeTagAndLength(128, 32, 0, encodedLength);
				encodeLength += encodedLength;
			}
			if (explicitTagging)
			{
				encodeLength += buffer.EncodeTagAndLength(Com.Objsys.Asn1.Runtime.Asn1Tag.SEQUENCE
					, encodeLength);
			}
			return encodeLength;
		}

		public override void Print(TextWriter _out, string _varName, int _level)
		{
			Indent(_out, _level);
			_out.WriteLine(_varName + " ::= {");
			if (hashAlg != null)
			{
				hashAlg.Print(_out, "hashAlg", _level + 1);
			}
			if (certId != null)
			{
				certId.Print(_out, "certId", _level + 1);
			}
			if (hashVal != null)
			{
				hashVal.Print(_out, "hashVal", _level + 1);
			}
			Indent(_out, _level);
			_out.WriteLine("}");
		}
	}
}
