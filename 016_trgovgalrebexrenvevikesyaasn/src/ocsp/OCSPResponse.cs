/*
 * Holds an OCSP response as an ASN.1 SEQUENCE with a required ENUMERATED status and optional
 * response bytes, and converts it to and from BER. Decode reads the status as a raw enumerated
 * integer and maps it to a shared OCSPResponseStatus instance through ValueOf. It then reads the
 * response bytes, if present, from inside an explicit context tag [0]. Encode writes the parts in
 * reverse order, response bytes first, and the outer SEQUENCE header last. Print dumps whichever
 * fields are set.
 */
using tr.gov.galrebex.renvevik.esya.asn.ocsp;
using Com.Objsys.Asn1.Runtime;
using System.IO;
namespace tr.gov.galrebex.renvevik.esya.asn.ocsp
{
	public class OCSPResponse : Asn1Type
	{
		static OCSPResponse()
		{
			Asn1Type.SetKey2(_ocspValues._rtkey);
		}

		/// <param name="responseStatus_">Required</param>
		/// <param name="responseBytes_">Optional</param>
		public OCSPResponse(OCSPResponseStatus responseStatus_, ResponseBytes responseBytes_)
		{
			responseStatus = responseStatus_;
			responseBytes = responseBytes_;
		}

		public OCSPResponse(OCSPResponseStatus responseStatus_) {
			responseStatus = responseStatus_;
			responseBytes = null;
		}

		/// <summary>
		/// Must be set before Encode, which calls it without a null check. Decode fills it or
		/// throws when it is missing.
		/// </summary>
		public OCSPResponseStatus responseStatus;
		/// <summary>
		/// Null means no response bytes. Encode then omits the [0] wrapper entirely.
		/// </summary>
		public ResponseBytes responseBytes;

		public OCSPResponse()
		{
			Init();
		}

		public void Init()
		{
			responseStatus = null;
			responseBytes = null;
		}


		/// <seealso cref="Asn1Type.Decode(Asn1BerDecodeBuffer,bool,int)"/>
		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			// With explicit tagging, the outer SEQUENCE tag is matched here. Otherwise the caller
			// passes in the length of content it has already framed.
			int decodedLength = explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;
			// Resetting first keeps stale response bytes from an earlier decode from remaining
			// when the new input has none.
			Init();

			Asn1BerDecodeContext context= new Asn1BerDecodeContext(buffer, decodedLength);
			IntHolder lenHolder = new IntHolder();

			// Class 0, primitive form 0 and number 0xa form the universal ENUMERATED tag, so the
			// status is a primitive value rather than a nested SEQUENCE.
			if (! context.MatchElemTag(0,0,0xa,lenHolder,false))
				throw new Asn1MissingRequiredException(buffer);
			// The integer is read directly, and ValueOf turns it into a shared instance. ValueOf
			// throws Asn1InvalidEnumException for an undefined value such as 4.
			int decodingValue = buffer.DecodeEnumValue(Asn1Enumerated._TAG, true, lenHolder.mValue);
			responseStatus = OCSPResponseStatus.ValueOf(decodingValue);

			// Class 0x80, constructed form, number 0 is the context tag [0] that wraps the
			// optional response bytes.
			if (context.MatchElemTag(0x80,0x20,0,lenHolder,true))
			{
				int explicitLength = buffer.ByteCount;
				responseBytes = new ResponseBytes();
				responseBytes.Decode(buffer, true, lenHolder.mValue);
				// The bytes consumed must match the length of the wrapper, unless that length
				// reads -9999. Otherwise Asn1InvalidLengthException is thrown.
				if (buffer.ByteCount - explicitLength != lenHolder.mValue && lenHolder.mValue != -9999)
					throw new Asn1InvalidLengthException();
			}

		} // end of method OCSPResponse.Decode(Asn1BerDecodeBuffer,bool,int)

		/// <seealso cref="Asn1Type.Encode(Asn1BerEncodeBuffer,bool)"/>
		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int totalEncodedLength = 0;
			int encodedLength;

			if (responseBytes!=null)
			{
				encodedLength = responseBytes.Encode(buffer,true);
				// The header bytes of the [0] wrapper are counted so the outer SEQUENCE length
				// includes them.
				encodedLength += buffer.EncodeTagAndLength(0x80,0x20,0,encodedLength);
				totalEncodedLength += encodedLength;
			}

			// Encoded after the optional part so that it appears first in the output.
			// OCSPResponseStatus.Encode rejects undefined values here.
			encodedLength = responseStatus.Encode(buffer, true);

			totalEncodedLength += encodedLength;

			if (explicitTagging)
			{
				// The outer header is written last, once the full content length is known.
				totalEncodedLength += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalEncodedLength);
			}

			return totalEncodedLength;

		} // end of method OCSPResponse.Encode(Asn1BerEncodeBuffer,bool)

		/// <seealso cref="Asn1Type.Print(TextWriter,string,int)"/>
		public override void Print(TextWriter _out, string _varName, int _level)
		{
			Indent(_out, _level);
			_out.WriteLine(_varName + " ::= SEQUENCE {");

			if (responseStatus != null)
				responseStatus.Print(_out, "responseStatus", _level + 1);

			if (responseBytes != null)
				responseBytes.Print(_out, "responseBytes", _level+1);

			Indent(_out, _level);
			_out.WriteLine("}");
		} // end of method OCSPResponse.Print(TextWriter,string,int)

	} // end of class OCSPResponse
}
