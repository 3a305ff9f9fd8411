/*
 * Models a SEQUENCE of an integer, an object identifier and an open-type value. Decode expects the
 * integer (tag 2), then the identifier (tag 6), and then takes the next element left in the
 * enclosing length as the open type. Encode writes the three fields in reverse order and prepends
 * the SEQUENCE header when tagging is explicit.
 */
using Com.Objsys.Asn1.Runtime;
using System.IO;
namespace tr.gov.galrebex.renvevik.esya.asn.algorithms
{
	public class Characteristic_two : Asn1Type
	{
		public Asn1Integer m;
		public Asn1ObjectIdentifier basis;
		/// <summary>
		/// Open type: the single element that follows basis is kept as it is, without its tag being
		/// checked.
		/// </summary>
		public Asn1OpenType parameters;

		static Characteristic_two()
		{
			// Passes the _algorithmsValues key array to Asn1Type.SetKey2 once per type.
			Asn1Type.SetKey2(_algorithmsValues._rtkey);
		}

		public Characteristic_two()
		{
			Init();
		}
    
		public Characteristic_two(
			Asn1Integer m_
			, Asn1ObjectIdentifier basis_
			, Asn1OpenType parameters_)
		{
			m = m_;
			basis = basis_;
			parameters = parameters_;
		}
    
		public Characteristic_two(
			long m_
			, int[] basis_
			, Asn1OpenType parameters_)
		{
			m = new Asn1Integer  (m_);
			// The int array gives the identifier's arcs; for example, {1,2,3} stands for 1.2.3.
			basis = new Asn1ObjectIdentifier  (basis_);
			parameters = parameters_;
		}
    
		/**
		 * Resets all elements of this message to their default values.
		 *
		 */
		public void  Init()
		{
			m = null;
			basis = null;
			parameters = null;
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

			// m and basis are both required and matched in order; if either tag is not next,
			// Asn1MissingRequiredException is thrown.
			if(context.MatchElemTag(0,0,2, lenHolder,false))
			{
				m = new Asn1Integer  ();
				m.Decode(buffer, true, lenHolder.mValue);
			}
			else
				throw new Asn1MissingRequiredException(buffer);
			
			if(context.MatchElemTag(0,0,6, lenHolder,false))
			{
				basis = new Asn1ObjectIdentifier  ();
				basis.Decode(buffer, true, lenHolder.mValue);
			}
			else
				throw new Asn1MissingRequiredException(buffer);
			
			// parameters is required as well: if no bytes remain in the context after basis,
			// Asn1MissingRequiredException is thrown.
			if (!context.Expired())
			{
				parameters = new Asn1OpenType  ();
				// With explicit tagging the open type reads its own tag and length, so the length
				// argument is given as 0.
				parameters.Decode(buffer, true, 0);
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

			// All three fields must be non-null here; parameters is encoded first so that it ends
			// up last in the output.
			encodeLength = parameters.Encode(buffer, true);
			totalSize += encodeLength;
			encodeLength = basis.Encode(buffer, true);
			totalSize += encodeLength;
			encodeLength = m.Encode(buffer, true);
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
			if(m != null)
				m.Print(_out, ja.jd.hx(), _level+1);
			if(basis != null)
				basis.Print(_out, ja.jd.hY(), _level+1);
			if(parameters != null)
				parameters.Print(_out, ja.jd.F(), _level+1);

			Indent(_out, _level); _out.WriteLine(ja.jd.b());
		}

	}

}
