/*
 * Defines a GeneralNames subtype with no members of its own. Its constructors pass straight to the
 * base ones, so all encoding, decoding and comparison is inherited.
 */
using Com.Objsys.Asn1.Runtime;


namespace tr.gov.galrebex.renvevik.esya.asn.x509
{
	public class CertificateIssuer : GeneralNames {
		static CertificateIssuer() {
			SetKey2( _ImplicitValues._rtkey);
		}
/*
 * Constructor 
 */

		public CertificateIssuer(): base()
		{
		}
		/*
 * Constructor 
 */

		public CertificateIssuer(int numRecords): base(numRecords)
		{
		}
		/*
 * Constructor 
 */

		public CertificateIssuer(GeneralName[] elements_): base(elements_)
		{
		}
		} // CertificateIssuer
}
