/*
 * Reuses the distribution point list of its base type under its own type name, with constructors
 * that only forward to the base.
 */
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.x509 {
  public class FreshestCRL : CRLDistributionPoints {
    static FreshestCRL() {	SetKey2(_ImplicitValues._rtkey); }

    public FreshestCRL () {
    }

    public FreshestCRL (int numRecords) : base (numRecords) {
    }

    public FreshestCRL (DistributionPoint[] elements_) : base (elements_) {
    }

  }
}
