namespace tr.gov.galrebex.renvevik.esya.asn.signaturepolicies
{
	/// <summary> This class contains various values that are set to default values.</summary>
	/// <remarks> 
	/// File:   _signaturepoliciesValues.cs
	/// </remarks>
	public class _signaturepoliciesValues
	{
		public _signaturepoliciesValues()
		{
		}
		/// <summary>Unique signature for this compiled ASN.1 module.</summary>
		public static readonly byte[] _rtkey = new byte[64];
	}
}
