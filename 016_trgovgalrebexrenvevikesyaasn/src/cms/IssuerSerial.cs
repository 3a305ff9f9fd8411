/*
 * Has the same layout as IssuerAndSerialNumber, except that the issuer is a GeneralNames value
 * rather than a Name. It is a required SEQUENCE followed by a required INTEGER serial, decoded in
 * order and encoded back to front. Print lists whichever of the two fields is set.
 */
using System.IO;
using Com.Objsys.Asn1.Runtime;
using tr.gov.galrebex.renvevik.esya.asn.x509;

namespace tr.gov.galrebex.renvevik.esya.asn.cms
{
	public class IssuerSerial : Asn1Type
	{
	    static IssuerSerial()
	    {
	        SetKey2(_cmsValues._rtkey);
	    }
        public GeneralNames issuer;
		public Asn1BigInteger serialNumber;

		public IssuerSerial()
		{
			Init();
		}

		public IssuerSerial(GeneralNames issuer_, Asn1BigInteger serialNumber_)
		{
			issuer = issuer_;
			serialNumber = serialNumber_;
		}

		public void Init()
		{
			issuer = null;
			serialNumber = null;
		}

		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			int sequenceSetLength = explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;
			Init();
			Asn1BerDecodeContext container = new Asn1BerDecodeContext(buffer, sequenceSetLength);
			IntHolder containerDataLength = new IntHolder();
			// GeneralNames is matched by the universal SEQUENCE tag (0, 32, 16) and serialNumber
			// by INTEGER (0, 0, 2); the elements must appear in this order.
			if (container.MatchElemTag(0, 32, 16, containerDataLength, false))
			{
				issuer = new GeneralNames();
				issuer.Decode(buffer, true, containerDataLength.mValue);
			}
			else
			    throw new Asn1MissingRequiredException(buffer);
			if (container.MatchElemTag(0, 0, 2, containerDataLength, false))
			{
				serialNumber = new Asn1BigInteger();
				serialNumber.Decode(buffer, true, containerDataLength.mValue);
			}
			else
			    throw new Asn1MissingRequiredException(buffer);
			// An end-of-contents tag is consumed only for a length of -9999, and only when this
			// method read the SEQUENCE tag itself.
			if (explicitTagging && (sequenceSetLength == -9999))
			    MatchTag(buffer, Asn1Tag.EOC);
		}

		/// <summary>
		/// Throws NullReferenceException if either field is null. The returned count includes the
		/// header only when explicitTagging is true.
		/// </summary>
		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int encodedLength = 0;
			int totalLength = 0;
			totalLength += encodedLength = serialNumber.Encode(buffer, true);
			totalLength += encodedLength = issuer.Encode(buffer, true);
			if (explicitTagging)
				totalLength += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalLength);
			return totalLength;
		}

		public override void Print(TextWriter _out, string _varName, int _level)
		{
			Indent(_out, _level);
			_out.WriteLine(_varName + " ::= {");
			if (issuer != null)
				issuer.Print(_out, "issuer", _level + 1);
			if (serialNumber != null)
				serialNumber.Print(_out, "serialNumber", _level + 1);
			Indent(_out, _level);
			_out.WriteLine("}");
		}

	}
}
