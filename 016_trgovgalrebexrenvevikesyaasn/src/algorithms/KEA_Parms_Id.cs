/*
 * Gives an OCTET STRING value its own type. Every constructor passes straight to Asn1OctetString,
 * and the static constructor calls SetKey2 with the shared key.
 */
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.algorithms
{
public class KEA_Parms_Id : Asn1OctetString {

  static KEA_Parms_Id() {
    SetKey2(_algorithmsValues._rtkey);
  }

  public KEA_Parms_Id () {
  }

  public KEA_Parms_Id (byte[] data) : base(data) {
  }

  public KEA_Parms_Id (byte[] data, int offset,
                       int nbytes) : base(data, offset, nbytes) {
  }

  public KEA_Parms_Id (string value_) : base(value_) {
  }
} // end of KEA_Parms_Id
}
