/*
 * Adds nothing to DirectoryString; constructors forward to the base, and the static constructor
 * passes _PKIXqualifiedValues._rtkey to Asn1Type.SetKey2 before first use.
 */
using Com.Objsys.Asn1.Runtime;
using tr.gov.galrebex.renvevik.esya.asn.x509;

namespace tr.gov.galrebex.renvevik.esya.asn.PKIXqualified
{
	public class PlaceOfBirth:DirectoryString
	{
		static PlaceOfBirth()
		{
			Asn1Type.SetKey2(_PKIXqualifiedValues._rtkey);
		}
		public PlaceOfBirth()
		{
		}
		public PlaceOfBirth(byte choiceId_, Asn1Type element_) : base(choiceId_, element_)
		{
		}
	}
}
