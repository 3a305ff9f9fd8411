/*
 * Holds a SEQUENCE OF AttributeTypeAndValue from the x509 namespace as an array and converts it to
 * and from BER. Decode keeps reading elements while content remains within the given length, then
 * turns the collected list into a new array. Encode writes the elements from the last index to the
 * first into the backward-filled buffer, so they come out in array order, and adds a SEQUENCE
 * header only when explicitTagging is set. Print outputs each element under an indexed name, with
 * no surrounding header or closing line.
 */
using System;
using System.IO;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.signaturepolicies
{
using Asn1Boolean = Com.Objsys.Asn1.Runtime.Asn1Boolean;
using Asn1Integer = Com.Objsys.Asn1.Runtime.Asn1Integer;
using Asn1BitString = Com.Objsys.Asn1.Runtime.Asn1BitString;
using Asn1OctetString = Com.Objsys.Asn1.Runtime.Asn1OctetString;
using Asn1ObjectIdentifier = Com.Objsys.Asn1.Runtime.Asn1ObjectIdentifier;
using Asn1Enumerated = Com.Objsys.Asn1.Runtime.Asn1Enumerated;
using Asn1Real = Com.Objsys.Asn1.Runtime.Asn1Real;
using Asn1ObjectDescriptor = Com.Objsys.Asn1.Runtime.Asn1ObjectDescriptor;
using Asn1UTF8String = Com.Objsys.Asn1.Runtime.Asn1UTF8String;
using Asn1NumericString = Com.Objsys.Asn1.Runtime.Asn1NumericString;
using Asn1PrintableString = Com.Objsys.Asn1.Runtime.Asn1PrintableString;
using Asn1TeletexString = Com.Objsys.Asn1.Runtime.Asn1TeletexString;
using Asn1VideotexString = Com.Objsys.Asn1.Runtime.Asn1VideotexString;
using Asn1IA5String = Com.Objsys.Asn1.Runtime.Asn1IA5String;
using Asn1GraphicString = Com.Objsys.Asn1.Runtime.Asn1GraphicString;
using Asn1VisibleString = Com.Objsys.Asn1.Runtime.Asn1VisibleString;
using Asn1GeneralString = Com.Objsys.Asn1.Runtime.Asn1GeneralString;
using Asn1UniversalString = Com.Objsys.Asn1.Runtime.Asn1UniversalString;
using Asn1BMPString = Com.Objsys.Asn1.Runtime.Asn1BMPString;
using Asn1GeneralizedTime = Com.Objsys.Asn1.Runtime.Asn1GeneralizedTime;
using Asn1UTCTime = Com.Objsys.Asn1.Runtime.Asn1UTCTime;
using Asn1Any = Com.Objsys.Asn1.Runtime.Asn1Any;
using Asn1 = Com.Objsys.Asn1.Runtime.Asn1;
using Asn1Tag = Com.Objsys.Asn1.Runtime.Asn1Tag;
using IntHolder = Com.Objsys.Asn1.Runtime.IntHolder;
using StrHolder = Com.Objsys.Asn1.Runtime.StrHolder;
using Asn1Value = Com.Objsys.Asn1.Runtime.Asn1Value;
using Asn1NullValue = Com.Objsys.Asn1.Runtime.Asn1NullValue;
using Asn1ObjectIdentifierValue = Com.Objsys.Asn1.Runtime.Asn1ObjectIdentifierValue;
using Asn1BitStringValue = Com.Objsys.Asn1.Runtime.Asn1BitStringValue;
using Asn1IntegerValue = Com.Objsys.Asn1.Runtime.Asn1IntegerValue;
using Asn1BooleanValue = Com.Objsys.Asn1.Runtime.Asn1BooleanValue;
using Asn1OctetStringValue = Com.Objsys.Asn1.Runtime.Asn1OctetStringValue;
using Asn1RealValue = Com.Objsys.Asn1.Runtime.Asn1RealValue;
using Asn1StringValue = Com.Objsys.Asn1.Runtime.Asn1StringValue;
using Asn1CharacterStringValue = Com.Objsys.Asn1.Runtime.Asn1CharacterStringValue;
using Asn1TimeValue = Com.Objsys.Asn1.Runtime.Asn1TimeValue;
using Asn1Context = Com.Objsys.Asn1.Runtime.Asn1Context;

/// <summary>
/// After Decode, elements always holds a new array sized to the decoded count; before that it may
/// be null or contain null slots, depending on the constructor used.
/// </summary>
public class AttributeValueConstraints : Asn1Type {

  public    tr.gov.galrebex.renvevik.esya.asn.x509.AttributeTypeAndValue[] elements;

  /// <summary>
  /// Static constructor: runs once before first use and passes _signaturepoliciesValues._rtkey to
  /// the inherited SetKey2.
  /// </summary>
  static AttributeValueConstraints ()
  {
    SetKey2(_signaturepoliciesValues._rtkey);
  }
  /// <summary>
  /// Leaves elements null, so getLength, Encode and indexing fail until an array is supplied or
  /// Decode runs.
  /// </summary>
  public AttributeValueConstraints() {
		elements = null;
	}

	/// <summary>
	/// Reserves numRecords empty slots, which must all be assigned before Encode; a negative
	/// numRecords throws OverflowException.
	/// </summary>
	public AttributeValueConstraints(int numRecords) {
		elements = new tr.gov.galrebex.renvevik.esya.asn.x509.AttributeTypeAndValue[numRecords];
	}

  /// <summary>
  /// Stores the caller's array itself, not a copy, so edits through either reference are shared.
  /// </summary>
  public AttributeValueConstraints (tr.gov.galrebex.renvevik.esya.asn.x509.AttributeTypeAndValue[] elements_) {

    elements = elements_;
  }

	/// <summary>
	/// Length of the array, counting unfilled slots.
	/// </summary>
	public int getLength() {
		return (elements.Length);
	}

  public override void Decode (Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength) {
    // Explicit tagging reads the SEQUENCE header for the length; implicit tagging trusts
    // implicitLength.
    int len = explicitTagging ? ((int)MatchTag (buffer, Asn1Tag.SEQUENCE)) : implicitLength;
    System.Collections.ArrayList array = new System.Collections.ArrayList ();
    Asn1BerDecodeContext context = new Asn1BerDecodeContext (buffer, len);

    tr.gov.galrebex.renvevik.esya.asn.x509.AttributeTypeAndValue element;
    int component_len = 0;
    // Repeats until the context has consumed len bytes; zero content produces an empty array, not
    // null.
    while (!context.Expired()) {
      element = new tr.gov.galrebex.renvevik.esya.asn.x509.AttributeTypeAndValue ();
      // Each element is decoded with its own tag and length, so the 0 in component_len is never
      // updated.
      element.Decode (buffer, true, component_len);
      array.Add (element);
    }

    // The list is turned into a typed array sized exactly to the number of elements read.
    elements = new tr.gov.galrebex.renvevik.esya.asn.x509.AttributeTypeAndValue[((System.Collections.ICollection) array).Count];
    Asn1Util.ToArray (array, (Object[]) elements);
  }

  public override int Encode (Asn1BerEncodeBuffer buffer, bool explicitTagging) {
    int totalEncodedLen = 0, component_len;

    // Backward filling means the loop must start at the last element: for two entries, index 1 is
    // written first and index 0 ends up in front.
    for (int i = elements.Length - 1; i >= 0; i--) {
      component_len = elements[i].Encode (buffer, true);
      totalEncodedLen += component_len;
    }

    // Adds the SEQUENCE header around the summed element bytes only when the caller asks for
    // explicit tagging.
    if (explicitTagging) {
      totalEncodedLen += buffer.EncodeTagAndLength (Asn1Tag.SEQUENCE, totalEncodedLen);
    }

    return totalEncodedLen;
  }

    /// <summary>
    /// Each element prints at the same _level under a name formed from _varName, its index and
    /// strings returned by ja.jd. A null elements array prints nothing.
    /// </summary>
    public override void Print(TextWriter _out, String _varName, int _level) {
        if (elements != null) {
            for (int iter = 0; iter < elements.Length; iter++) {
                String iterStr = _varName + ja.jd.I() + iter + ja.jd.i();
                elements[iter].Print(_out, iterStr, _level);
            }
        }
    }
}
}
