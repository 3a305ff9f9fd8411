/*
 * An ASN.1 INTEGER whose named constants give the status codes 0 to 6. All encoding and decoding
 * is inherited from Asn1Integer.
 */
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.cmp
{
	public class PKIStatus : Asn1Integer
	{
		public const int accepted = 0;

		public const int grantedWithMods = 1;

		public const int rejection = 2;

		public const int waiting = 3;

		public const int revocationWarning = 4;

		public const int revocationNotification = 5;

		public const int keyUpdateWarning = 6;

		static PKIStatus()
		{
			Asn1Type.SetKey2(_cmpValues._rtkey);
		}

		public PKIStatus()
		{
		}

		public PKIStatus(long value_)
			: base(value_)
		{
		}
	}
}
