namespace tr.gov.galrebex.renvevik.esya.asn.crmf
{
	/// <summary>
	/// Module key of the crmf types.
	/// </summary>
	public class _crmfValues
	{
		// runtime license key placeholder
		static public readonly byte[] _rtkey = new byte[64];
	}
}
