/*
 * Holds a SEQUENCE of a 16-octet IV and an integer bit count, and checks both ranges when decoding
 * and when encoding. Decode reads the octet string (universal tag 4) and then the integer (tag 2).
 * Encode writes them in the reverse order, because the buffer is filled from its end, and adds the
 * SEQUENCE header last. Print writes each present field one level deeper than its opening and
 * closing lines.
 */
using Com.Objsys.Asn1.Runtime;
using System.IO;
namespace tr.gov.galrebex.renvevik.esya.asn.algorithms
{
	public class CFBParameters : Asn1Type
	{
		/// <summary>
		/// Must be exactly 16 octets long; Decode and Encode both throw Asn1ConsVioException
		/// otherwise.
		/// </summary>
		public Asn1OctetString aes_IV;
		/// <summary>
		/// The allowed range is 1 to 128 inclusive: 8 passes, while 0 or 129 throws
		/// Asn1ConsVioException.
		/// </summary>
		public Asn1Integer numberOfBits;

		static CFBParameters()
		{
			// Runs once per type before first use and passes the _aesValues key array to
			// Asn1Type.SetKey2.
			Asn1Type.SetKey2(_aesValues._rtkey);
		}

		public CFBParameters()
		{
			Init();
		}
    
		public CFBParameters(
			Asn1OctetString aes_IV_
			, Asn1Integer numberOfBits_)
		{
			aes_IV = aes_IV_;
			numberOfBits = numberOfBits_;
		}
    
		/// <summary>
		/// Wraps the raw values without any range check; the checks happen only in Decode and
		/// Encode.
		/// </summary>
		public CFBParameters(
			byte[] aes_IV_
			, long numberOfBits_)
		{
			aes_IV = new Asn1OctetString  (aes_IV_);
			numberOfBits = new Asn1Integer  (numberOfBits_);
		}
    
		/**
		 * Resets all elements of this message to their default values.
		 *
		 */
		public void  Init()
		{
			aes_IV = null;
			numberOfBits = null;
		}


		/**
		 * Decodes a Asn1BerDecodeBuffer into a set of objects.
		 *
		 */

		public  override void Decode(Asn1BerDecodeBuffer buffer,
		   bool explicitTagging, int implicitLength)
		{
			// With explicit tagging the outer SEQUENCE tag is matched here and its length is used;
			// otherwise the caller supplies the length.
			int len = explicitTagging ?
				Asn1Type.MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;
        
			Init();

			Asn1BerDecodeContext context =
				new Asn1BerDecodeContext(buffer, len);

			IntHolder lenHolder = new IntHolder();

			// Both fields are required and must come in this order; a missing or out-of-order
			// element raises Asn1MissingRequiredException.
			if(context.MatchElemTag(0,0,4, lenHolder,false))
			{
				aes_IV = new Asn1OctetString  ();
				aes_IV.Decode(buffer, true, lenHolder.mValue);
				if (aes_IV.Length != 16)
					throw new Asn1ConsVioException(ja.jd.hv(), aes_IV.Length);
			}
			else
				throw new Asn1MissingRequiredException(buffer);
			
			if (context.MatchElemTag(0, 0, 2, lenHolder, false))
			{
				numberOfBits = new Asn1Integer  ();
				numberOfBits.Decode(buffer, true, lenHolder.mValue);
				if (numberOfBits.mValue < 1 || numberOfBits.mValue > 128)
					throw new Asn1ConsVioException(ja.jd.hW(), numberOfBits.mValue);
			}
			else
				throw new Asn1MissingRequiredException(buffer);
			
		}

		/**
		 * Encodes this message into a Asn1BerEncodeBuffer.
		 *
		 */

		public  override int Encode(Asn1BerEncodeBuffer buffer,
		   bool explicitTagging)
		{
			int totalSize = 0;
			int encodeLength;

			// Both fields must be non-null before Encode is called, since their values are read
			// here before anything is written.
			if (numberOfBits.mValue < 1 || numberOfBits.mValue > 128)
				throw new Asn1ConsVioException(ja.jd.hW(), numberOfBits.mValue);
			encodeLength = numberOfBits.Encode(buffer, true);
			totalSize += encodeLength;
			
			if (aes_IV.Length != 16)
				throw new Asn1ConsVioException(ja.jd.hv(), aes_IV.Length);
			encodeLength = aes_IV.Encode(buffer, true);
			totalSize += encodeLength;
			
			if (explicitTagging)
			{
				// The header covers the summed field sizes: an 18-byte IV element plus a 3-byte
				// integer 8 gives 21 bytes of content.
				totalSize += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalSize);
			}

			return totalSize;
		}


		public  override void Print(TextWriter _out
		   , string _varName, int _level)
		{
			Indent(_out, _level); _out.WriteLine(_varName + ja.jd.A());
			if(aes_IV != null)
				aes_IV.Print(_out, ja.jd.hw(), _level+1);
			if(numberOfBits != null)
				numberOfBits.Print(_out, ja.jd.hX(), _level+1);

			Indent(_out, _level); _out.WriteLine(ja.jd.b());
		}

	}

}
