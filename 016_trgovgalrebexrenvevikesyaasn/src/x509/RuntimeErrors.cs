namespace tr.gov.galrebex.renvevik.esya.asn.x509
{
	/// <summary>
	/// Resource strings of the x509 types. Their texts are not in the repository, so each holds its
	/// own name.
	/// </summary>
	internal static class RuntimeErrors
	{
		internal static string ErrInvalidCompLen { get { return nameof(ErrInvalidCompLen); } }
	}
}
