namespace tr.gov.galrebex.renvevik.esya.asn.scencryptedpackage
{
	/// <summary> This class contains various values that are set to default values.</summary>
	/// <remarks> 
	/// File:   _encryptedDataPackageValues.cs
	/// </remarks>
	public class _encryptedDataPackageValues
	{
		public _encryptedDataPackageValues()
		{
		}
		/// <summary>Unique signature for this compiled ASN.1 module.</summary>
		public static readonly byte[] _rtkey = new byte[64];
	}
}
