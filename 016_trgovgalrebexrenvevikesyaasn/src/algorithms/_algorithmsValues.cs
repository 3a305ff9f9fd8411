namespace tr.gov.galrebex.renvevik.esya.asn.algorithms
{
	/// <summary>
	/// Module key of the algorithms types.
	/// </summary>
	public class _algorithmsValues
	{
		// runtime license key placeholder
		static public readonly byte[] _rtkey = new byte[64];
	}
}
