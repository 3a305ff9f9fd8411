namespace tr.gov.galrebex.renvevik.esya.asn.depo
{
	/// <summary>
	/// Module key of the depo types.
	/// </summary>
	public class _depoValues
	{
		// runtime license key placeholder
		static public readonly byte[] _rtkey = new byte[64];
	}
}
