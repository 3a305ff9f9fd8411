/*
 * Reads and writes a BER SEQUENCE of an object identifier followed by a value of any type, held as
 * an open type. Both parts are required: Decode throws Asn1MissingRequiredException when either is
 * absent, and Encode uses both without null checks. Encode writes the value before the identifier
 * and adds the SEQUENCE header last, once the content length is known.
 */
using Com.Objsys.Asn1.Runtime;
using System.IO;
namespace tr.gov.galrebex.renvevik.esya.asn.cms {
	public  class  EncryptionInfo: Asn1Type {
		public Asn1ObjectIdentifier encryptionInfoType;
		public Asn1OpenType encryptionInfoValue;
		static EncryptionInfo() {
			Asn1Type.SetKey2 (_etsi101733Values._rtkey);
		}


		// Default constructor
		public EncryptionInfo()
		{
			Init();
		}


		// Constructor
		public EncryptionInfo(Asn1ObjectIdentifier encryptionInfoType_, Asn1OpenType encryptionInfoValue_)
		{
			this.encryptionInfoType = encryptionInfoType_;
			this.encryptionInfoValue = encryptionInfoValue_;
		}


		// Constructor
		public EncryptionInfo(int[] encryptionInfoType_, Asn1OpenType encryptionInfoValue_)
		{
			// The int array becomes an Asn1ObjectIdentifier with one element per arc.
			this.encryptionInfoType = new Asn1ObjectIdentifier(encryptionInfoType_);
			this.encryptionInfoValue = encryptionInfoValue_;
		}

		public void Init ()
		{
			encryptionInfoType = null;
			encryptionInfoValue = null;
	    }

		// Decode
		override public void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			int elemLen = explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;

			Init();
			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, elemLen);
			IntHolder lenHolder = new IntHolder();

			// Universal, primitive tag 6 is OBJECT IDENTIFIER.
			if (context.MatchElemTag(0, 0, 6, lenHolder, false))
			{
				encryptionInfoType = new Asn1ObjectIdentifier();
				encryptionInfoType.Decode(buffer, true, lenHolder.mValue);
			}
			else
			throw new Asn1MissingRequiredException(buffer);
			// Whatever element comes next within the sequence length is taken as the value without
			// checking its tag; the value counts as missing only when the sequence is already
			// exhausted.
			if (!context.Expired ())
			{
				encryptionInfoValue = new Asn1OpenType();
				encryptionInfoValue.Decode(buffer, true, 0);
			}
			else
			throw new Asn1MissingRequiredException(buffer);
			// For an indefinite-length sequence, the closing end-of-contents tag still has to be
			// consumed.
			if (explicitTagging && elemLen == Asn1Status.INDEFLEN)
				MatchTag(buffer, Asn1Tag.EOC);
		}

		// Encode
		override public int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int encodeLength = 0; int totalLength = 0;

			encodeLength = encryptionInfoValue.Encode(buffer, true);
			totalLength += encodeLength;

			encodeLength = encryptionInfoType.Encode(buffer, true);
			totalLength += encodeLength;


			if (explicitTagging)
				totalLength += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalLength);

			return totalLength;
		}

		// Print
		override public void Print(TextWriter _out, string _varName, int _level) {
			Indent(_out, _level);
			_out.WriteLine(_varName + ja.jd.A());
			if (encryptionInfoType != null)
			{
				encryptionInfoType.Print(_out, ja.jd.GH(), _level + 1);
			}
			if (encryptionInfoValue != null)
			{
				encryptionInfoValue.Print(_out, ja.jd.Gh(), _level + 1);
			}
			Indent(_out, _level); _out.WriteLine(ja.jd.b());
	   }

	}

}
