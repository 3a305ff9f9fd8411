using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.x509
{
	/// <summary>
	/// Class for ASN.1 Module  <I>_KerberosValues</I>.
	/// <P>ASN.1 Module Definition:
	/// <PRE>
	/// _KerberosValues { }
	/// </PRE>
	/// </summary>

	public class _KerberosValues
	{
		// Placeholder for the ASN.1 runtime licence key.
		static public readonly byte[] _rtkey = {
			(byte)0x00,(byte)0x00,(byte)0x00,(byte)0x00,(byte)0x00,(byte)0x00,(byte)0x00,(byte)0x00,
		};

	}
}
