/*
 * Names an INTEGER type; both constructors defer to Asn1Integer, and the static constructor calls
 * SetKey2 with the shared key.
 */
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.algorithms
{
public class Trinomial : Asn1Integer {

  static Trinomial() {
    SetKey2(_algorithmsValues._rtkey);
  }

  public Trinomial () {
  }

  public Trinomial (long value_) : base(value_) {
  }
} // end of Trinomial
}
