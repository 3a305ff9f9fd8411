namespace tr.gov.galrebex.renvevik.esya.asn.esya
{
	/// <summary>
	/// Module key of the esya types.
	/// </summary>
	public class _esyaValues
	{
		// runtime license key placeholder
		static public readonly byte[] _rtkey = new byte[64];
	}
}
