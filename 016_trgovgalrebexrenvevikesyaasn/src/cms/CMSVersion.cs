/*
 * Asn1Integer for a CMS version number with constants v0 to v5; the static constructor only sets
 * the runtime key.
 */
using Com.Objsys.Asn1.Runtime;
namespace tr.gov.galrebex.renvevik.esya.asn.cms
{
	public class CMSVersion:Asn1Integer
	{
		public const int v0 = 0;
		public const int v1 = 1;
		public const int v2 = 2;
		public const int v3 = 3;
		public const int v4 = 4;
		public const int v5 = 5;
		static CMSVersion()
		{
			Asn1Type.SetKey2(_cmsValues._rtkey);
		}
		
		public CMSVersion()
		{
		}
		
		public CMSVersion(long value_):base(value_)
		{
		}
	}
}
