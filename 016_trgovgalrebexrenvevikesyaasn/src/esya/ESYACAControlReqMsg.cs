/*
 * Holds a BER-encoded request SEQUENCE made of a required islemtipi enumeration and an optional
 * ESYAParametreleri. Decode reads the enumeration and fails with Asn1MissingRequiredException if
 * it is absent, then takes the parameters only when the next tag is a SEQUENCE. Encode writes the
 * parameters first and the enumeration after, then the outer tag and length. Init clears both
 * fields before every decode.
 */
using System;

using System.IO;

using Com.Objsys.Asn1.Runtime;

using tr.gov.galrebex.renvevik.esya.asn.esya;

namespace tr.gov.galrebex.renvevik.esya.asn.esya
{
	public class ESYACAControlReqMsg : Asn1Type
	{
		public ESYACAControlReqMsg_islemtipi islemtipi;
		public ESYAParametreleri params_;
		
		static ESYACAControlReqMsg()
		{
			SetKey2(_esyaValues._rtkey);
		}

		public ESYACAControlReqMsg()
		{
			Init();
		}

		public ESYACAControlReqMsg(ESYACAControlReqMsg_islemtipi islemtipi_, ESYAParametreleri params__)
		{
			islemtipi = islemtipi_;
			params_ = params__;
		}

		public ESYACAControlReqMsg(ESYACAControlReqMsg_islemtipi islemtipi_)
		{
			islemtipi = islemtipi_;
		}

		public void  Init()
		{
			islemtipi = null;
			params_ = null;
		}

		public  override void  Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			// explicitTagging decides whether this method reads the SEQUENCE tag itself or relies
			// on the caller's implicitLength.
			int explicitLength = (explicitTagging)?MatchTag(buffer, Asn1Tag.SEQUENCE):implicitLength;
			Init();
			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, explicitLength);
			IntHolder tmpLen = new IntHolder();
			if (context.MatchElemTag(Asn1Tag.UNIV, Asn1Tag.PRIM, 10, tmpLen, false))
			{
				int tmpValue = buffer.DecodeEnumValue(Asn1Enumerated._TAG, true, tmpLen.mValue);
				// ValueOf throws for numbers outside 0 to 7.
				islemtipi = ESYACAControlReqMsg_islemtipi.ValueOf(tmpValue);
			}
			else
			{
				throw new Asn1MissingRequiredException(buffer);
			}
			// params_ stays null when the next element is not a constructed SEQUENCE.
			if (context.MatchElemTag(Asn1Tag.UNIV, Asn1Tag.CONS, 16, tmpLen, false))
			{
				params_ = new ESYAParametreleri();
				params_.Decode(buffer, true, tmpLen.mValue);
			}
		}

		public  override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int encodeLength = 0;
			int totalEncodeLength = encodeLength;
			if (params_ != null)
			{
				encodeLength = params_.Encode(buffer, true);
				totalEncodeLength += encodeLength;
			}
			// islemtipi has no null check here and must be set before encoding.
			encodeLength = islemtipi.Encode(buffer, true);
			totalEncodeLength += encodeLength;
			if (explicitTagging)
			{
				totalEncodeLength += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalEncodeLength);
			}
			return totalEncodeLength;
		}

		public  override void  Print(System.IO.TextWriter _out, System.String _varName, int _level)
		{
			Indent(_out, _level);
			_out.WriteLine(_varName + " ::= {");
			if (islemtipi != null)
			{
				islemtipi.Print(_out, "islemtipi", _level + 1);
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
