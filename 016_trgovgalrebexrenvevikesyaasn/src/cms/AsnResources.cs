namespace tr.gov.galrebex.renvevik.esya.asn.cms
{
	/// <summary>
	/// Resource strings of the cms types. Their texts are not in the repository, so each holds its
	/// own name.
	/// </summary>
	internal static class AsnResources
	{
		internal static string ConsVio { get { return nameof(ConsVio); } }
	}
}
