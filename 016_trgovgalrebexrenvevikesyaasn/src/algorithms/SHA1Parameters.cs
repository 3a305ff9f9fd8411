/*
 * Gives the ASN.1 NULL type its own name; all encoding behaviour comes from Asn1Null.
 */
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.algorithms
{
public class SHA1Parameters : Asn1Null {

  static SHA1Parameters() {
    SetKey2(_algorithmsValues._rtkey);
  }
} // end of SHA1Parameters
}
