/*
 * Gives CMPCertificate a second type name, adding no fields and passing the choice constructor
 * through to the base class.
 */
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.cmp
{
	public class OOBCert : CMPCertificate
	{
		static OOBCert()
		{
			Com.Objsys.Asn1.Runtime.Asn1Type.SetKey2(_cmpValues._rtkey);
		}

		public OOBCert()
			: base()
		{
		}

		public OOBCert(byte choiceId_, Asn1Type element_)
			: base(choiceId_, element_)
		{
		}
	}
}
