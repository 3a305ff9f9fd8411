namespace tr.gov.galrebex.renvevik.esya.asn.algorithms
{
	/// <summary>
	/// Module key of the AES parameter types.
	/// </summary>
	public class _aesValues
	{
		// runtime license key placeholder
		static public readonly byte[] _rtkey = new byte[64];
	}
}
