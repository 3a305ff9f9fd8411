/*
 * INTEGER subtype with constant v1 = 1; its static constructor registers the _etsi101733Values key
 * with Asn1Type.
 */
using Com.Objsys.Asn1.Runtime;
namespace tr.gov.galrebex.renvevik.esya.asn.cms {
	public  class  EvidenceRecord_version: Asn1Integer {
		public const int v1 = 1;

	public EvidenceRecord_version() { }

	public EvidenceRecord_version(long value_):base(value_) { }
	static EvidenceRecord_version() {
	Asn1Type.SetKey2 (_etsi101733Values._rtkey);
	}
	}
}
