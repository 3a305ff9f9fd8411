namespace tr.gov.galrebex.renvevik.esya.asn.pkcs10
{
	/// <summary>
	/// Module key of the pkcs10 types.
	/// </summary>
	public class _pkcs10Values
	{
		// runtime license key placeholder
		static public readonly byte[] _rtkey = new byte[64];
	}
}
