/*
 * Represents a SEQUENCE of two required octet strings followed by an optional bit string. Its
 * constructors take either wrapped values or raw byte arrays. Decode requires two octet-string
 * elements (tag 4) and takes the bit string (tag 3) only if its tag comes next. Encode skips a
 * null seed and writes the fields back to front before the optional SEQUENCE header.
 */
using Com.Objsys.Asn1.Runtime;
using System.IO;
namespace tr.gov.galrebex.renvevik.esya.asn.algorithms
{
	public class Curve : Asn1Type
	{
		public Asn1OctetString a;
		public Asn1OctetString b;
		/// <summary>
		/// Optional field: null means absent, and in that case it is left out of both the encoding
		/// and the printout.
		/// </summary>
		public Asn1BitString seed;

		static Curve()
		{
			Asn1Type.SetKey2(_algorithmsValues._rtkey);
		}

		public Curve()
		{
			Init();
		}
    
		public Curve(
			Asn1OctetString a_
			, Asn1OctetString b_
			, Asn1BitString seed_)
		{
			a = a_;
			b = b_;
			seed = seed_;
		}
    
		/// <summary>
		/// Leaves seed unset, so the encoding holds only the two octet strings.
		/// </summary>
		public Curve(
			Asn1OctetString a_
			, Asn1OctetString b_)
		{
			a = a_;
			b = b_;
		}
    
		public Curve(
			byte[] a_
			, byte[] b_
			, Asn1BitString seed_)
		{
			a = new Asn1OctetString  (a_);
			b = new Asn1OctetString  (b_);
			seed = seed_;
		}
    
		public Curve(
			byte[] a_
			, byte[] b_)
		{
			a = new Asn1OctetString  (a_);
			b = new Asn1OctetString  (b_);
		}
    
		/**
		 * Resets all elements of this message to their default values.
		 *
		 */
		public void  Init()
		{
			a = null;
			b = null;
			seed = null;
		}


		/**
		 * Decodes a Asn1BerDecodeBuffer into a set of objects.
		 *
		 */

		public  override void Decode(Asn1BerDecodeBuffer buffer,
		   bool explicitTagging, int implicitLength)
		{
			int len = explicitTagging ?
				Asn1Type.MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;
        
			Init();

			Asn1BerDecodeContext context =
				new Asn1BerDecodeContext(buffer, len);

			IntHolder lenHolder = new IntHolder();

			if(context.MatchElemTag(0,0,4, lenHolder,false))
			{
				a = new Asn1OctetString  ();
				a.Decode(buffer, true, lenHolder.mValue);
			}
			else
				throw new Asn1MissingRequiredException(buffer);
			
			// Tag 4 is matched twice; the first match binds a and the second binds b, so the two
			// are told apart only by their position.
			if(context.MatchElemTag(0,0,4, lenHolder,false))
			{
				b = new Asn1OctetString  ();
				b.Decode(buffer, true, lenHolder.mValue);
			}
			else
				throw new Asn1MissingRequiredException(buffer);
			
			// There is no else branch: if nothing remains or the next element is not a bit string,
			// seed stays null from Init.
			if(context.MatchElemTag(0,0,3, lenHolder,false))
			{
				seed = new Asn1BitString  ();
				seed.Decode(buffer, true, lenHolder.mValue);
			}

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

			// seed is written first because the buffer grows from its end, so seed appears last in
			// the output; a and b must be non-null.
			if (seed != null)
			{
				encodeLength = seed.Encode(buffer, true);
				totalSize += encodeLength;
			}

			encodeLength = b.Encode(buffer, true);
			totalSize += encodeLength;
			encodeLength = a.Encode(buffer, true);
			totalSize += encodeLength;
			
			if (explicitTagging)
			{
				totalSize += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalSize);
			}

			return totalSize;
		}


		public  override void Print(TextWriter _out
		   , string _varName, int _level)
		{
			Indent(_out, _level); _out.WriteLine(_varName + ja.jd.A());
			if(a != null)
				a.Print(_out, ja.jd.FR(), _level+1);
			if(b != null)
				b.Print(_out, ja.jd.Fr(), _level+1);
			if(seed != null)
				seed.Print(_out, ja.jd.hy(), _level+1);

			Indent(_out, _level); _out.WriteLine(ja.jd.b());
		}

	}

}
