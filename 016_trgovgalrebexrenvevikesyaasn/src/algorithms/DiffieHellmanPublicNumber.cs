/*
 * Gives an INTEGER its own type name; it adds only constructors and inherits all encoding and
 * decoding from Asn1Integer.
 */
using Com.Objsys.Asn1.Runtime;
namespace tr.gov.galrebex.renvevik.esya.asn.algorithms
{
	public class DiffieHellmanPublicNumber : Asn1Integer
	{

		static DiffieHellmanPublicNumber()
		{
			Asn1Type.SetKey2(_algorithmsValues._rtkey);
		}

		public DiffieHellmanPublicNumber()
		{
		}
    
		public DiffieHellmanPublicNumber(long value_) : base(value_)
		{
		}
    
	}

}
