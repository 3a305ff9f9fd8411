using Com.Objsys.Asn1.Runtime;
using tr.gov.galrebex.renvevik.esya.asn.attrcert;

namespace tr.gov.galrebex.renvevik.esya.asn.cms
{
	/// <summary>
	/// CertifiedAttributes of RFC 5126: an attribute certificate. Encodes and decodes exactly as
	/// AttributeCertificate; only the type differs.
	/// </summary>
	public class CertifiedAttributes : AttributeCertificate
	{
		static CertifiedAttributes()
		{
			Asn1Type.SetKey2(_cmsValues._rtkey);
		}

		public CertifiedAttributes()
			: base()
		{
		}
	}
}
