/*
 * Holds an OCSP request as an ASN.1 SEQUENCE with a required tbsRequest and an optional signature,
 * and converts it to and from BER through the runtime buffers. Decode first reads tbsRequest as a
 * universal SEQUENCE. It then reads the signature, if one is present, from inside an explicit
 * context tag [0]. Encode writes the same parts in reverse order, signature first, so that they
 * appear in the right order in the output. Print walks the same fields to give a readable dump.
 */
using tr.gov.galrebex.renvevik.esya.asn.ocsp;
using Com.Objsys.Asn1.Runtime;
using System.IO;
namespace tr.gov.galrebex.renvevik.esya.asn.ocsp
{
	public class OCSPRequest : Asn1Type
	{
		static OCSPRequest()
		{
			Asn1Type.SetKey2(_ocspValues._rtkey);
		}

		/// <param name="tbsRequest_">Required</param>
		/// <param name="optionalSignature_">Optional</param>
		public OCSPRequest(TBSRequest tbsRequest_, Signature optionalSignature_)
		{
			tbsRequest = tbsRequest_;
			optionalSignature = optionalSignature_;
		}

		public OCSPRequest(TBSRequest tbsRequest_) {
			tbsRequest = tbsRequest_;
			optionalSignature = null;
		}

		/// <summary>
		/// Must be non-null before Encode is called, because Encode dereferences it without a
		/// check. Decode throws Asn1MissingRequiredException when it is absent.
		/// </summary>
		public TBSRequest tbsRequest;
		/// <summary>
		/// Null means the signature is omitted. Encode then writes no [0] wrapper, and Print skips
		/// the field.
		/// </summary>
		public Signature optionalSignature;

		public OCSPRequest()
		{
			Init();
		}

		public void Init()
		{
			tbsRequest = null;
			optionalSignature = null;
		}


		/// <seealso cref="Asn1Type.Decode(Asn1BerDecodeBuffer,bool,int)"/>
		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			// With explicit tagging, the outer SEQUENCE tag is matched here and its length is
			// used. Otherwise the caller has already consumed the tag and passes the length in.
			int decodedLength = explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;
			// Resetting both fields first means a signature from an earlier decode of this
			// instance does not survive when the new input has none.
			Init();

			Asn1BerDecodeContext context= new Asn1BerDecodeContext(buffer, decodedLength);
			IntHolder lenHolder = new IntHolder();

			// Class 0 (universal), form 0x20 (constructed) and number 0x10 (SEQUENCE) identify
			// tbsRequest. Any other tag means the required field is missing.
			if (! context.MatchElemTag(0, 0x20, 0x10, lenHolder, false))
				throw new Asn1MissingRequiredException(buffer);
			tbsRequest = new TBSRequest();
			tbsRequest.Decode(buffer, true, lenHolder.mValue);

			// Class 0x80 with number 0 is the context tag [0]. The signature inside it is decoded
			// with its own explicit tag.
			if (context.MatchElemTag(0x80,0x20,0,lenHolder,true))
			{
				int explicitLength = buffer.ByteCount;
				optionalSignature = new Signature();
				optionalSignature.Decode(buffer, true, lenHolder.mValue);
				// The bytes consumed must equal the length of the [0] wrapper, so a signature
				// shorter or longer than its wrapper is rejected. The check is skipped when the
				// length holder reads -9999.
				if (buffer.ByteCount - explicitLength != lenHolder.mValue && lenHolder.mValue != -9999)
					throw new Asn1InvalidLengthException();
			}

		} // end of method OCSPRequest.Decode(Asn1BerDecodeBuffer,bool,int)

		/// <seealso cref="Asn1Type.Encode(Asn1BerEncodeBuffer,bool)"/>
		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int totalEncodedLength = 0;
			int encodedLength;

			// The optional [0] signature is encoded first so that it follows tbsRequest in the
			// finished output.
			if (optionalSignature!=null)
			{
				encodedLength = optionalSignature.Encode(buffer,true);
				// The tag and length bytes of the wrapper are added to the count so the outer
				// SEQUENCE length covers them. Example: a 70-byte signature gets a 2-byte header,
				// which adds 72.
				encodedLength += buffer.EncodeTagAndLength(0x80,0x20,0,encodedLength);
				totalEncodedLength += encodedLength;
			}

			encodedLength = tbsRequest.Encode(buffer, true);

			totalEncodedLength += encodedLength;

			if (explicitTagging)
			{
				// The SEQUENCE header can only be written once the content length is known. It is
				// written last and appears first in the output, and its bytes are included in the
				// returned total.
				totalEncodedLength += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalEncodedLength);
			}

			return totalEncodedLength;

		} // end of method OCSPRequest.Encode(Asn1BerEncodeBuffer,bool)

		/// <seealso cref="Asn1Type.Print(TextWriter,string,int)"/>
		public override void Print(TextWriter _out, string _varName, int _level)
		{
			Indent(_out, _level);
			_out.WriteLine(_varName + " ::= SEQUENCE {");

			if (tbsRequest != null)
				tbsRequest.Print(_out, "tbsRequest", _level + 1);

			if (optionalSignature != null)
				optionalSignature.Print(_out, "optionalSignature", _level+1);

			Indent(_out, _level);
			_out.WriteLine("}");
		} // end of method OCSPRequest.Print(TextWriter,string,int)

	} // end of class OCSPRequest
}
