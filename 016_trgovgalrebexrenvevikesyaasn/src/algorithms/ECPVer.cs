/*
 * An ASN.1 INTEGER version type whose one named value, ecpVer1, is 1.
 */
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.algorithms
{
	public class ECPVer : Asn1Integer
	{
		public const int ecpVer1 = 1;

		static ECPVer()
		{
			SetKey2(_algorithmsValues._rtkey);
		}

		public ECPVer()
		{
		}

		public ECPVer(long value_)
			: base(value_)
		{
		}
	}
}
