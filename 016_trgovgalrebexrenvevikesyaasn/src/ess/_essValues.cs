namespace tr.gov.galrebex.renvevik.esya.asn.ess
{
	/// <summary>
	/// Module key of the ess module. attrcert imports the module; none of its types is used yet.
	/// </summary>
	public class _essValues
	{
		// runtime license key placeholder
		static public readonly byte[] _rtkey = new byte[64];
	}
}
