/*
 * Names an INTEGER type; the constructors defer to Asn1Integer and the static constructor calls
 * SetKey2 with the shared key.
 */
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.algorithms
{
public class Prime_p : Asn1Integer {

  static Prime_p() {
    SetKey2(_algorithmsValues._rtkey);
  }

  public Prime_p () {
  }

  public Prime_p (long value_) : base(value_) {
  }
} // end of Prime_p
}
