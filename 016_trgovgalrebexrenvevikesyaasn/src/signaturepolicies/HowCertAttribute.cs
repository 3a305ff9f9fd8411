/*
 * Models an ENUMERATED with three allowed values: 0 claimedAttribute, 1 certifiedAttribtes and 2
 * either. Each value is exposed as a lazily created shared instance. ValueOf maps an integer to
 * that instance. Decode and Encode reject any other number with an invalid-enum exception, so only
 * 0 to 2 pass through BER, while ToString and Print render the value by name.
 */
using System.IO;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.signaturepolicies
{
public class HowCertAttribute : Asn1Enumerated {

  static HowCertAttribute () {
    SetKey2(_signaturepoliciesValues._rtkey);
  }

  /// <summary>
  /// Protected, so callers get values through the named factory methods or ValueOf rather than
  /// constructing arbitrary numbers.
  /// </summary>
  protected HowCertAttribute (int value_)
  : base (value_)
  {
  }
  public static HowCertAttribute claimedAttribute () {
    // The cast to object compares the reference itself with null, so no == overload on the type
    // takes part.
    if ((object)_claimedAttribute == null) {
      _claimedAttribute = new HowCertAttribute (0);
    }
    return _claimedAttribute;
  }
  public static HowCertAttribute certifiedAttribtes () {
    if ((object)_certifiedAttribtes == null) {
      _certifiedAttribtes = new HowCertAttribute (1);
    }
    return _certifiedAttribtes;
  }
  public static HowCertAttribute either () {
    if ((object)_either == null) {
      _either = new HowCertAttribute (2);
    }
    return _either;
  }

  /// <summary>
  /// Example: ValueOf(2) returns the same instance as either(), while ValueOf(3) throws
  /// Asn1InvalidEnumException carrying 3.
  /// </summary>
  public static HowCertAttribute ValueOf (int _value)
  {
    switch (_value) {
    case 0:
      return claimedAttribute();
    case 1:
      return certifiedAttribtes();
    case 2:
      return either();
    default:
      throw new Asn1InvalidEnumException((long)_value);
    }
  }

  public override void Decode (Asn1BerDecodeBuffer buffer, bool explicitTagging,
                      int implicitLength)
  {
    base.Decode (buffer, explicitTagging, implicitLength);
    // The base decoder accepts any integer, so the 0 to 2 range is checked here after the value
    // has been read.
    if (mValue != 0 && mValue != 1 && mValue != 2) {
      throw new Asn1InvalidEnumException((long)mValue);
    }
  }

  public override int Encode (Asn1BerEncodeBuffer buffer, bool explicitTagging)
  {
    // Checked before anything is written, so an out-of-range value leaves the buffer untouched.
    if (mValue != 0 && mValue != 1 && mValue != 2) {
      throw new Asn1InvalidEnumException((long)mValue);
    }    return base.Encode (buffer, explicitTagging);
  }
  public override string ToString ()
  {
    switch(mValue)
    {
      case 0:
        return "claimedAttribute";
      case 1:
        return "certifiedAttribtes";
      case 2:
        return "either";
      default:
        // Out-of-range values print as "Unknown" rather than throwing.
        return "Unknown";
    }  }

  public override void Print (TextWriter _out, string _varName, int _level)
  {
    Indent (_out, _level);
    _out.WriteLine (_varName + " ::= " + ToString ());
  }
  private static HowCertAttribute _claimedAttribute;
  private static HowCertAttribute _certifiedAttribtes;
  private static HowCertAttribute _either;}
}
