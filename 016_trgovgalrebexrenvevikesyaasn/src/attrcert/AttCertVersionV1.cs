/*
 * Integer type whose only named number is v1 = 0. Each constructor sets the runtime key on the
 * instance, and Decode and Encode pass straight through to the base INTEGER handling.
 */
namespace tr.gov.galrebex.renvevik.esya.asn.attrcert
{
	//
	// This type implements the ASN.1 type "AttCertVersionV1".
	//
	// v1 = 0
	public class AttCertVersionV1 : Com.Objsys.Asn1.Runtime.Asn1Integer {

		//
		// Constant identifiers for named numbers
		//
		public const int v1 = 0;

		public AttCertVersionV1() {
			base.SetKey(_attrcertValues._rtkey);
		}

		public AttCertVersionV1(long value_) : base(value_) {
			base.SetKey(_attrcertValues._rtkey);
		}

		public override void Decode (Com.Objsys.Asn1.Runtime.Asn1BerDecodeBuffer buffer, bool	explicitTagging, int implicitLength) {
			base.Decode(buffer, explicitTagging, implicitLength);
		}

		public override int Encode (Com.Objsys.Asn1.Runtime.Asn1BerEncodeBuffer buffer, bool explicitTagging) {
			return base.Encode(buffer, explicitTagging);
		}
	}
}
