using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.x509
{
	/// <summary>
	/// Certificate and CRL version number of RFC 5280: INTEGER { v1(0), v2(1), v3(2) }. Decoding and
	/// encoding come from the base integer type.
	/// </summary>
	public class Version : Asn1Integer
	{
		static Version()
		{
			Asn1Type.SetKey2(_ExplicitValues._rtkey);
		}

		public const int v1 = 0;
		public const int v2 = 1;
		public const int v3 = 2;

		public Version()
		{
		}

		public Version(long value_) : base(value_)
		{
		}
	}
}
