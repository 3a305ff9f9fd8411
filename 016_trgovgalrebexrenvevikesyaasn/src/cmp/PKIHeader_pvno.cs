/*
 * Represents the header's protocol version as an INTEGER inherited from Asn1Integer, with named
 * values cmp1999 = 1 and cmp2000 = 2.
 */
namespace tr.gov.galrebex.renvevik.esya.asn.cmp
{
	
	
	using Asn1Type = Com.Objsys.Asn1.Runtime.Asn1Type;
	using Asn1Integer = Com.Objsys.Asn1.Runtime.Asn1Integer;
	
	public class PKIHeader_pvno:Asn1Integer
	{
		
		public const int cmp1999 = 1;
		
		public const int cmp2000 = 2;
		static PKIHeader_pvno()
		{
			Asn1Type.SetKey2(_cmpValues._rtkey);
		}
		
		public PKIHeader_pvno()
		{
		}
		
		public PKIHeader_pvno(long value_):base(value_)
		{
		}
	}
}
