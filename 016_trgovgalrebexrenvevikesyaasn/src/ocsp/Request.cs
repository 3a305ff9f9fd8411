/*
 * Holds one entry of an OCSP request as an ASN.1 SEQUENCE with a required CertID and optional
 * single-request extensions, and converts it to and from BER. Decode reads reqCert as a universal
 * SEQUENCE. It then reads the extensions, if present, from inside an explicit context tag [0], and
 * checks that they fill the wrapper exactly. Encode writes the extensions and their [0] header
 * first and reqCert after them, then the outer SEQUENCE header, so the output keeps the declared
 * order.
 */
using tr.gov.galrebex.renvevik.esya.asn.ocsp;
using tr.gov.galrebex.renvevik.esya.asn.x509;
using Com.Objsys.Asn1.Runtime;
using System.IO;
namespace tr.gov.galrebex.renvevik.esya.asn.ocsp
{
	public class Request : Asn1Type
	{
		static Request()
		{
			Asn1Type.SetKey2(_ocspValues._rtkey);
		}

		/// <param name="reqCert_">Required</param>
		/// <param name="singleRequestExtensions_">Optional</param>
		public Request(CertID reqCert_, tr.gov.galrebex.renvevik.esya.asn.x509.Extensions singleRequestExtensions_)
		{
			reqCert = reqCert_;
			singleRequestExtensions = singleRequestExtensions_;
		}

		public Request(CertID reqCert_) {
			reqCert = reqCert_;
			singleRequestExtensions = null;
		}

		/// <summary>
		/// Required. Encode calls it without a null check, and Decode throws
		/// Asn1MissingRequiredException if its SEQUENCE tag is absent.
		/// </summary>
		public CertID reqCert;
		/// <summary>
		/// Null means no extensions. Encode then emits no [0] wrapper, and Print skips the field.
		/// </summary>
		public tr.gov.galrebex.renvevik.esya.asn.x509.Extensions singleRequestExtensions;

		public Request()
		{
			Init();
		}

		public void Init()
		{
			reqCert = null;
			singleRequestExtensions = null;
		}


		/// <seealso cref="Asn1Type.Decode(Asn1BerDecodeBuffer,bool,int)"/>
		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			// With explicit tagging, the outer SEQUENCE tag is matched here. Otherwise the caller
			// passes in the length of the content.
			int decodedLength = explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;
			// Resetting first keeps extensions from a previous decode of this instance from
			// lingering.
			Init();

			Asn1BerDecodeContext context= new Asn1BerDecodeContext(buffer, decodedLength);
			IntHolder lenHolder = new IntHolder();

			// Class 0, constructed form 0x20, number 0x10 is the universal SEQUENCE tag that a
			// CertID starts with.
			if (! context.MatchElemTag(0,0x20,0x10,lenHolder,false))
				throw new Asn1MissingRequiredException(buffer);
			reqCert = new CertID();
			reqCert.Decode(buffer, true, lenHolder.mValue);

			// Class 0x80, constructed, number 0 is the context tag [0] that wraps the extensions.
			if (context.MatchElemTag(0x80,0x20,0,lenHolder,true))
			{
				int explicitLength = buffer.ByteCount;
				singleRequestExtensions = new tr.gov.galrebex.renvevik.esya.asn.x509.Extensions();
				singleRequestExtensions.Decode(buffer, true, lenHolder.mValue);
				// The decoded extensions must use exactly the length of the wrapper, unless that
				// length reads -9999. Otherwise Asn1InvalidLengthException is thrown.
				if (buffer.ByteCount - explicitLength != lenHolder.mValue && lenHolder.mValue != -9999)
					throw new Asn1InvalidLengthException();
			}

		} // end of method Request.Decode(Asn1BerDecodeBuffer,bool,int)

		/// <seealso cref="Asn1Type.Encode(Asn1BerEncodeBuffer,bool)"/>
		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int totalEncodedLength = 0;
			int encodedLength;

			if (singleRequestExtensions!=null)
			{
				encodedLength = singleRequestExtensions.Encode(buffer,true);
				// The [0] header bytes are included so the outer SEQUENCE length covers them.
				encodedLength += buffer.EncodeTagAndLength(0x80,0x20,0,encodedLength);
				totalEncodedLength += encodedLength;
			}

			// Encoded after the optional part so that it appears before the extensions in the
			// output.
			encodedLength = reqCert.Encode(buffer, true);

			totalEncodedLength += encodedLength;

			if (explicitTagging)
			{
				// Written last, once the length of the content is known.
				totalEncodedLength += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalEncodedLength);
			}

			return totalEncodedLength;

		} // end of method Request.Encode(Asn1BerEncodeBuffer,bool)

		/// <seealso cref="Asn1Type.Print(TextWriter,string,int)"/>
		public override void Print(TextWriter _out, string _varName, int _level)
		{
			Indent(_out, _level);
			_out.WriteLine(_varName + " ::= SEQUENCE {");

			if (reqCert != null)
				reqCert.Print(_out, "reqCert", _level + 1);

			if (singleRequestExtensions != null)
				singleRequestExtensions.Print(_out, "singleRequestExtensions", _level+1);

			Indent(_out, _level);
			_out.WriteLine("}");
		} // end of method Request.Print(TextWriter,string,int)

	} // end of class Request
}
