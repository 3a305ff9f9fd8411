/*
 * Holds a BER-encoded reply SEQUENCE with a required donuskodu enumeration followed by five
 * optional components: the cevapislemtipi enumeration, two UTF8 strings, an ESYACAStatus and an
 * ESYAParametreleri. Decode reads the components strictly in declaration order through one decode
 * context. Encode writes them last-to-first and then prefixes the SEQUENCE tag and length, because
 * the length is only known once the content is written. Print emits a nested value-notation dump
 * that skips null fields. Init resets all six fields to null and runs both in the parameterless
 * constructor and at the start of every Decode, so a reused instance keeps nothing from earlier
 * content.
 */
using System;

using System.IO;

using Com.Objsys.Asn1.Runtime;

using tr.gov.galrebex.renvevik.esya.asn.esya;

namespace tr.gov.galrebex.renvevik.esya.asn.esya
{
	public class ESYACAControlRepMsg : Asn1Type
	{
		public ESYACAControlRepMsg_donuskodu donuskodu;
		public ESYACAControlRepMsg_cevapislemtipi cevapislemtipi;
		public Asn1UTF8String message;
		public Asn1UTF8String errorStr;
		public ESYACAStatus status;
		public ESYAParametreleri params_;
		
		static ESYACAControlRepMsg()
		{
			SetKey2(_esyaValues._rtkey);
		}

		public ESYACAControlRepMsg()
		{
			Init();
		}

		public ESYACAControlRepMsg(ESYACAControlRepMsg_donuskodu donuskodu_, ESYACAControlRepMsg_cevapislemtipi cevapislemtipi_, Asn1UTF8String message_, Asn1UTF8String errorStr_, ESYACAStatus status_, ESYAParametreleri params__)
		{
			donuskodu = donuskodu_;
			cevapislemtipi = cevapislemtipi_;
			message = message_;
			errorStr = errorStr_;
			status = status_;
			params_ = params__;
		}

		/// <summary>
		/// Sets only the required component; the other fields keep their default null and Encode
		/// leaves them out.
		/// </summary>
		public ESYACAControlRepMsg(ESYACAControlRepMsg_donuskodu donuskodu_)
		{
			donuskodu = donuskodu_;
		}

		/// <summary>
		/// Both strings are always wrapped in new Asn1UTF8String objects, so message and errorStr
		/// are non-null after this constructor and Encode includes both.
		/// </summary>
		public ESYACAControlRepMsg(ESYACAControlRepMsg_donuskodu donuskodu_, ESYACAControlRepMsg_cevapislemtipi cevapislemtipi_, System.String message_, System.String errorStr_, ESYACAStatus status_, ESYAParametreleri params__)
		{
			donuskodu = donuskodu_;
			cevapislemtipi = cevapislemtipi_;
			message = new Asn1UTF8String(message_);
			errorStr = new Asn1UTF8String(errorStr_);
			status = status_;
			params_ = params__;
		}

		public void  Init()
		{
			donuskodu = null;
			cevapislemtipi = null;
			message = null;
			errorStr = null;
			status = null;
			params_ = null;
		}

		public  override void  Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			// With explicit tagging, the outer SEQUENCE tag is consumed here and its length bounds
			// the context; otherwise the caller has already read the tag and passes the content
			// length in.
			int explicitLength = (explicitTagging)?MatchTag(buffer, Asn1Tag.SEQUENCE):implicitLength;
			Init();
			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, explicitLength);
			IntHolder tmpLen = new IntHolder();
			// Universal primitive tag 10 is ENUMERATED. The first component is required, so a
			// mismatch throws Asn1MissingRequiredException.
			if (context.MatchElemTag(Asn1Tag.UNIV, Asn1Tag.PRIM, 10, tmpLen, false))
			{
				int tmpValue = buffer.DecodeEnumValue(Asn1Enumerated._TAG, true, tmpLen.mValue);
				// ValueOf throws Asn1InvalidEnumException for any number outside 0 to 2.
				donuskodu = ESYACAControlRepMsg_donuskodu.ValueOf(tmpValue);
			}
			else
			{
				throw new Asn1MissingRequiredException(buffer);
			}
			// Optional components are taken only if the next tag matches, tried in declaration
			// order; an absent one stays null from Init.
			if (context.MatchElemTag(Asn1Tag.UNIV, Asn1Tag.PRIM, 10, tmpLen, false))
			{
				int tmpValue = buffer.DecodeEnumValue(Asn1Enumerated._TAG, true, tmpLen.mValue);
				cevapislemtipi = ESYACAControlRepMsg_cevapislemtipi.ValueOf(tmpValue);
			}
			// Tag 12 is UTF8String. message is tried before errorStr, so the first UTF8String
			// element found here goes to message.
			if (context.MatchElemTag(Asn1Tag.UNIV, Asn1Tag.PRIM, 12, tmpLen, false))
			{
				message = new Asn1UTF8String();
				message.Decode(buffer, true, tmpLen.mValue);
			}
			if (context.MatchElemTag(Asn1Tag.UNIV, Asn1Tag.PRIM, 12, tmpLen, false))
			{
				errorStr = new Asn1UTF8String();
				errorStr.Decode(buffer, true, tmpLen.mValue);
			}
			// Constructed tag 16 is SEQUENCE; status is tried before params_.
			if (context.MatchElemTag(Asn1Tag.UNIV, Asn1Tag.CONS, 16, tmpLen, false))
			{
				status = new ESYACAStatus();
				status.Decode(buffer, true, tmpLen.mValue);
			}
			if (context.MatchElemTag(Asn1Tag.UNIV, Asn1Tag.CONS, 16, tmpLen, false))
			{
				params_ = new ESYAParametreleri();
				params_.Decode(buffer, true, tmpLen.mValue);
			}
		}

		/// <summary>
		/// Returns the total bytes written, counting the outer tag and length only when
		/// explicitTagging is set.
		/// </summary>
		public  override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int encodeLength = 0;
			int totalEncodeLength = encodeLength;
			// Components go in the reverse of decode order, and each is encoded with its own tag
			// (explicit true) so that Decode can match it.
			if (params_ != null)
			{
				encodeLength = params_.Encode(buffer, true);
				totalEncodeLength += encodeLength;
			}
			if (status != null)
			{
				encodeLength = status.Encode(buffer, true);
				totalEncodeLength += encodeLength;
			}
			if (errorStr != null)
			{
				encodeLength = errorStr.Encode(buffer, true);
				totalEncodeLength += encodeLength;
			}
			if (message != null)
			{
				encodeLength = message.Encode(buffer, true);
				totalEncodeLength += encodeLength;
			}
			if (cevapislemtipi != null)
			{
				encodeLength = cevapislemtipi.Encode(buffer, true);
				totalEncodeLength += encodeLength;
			}
			// donuskodu is encoded without a null check, so it must be set before Encode is
			// called.
			encodeLength = donuskodu.Encode(buffer, true);
			totalEncodeLength += encodeLength;
			if (explicitTagging)
			{
				totalEncodeLength += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalEncodeLength);
			}
			return totalEncodeLength;
		}

		/// <summary>
		/// Prints fields in declaration order, each one level deeper; params_ is labelled "params".
		/// </summary>
		public  override void  Print(System.IO.TextWriter _out, System.String _varName, int _level)
		{
			Indent(_out, _level);
			_out.WriteLine(_varName + " ::= {");
			if (donuskodu != null)
			{
				donuskodu.Print(_out, "donuskodu", _level + 1);
			}
			if (cevapislemtipi != null)
			{
				cevapislemtipi.Print(_out, "cevapislemtipi", _level + 1);
			}
			if (message != null)
			{
				message.Print(_out, "message", _level + 1);
			}
			if (errorStr != null)
			{
				errorStr.Print(_out, "errorStr", _level + 1);
			}
			if (status != null)
			{
				status.Print(_out, "status", _level + 1);
			}
			if (params_ != null)
			{
				params_.Print(_out, "params", _level + 1);
			}
			Indent(_out, _level);
			_out.WriteLine("}");
		}
	}
}
