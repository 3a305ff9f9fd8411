namespace tr.gov.galrebex.renvevik.esya.asn.x509
{
	/// <summary>
	/// Module key of the x509 types written with explicit tags; the same all-zero placeholder as
	/// _ImplicitValues._rtkey.
	/// </summary>
	public class _ExplicitValues
	{
		// runtime license key placeholder
		static public readonly byte[] _rtkey = new byte[64];
	}
}
