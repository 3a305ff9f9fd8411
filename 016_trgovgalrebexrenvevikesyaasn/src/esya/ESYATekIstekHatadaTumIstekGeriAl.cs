/*
 * Wraps an ASN.1 BOOLEAN as its own named type, adding only constructors and a static call that
 * registers a runtime key.
 */
namespace tr.gov.galrebex.renvevik.esya.asn.esya
{
	using Com.Objsys.Asn1.Runtime;
	
	public class ESYATekIstekHatadaTumIstekGeriAl:Asn1Boolean
	{
		static ESYATekIstekHatadaTumIstekGeriAl()
		{
			Com.Objsys.Asn1.Runtime.Asn1Type.SetKey2(_esyaValues._rtkey);
		}
		
		public ESYATekIstekHatadaTumIstekGeriAl()
		{
		}
		public ESYATekIstekHatadaTumIstekGeriAl(bool value_):base(value_)
		{
		}
	}
}
