/*
 * An OCTET STRING type whose decode and encode both reject a negative length with a constraint
 * violation exception.
 */
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.algorithms
{
	public class EncodingParameters : Asn1OctetString
	{
		static EncodingParameters()
		{
			SetKey2(_algorithmsValues._rtkey);
		}

		public EncodingParameters()
		{
		}

		public EncodingParameters(byte[] data)
			: base(data)
		{
		}

		public EncodingParameters(byte[] data, int offset, int nbytes)
			: base(data, offset, nbytes)
		{
		}

		public EncodingParameters(string value_)
			: base(value_)
		{
		}

		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			// The base class decodes first, and the length check runs only on the result.
			base.Decode(buffer, explicitTagging, implicitLength);
			if (((Asn1OctetString)this).Length < 0)
			{
				throw new Asn1ConsVioException(ja.jd.v(), (long)((Asn1OctetString)this).Length);
			}
		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			// The check runs before any byte is written, so a rejected value leaves the buffer
			// unchanged.
			if (((Asn1OctetString)this).Length < 0)
			{
				throw new Asn1ConsVioException(ja.jd.v(), (long)((Asn1OctetString)this).Length);
			}
			return base.Encode(buffer, explicitTagging);
		}
	}
}
