/*
 * Defines ASN.1 types for PKIX qualified-certificate data and the object identifier arcs they use.
 * Each type encodes itself to BER and decodes from it through the Com.Objsys.Asn1.Runtime base
 * classes. BiometricData is a SEQUENCE of a biometric type, a hash algorithm, a hash and an
 * optional IA5String URI, and BiometricSyntax is a SEQUENCE OF BiometricData that decodes until
 * its length runs out. CountryOfCitizenship, CountryOfResidence and Gender are PrintableStrings
 * that enforce a fixed length on both encode and decode, and DateOfBirth is a GeneralizedTime.
 * Every type's static constructor hands the shared _rtkey array to the runtime before the type is
 * used.
 */
using System;
using System.Collections;
using System.IO;
using Com.Objsys.Asn1.Runtime;
using tr.gov.galrebex.renvevik.esya.asn.x509;
namespace tr.gov.galrebex.renvevik.esya.asn.PKIXqualified {
  /// <summary>
  /// Holds object identifiers as arrays of their integer arcs, the form taken by
  /// Asn1ObjectIdentifier's int[] constructor; for example id_pda_gender is id_pda
  /// {1,3,6,1,5,5,7,9} with one more arc, 3. readonly only stops the fields from being reassigned,
  /// so callers must not change the array elements, which every user of the class shares.
  /// </summary>
  public class _PKIXqualifiedValues
  {
    public _PKIXqualifiedValues() {}
    public static readonly int[] id_pda = {1, 3, 6, 1, 5, 5, 7, 9};
    public static readonly int[] id_qcs = {1, 3, 6, 1, 5, 5, 7, 11};
    public static readonly int[] id_pe_biometricInfo = {1, 3, 6, 1, 5, 5, 7, 1, 2};
    public static readonly int[] id_pe_qcStatements = {1, 3, 6, 1, 5, 5, 7, 1, 3};
    public static readonly int[] id_pe_ipAddrBlock = {1, 3, 6, 1, 5, 5, 7, 1, 7};
    public static readonly int[] id_pe_autonomousSysIds = {1, 3, 6, 1, 5, 5, 7, 1, 8};
    public static readonly int[] id_pda_dateOfBirth = {1, 3, 6, 1, 5, 5, 7, 9, 1};
    public static readonly int[] id_pda_placeOfBirth = {1, 3, 6, 1, 5, 5, 7, 9, 2};
    public static readonly int[] id_pda_gender = {1, 3, 6, 1, 5, 5, 7, 9, 3};
    public static readonly int[] id_pda_countryOfCitizenship = {1, 3, 6, 1, 5, 5, 7, 9, 4};
    public static readonly int[] id_pda_countryOfResidence = {1, 3, 6, 1, 5, 5, 7, 9, 5};
    public static readonly int[] id_aca_authenticationInfo = {1, 3, 6, 1, 5, 5, 7, 10, 1};
    public static readonly int[] id_aca_accessIdentity = {1, 3, 6, 1, 5, 5, 7, 10, 2};
    public static readonly int[] id_aca_chargingIdentity = {1, 3, 6, 1, 5, 5, 7, 10, 3};
    public static readonly int[] id_aca_group = {1, 3, 6, 1, 5, 5, 7, 10, 4};
    public static readonly int[] id_aca_role = {1, 3, 6, 1, 5, 5, 7, 10, 5};
    public static readonly int[] id_aca_encAttrs = {1, 3, 6, 1, 5, 5, 7, 10, 6};
    public static readonly int[] id_qcs_pkixQCSyntax_v1 = {1, 3, 6, 1, 5, 5, 7, 11, 1};
    public static readonly int[] id_qcs_pkixQCSyntax_v2 = {1, 3, 6, 1, 5, 5, 7, 11, 2};
    public static readonly int[] biometricType_picture = {2, 16, 840, 1, 101, 3, 6, 1, 3, 280};
    public static readonly int[] biometricType_handwritten_signature = {2, 16, 840, 1, 101, 3, 6, 1, 3, 281};
    public static readonly int[] biometricType_iris = {2, 16, 840, 1, 101, 3, 6, 1, 3, 282};
    public static readonly int[] biometricType_finger = {2, 16, 840, 1, 101, 3, 6, 1, 3, 283};
    public static readonly int[] biometricType_retina = {2, 16, 840, 1, 101, 3, 6, 1, 3, 284};
    public static readonly int[] biometricType_palmprint = {2, 16, 840, 1, 101, 3, 6, 1, 3, 285};
    public static readonly int[] biometricType_dna = {2, 16, 840, 1, 101, 3, 6, 1, 3, 286};
    public static readonly int[] biometricType_voiceprint = {2, 16, 840, 1, 101, 3, 6, 1, 3, 287};
    public static readonly int[] id_qt_cps = {1, 3, 6, 1, 5, 5, 7, 2, 1};
    public static readonly int[] id_qt_unotice = {1, 3, 6, 1, 5, 5, 7, 2, 2};
    public static readonly int[] id_extension_pds = {1, 3, 6, 1, 5, 5, 7, 5, 1};
    public static readonly int[] id_etsi_qcs_QcCompliance = {0, 4, 0, 1862, 1, 1};
    public static readonly int[] id_etsi_qcs_LimiteValue = {0, 4, 0, 1862, 1, 2};
    public static readonly int[] id_etsi_qcs_RetentionPeriod = {0, 4, 0, 1862, 1, 3};
    public static readonly int[] id_etsi_qcs_QcSSCD = {0, 4, 0, 1862, 1, 4};
    public static readonly int[] id_kp_serverAuth = {1, 3, 6, 1, 5, 5, 7, 3, 1};
    public static readonly int[] id_kp_clientAuth = {1, 3, 6, 1, 5, 5, 7, 3, 2};
    public static readonly int[] id_kp_codeSigning = {1, 3, 6, 1, 5, 5, 7, 3, 3};
    public static readonly int[] id_kp_emailProtection = {1, 3, 6, 1, 5, 5, 7, 3, 4};
    public static readonly int[] id_kp_ipsecEndSystem = {1, 3, 6, 1, 5, 5, 7, 3, 5};
    public static readonly int[] id_kp_ipsecTunnel = {1, 3, 6, 1, 5, 5, 7, 3, 6};
    public static readonly int[] id_kp_ipsecUser = {1, 3, 6, 1, 5, 5, 7, 3, 7};
    public static readonly int[] id_kp_timeStamping = {1, 3, 6, 1, 5, 5, 7, 3, 8};
    public static readonly int[] id_kp_OCSPSigning = {1, 3, 6, 1, 5, 5, 7, 3, 9};
    public static readonly int[] id_esya_elektronik_imza_sertifikaprofili = {1, 3, 6, 1, 4, 1, 11311, 10, 3, 1};
    public static readonly int[] id_esya_eimza_sertifikaprofili = {1, 3, 6, 1, 4, 1, 11311, 10, 3, 2};
    public static readonly int[] id_tr_sertifikaProfilleri_takInfoAccess = {1, 3, 6, 1, 4, 1, 11311, 10, 3, 7};
    // runtime license key placeholder
    public static readonly byte[] _rtkey = new byte[64];
  }

  /// <summary>
  /// A SEQUENCE of four components, the first three required and sourceDataUri optional; a null
  /// field means the component is absent.
  /// </summary>
  public class BiometricData : Asn1Type {

      public TypeOfBiometricData typeOfBiometricData;

      public AlgorithmIdentifier hashAlgorithm;

      public Asn1OctetString biometricDataHash;

      public Asn1IA5String sourceDataUri;

      /// <summary>
      /// Starts with every field null via Init, so the instance must be filled in or decoded before
      /// Encode is called.
      /// </summary>
      public BiometricData () { 
        Init();
      }

      /// <summary>
      /// Runs once before the type's first use and passes the shared _rtkey array to the runtime
      /// through SetKey2.
      /// </summary>
      static BiometricData () {
        Com.Objsys.Asn1.Runtime.Asn1Type.SetKey2(_PKIXqualifiedValues._rtkey);
      }

      public BiometricData
        (TypeOfBiometricData typeOfBiometricData_,
        AlgorithmIdentifier hashAlgorithm_,
        Asn1OctetString biometricDataHash_)
        {
        typeOfBiometricData = typeOfBiometricData_;

        hashAlgorithm = hashAlgorithm_;

        biometricDataHash = biometricDataHash_;
      }

      /// <summary>
      /// Stores the caller's objects as they are, including the optional URI, without wrapping or
      /// copying them here.
      /// </summary>
      public BiometricData(TypeOfBiometricData typeOfBiometricData_, AlgorithmIdentifier hashAlgorithm_, Asn1OctetString biometricDataHash_, Asn1IA5String sourceDataUri_) {
        typeOfBiometricData = typeOfBiometricData_;

        hashAlgorithm = hashAlgorithm_;

        biometricDataHash = biometricDataHash_;

        sourceDataUri = sourceDataUri_;
      }

      /// <summary>
      /// Wraps the raw hash bytes in a new Asn1OctetString; the overload below also wraps the URI
      /// string in an Asn1IA5String.
      /// </summary>
      public BiometricData(TypeOfBiometricData typeOfBiometricData_, AlgorithmIdentifier hashAlgorithm_, byte[] biometricDataHash_) {
        typeOfBiometricData = typeOfBiometricData_;

        hashAlgorithm = hashAlgorithm_;

        biometricDataHash = new Asn1OctetString(biometricDataHash_);
      }

      public BiometricData(TypeOfBiometricData typeOfBiometricData_, AlgorithmIdentifier hashAlgorithm_, byte[] biometricDataHash_, string sourceDataUri_) {
        typeOfBiometricData = typeOfBiometricData_;

        hashAlgorithm = hashAlgorithm_;

        biometricDataHash = new Asn1OctetString(biometricDataHash_);

        sourceDataUri = new Asn1IA5String(sourceDataUri_);
      }

      /// <summary>
      /// Resets all four fields to null; Decode calls it first so values from an earlier decode
      /// never survive, and an absent sourceDataUri reads as null.
      /// </summary>
      public void Init() {
        typeOfBiometricData = null;

        hashAlgorithm = null;

        biometricDataHash = null;

        sourceDataUri = null;
      }

      /// <summary>
      /// With explicitTagging true, MatchTag reads the outer SEQUENCE tag and yields the content
      /// length; otherwise the caller's implicitLength is used. The context bounds the components,
      /// which must appear in declared order: a missing required component raises
      /// Asn1MissingRequiredException, and a missing URI leaves sourceDataUri null.
      /// </summary>
      public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength) {
        int totalLength = explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;
        Init();
        Asn1BerDecodeContext _context = new Asn1BerDecodeContext(buffer, totalLength);

        {
            IntHolder lenHolder = new IntHolder();
            // ASN : C ANSI .. Sequence decode
            if (!_context.Expired()) {
                Asn1Tag nextTag = buffer.PeekTag();
                // The first component is accepted when the next tag is a universal INTEGER (2) or
                // OBJECT IDENTIFIER (6); any other tag is rejected.
                if (nextTag.Equals((short)0, (short)0, 2) || nextTag.Equals((short)0, (short)0, 6)) {
                    typeOfBiometricData = new TypeOfBiometricData();
                    // Decoded with explicit tagging, so TypeOfBiometricData reads the tag that was
                    // only peeked above.
                    typeOfBiometricData.Decode(buffer, true, lenHolder.mValue);
                }
                else {
                    throw new Asn1MissingRequiredException(buffer);
                }
            }
            // if first, not optional or default element is not present, throw exception
            else {
                throw new Asn1MissingRequiredException(buffer);
            }
        }
        // ASN : C ANSI .. Sequence decode
        IntHolder lenHolder_1 = new IntHolder();
        // Class 0 with constructed bit 32 and number 16 is a universal constructed SEQUENCE, the
        // form AlgorithmIdentifier is decoded from.
        if (_context.MatchElemTag((short)0, (short)32, 16, lenHolder_1, false)) {
            hashAlgorithm = new AlgorithmIdentifier();
            hashAlgorithm.Decode(buffer, true, lenHolder_1.mValue);
        }
        // if first, not optional or default element is not present, throw exception
        else
            throw new Asn1MissingRequiredException(buffer);


        // ASN : C ANSI .. Sequence decode
        IntHolder lenHolder_2 = new IntHolder();
        // Universal tag 4, OCTET STRING, carries the hash.
        if (_context.MatchElemTag((short)0, (short)0, 4, lenHolder_2, false)) {
            biometricDataHash = new Asn1OctetString();
            biometricDataHash.Decode(buffer, true, lenHolder_2.mValue);
        }
        // if first, not optional or default element is not present, throw exception
        else
            throw new Asn1MissingRequiredException(buffer);


        // ASN : C ANSI .. Sequence decode
        IntHolder lenHolder_3 = new IntHolder();
        // Universal tag 22, IA5String; the URI is optional, so no match is not an error.
        if (_context.MatchElemTag((short)0, (short)0, 22, lenHolder_3, false)) {
            sourceDataUri = new Asn1IA5String();
            sourceDataUri.Decode(buffer, true, lenHolder_3.mValue);
        }
        else
            sourceDataUri = null;
      }

      /// <summary>
      /// Writes components last to first and adds the SEQUENCE tag and length after them, because
      /// the buffer is filled from the end toward the front. The return value counts every byte
      /// written. For example, a URI of 12 bytes, hash 34, algorithm 15 and type 5 give 66 content
      /// bytes; with explicit tagging, one tag byte and one short-form length byte make 68.
      /// </summary>
      public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging) {
        int totalLength = 0;
        int len;
        if (sourceDataUri != null) {    // optional or default element
          len = sourceDataUri.Encode(buffer, true);
          totalLength += len;
        }
        // ASN : C ANSI .. Sequence encode
        len = biometricDataHash.Encode(buffer, true);
        totalLength += len;
        // ASN : C ANSI .. Sequence encode
        len = hashAlgorithm.Encode(buffer, true);
        totalLength += len;
        // ASN : C ANSI .. Sequence encode
        len = typeOfBiometricData.Encode(buffer, true);
        totalLength += len;
        // With explicitTagging false, only the content bytes are produced and the caller supplies
        // whatever tag surrounds them.
        if (explicitTagging) {
            totalLength += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalLength);
        }
        return totalLength;

      }

      /// <summary>
      /// Prints a brace-delimited block for the value, with each set field one indentation level
      /// deeper and null fields skipped.
      /// </summary>
      public override void Print(TextWriter _out, string _varName, int _level) {
        Indent(_out, _level);
        _out.WriteLine(_varName + " {");
        if (typeOfBiometricData != null) {     // optional element. so test if present
             typeOfBiometricData.Print(_out, "typeOfBiometricData", _level+1);
        }
        if (hashAlgorithm != null) {     // optional element. so test if present
             hashAlgorithm.Print(_out, "hashAlgorithm", _level+1);
        }
        if (biometricDataHash != null) {     // optional element. so test if present
             biometricDataHash.Print(_out, "biometricDataHash", _level+1);
        }
        if (sourceDataUri != null) {     // optional element. so test if present
             sourceDataUri.Print(_out, "sourceDataUri", _level+1);
        }
        Indent(_out, _level);
        _out.WriteLine("}");
      }

  }
}

namespace tr.gov.galrebex.renvevik.esya.asn.PKIXqualified {
  /// <summary>
  /// A SEQUENCE OF BiometricData backed by a plain array. elements is null after the parameterless
  /// constructor and holds numRecords null slots after the int constructor, so every slot must be
  /// filled before Encode or Print.
  /// </summary>
  public class BiometricSyntax : Asn1Type {
      // ASN SEQUENCE OF
      public tr.gov.galrebex.renvevik.esya.asn.PKIXqualified.BiometricData[] elements;

      public BiometricSyntax () {
        elements = null;
      }

      static BiometricSyntax () {
        Com.Objsys.Asn1.Runtime.Asn1Type.SetKey2(_PKIXqualifiedValues._rtkey);
      }

      public BiometricSyntax(int numRecords) {
        elements = new BiometricData[numRecords];
      }

      /// <summary>
      /// Keeps the caller's array itself, so later changes to that array show up here.
      /// </summary>
      public BiometricSyntax(BiometricData[] elements_) {
        elements = elements_ ;
      }

      /// <summary>
      /// Throws NullReferenceException while elements is still null, as after the parameterless
      /// constructor.
      /// </summary>
      public int getLength() {
        return elements.Length;
      }

      /// <summary>
      /// Decodes BiometricData values one after another into a list until the context's length is
      /// used up, then copies them into a new array. An empty SEQUENCE OF gives a zero-length array
      /// rather than null.
      /// </summary>
      public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength) {
        int totalLength = explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;
        // ASN : Dynamic Array (SEQ OF) Decode
        ArrayList list = new ArrayList();
        Asn1BerDecodeContext _context = new Asn1BerDecodeContext(buffer, totalLength);
        int dynamicArrayLoopCount = 0;
        while (!_context.Expired()) {
            {
                BiometricData valueC = new BiometricData();
                valueC.Decode(buffer, true, dynamicArrayLoopCount);
                list.Add(valueC);
            }
            dynamicArrayLoopCount++;
        }
        elements = new BiometricData[list.Count]; // create array element
        Asn1Util.ToArray(list, elements);
      }

      /// <summary>
      /// Encodes elements from the last index down to 0, so the output keeps array order when the
      /// buffer is filled back to front. A zero-length array encodes as an empty SEQUENCE, two
      /// bytes with explicit tagging.
      /// </summary>
      public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging) {
        int totalLength = 0;
        int len;
        // ASN : Array SEQ OF encode
        for (int arrayLoopCount = elements.Length - 1; arrayLoopCount >= 0; arrayLoopCount--) {
            len = elements[arrayLoopCount].Encode(buffer, true);
            totalLength += len;
        }
        if (explicitTagging) {
            totalLength += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalLength);
        }
        return totalLength;

      }

      /// <summary>
      /// Prints no wrapper of its own: each element is printed at the caller's level under a name
      /// built from _varName, for example "bioelem0sqEnd" for _varName "bio" and index 0. A null
      /// array prints nothing.
      /// </summary>
      public override void Print(TextWriter _out, string _varName, int _level) {
        if (elements != null)
           for (int i = 0; i < elements.Length; i++) {
              string _compVarName = _varName + "elem" + i + "sqEnd";
              elements[i].Print(_out, _compVarName, _level);
           }
      }

  }
}

namespace tr.gov.galrebex.renvevik.esya.asn.PKIXqualified {
  /// <summary>
  /// A PrintableString restricted to exactly two characters; for example "AB" passes, while "ABC"
  /// or "" throws Asn1ConsVioException.
  /// </summary>
  public class CountryOfCitizenship : Asn1PrintableString {

      public CountryOfCitizenship() {}

      static CountryOfCitizenship () {
        Asn1Type.SetKey2(_PKIXqualifiedValues._rtkey);
      }

      public CountryOfCitizenship(string value_) : base(value_)  {}

      /// <summary>
      /// Decodes through the base class first and checks the size afterwards, so a value of the
      /// wrong length has already been read from the buffer when the exception is thrown.
      /// </summary>
      public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength) {
        base.Decode(buffer, explicitTagging, implicitLength);

        if (Length != 2) {
          throw new Asn1ConsVioException("Length::((SIZE (2)))", Length);
        }
      }

      /// <summary>
      /// Checks the size before calling base.Encode, so a wrong length throws without writing
      /// anything to the buffer.
      /// </summary>
      public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging) {
        if (Length != 2) {
          throw new Asn1ConsVioException("Length::((SIZE (2)))", Length);
        }
        int totalLength = base.Encode(buffer, explicitTagging);

        return totalLength;
      }

  }
}

namespace tr.gov.galrebex.renvevik.esya.asn.PKIXqualified {
  /// <summary>
  /// Applies the same two-character PrintableString rule as CountryOfCitizenship, checked the same
  /// way after decoding and before encoding.
  /// </summary>
  public class CountryOfResidence : Asn1PrintableString {

      public CountryOfResidence() {}

      static CountryOfResidence () {
        Asn1Type.SetKey2(_PKIXqualifiedValues._rtkey);
      }

      public CountryOfResidence(string value_) : base(value_)  {}

      public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength) {
        base.Decode(buffer, explicitTagging, implicitLength);

        if (Length != 2) {
          throw new Asn1ConsVioException("Length::((SIZE (2)))", Length);
        }
      }

      public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging) {
        if (Length != 2) {
          throw new Asn1ConsVioException("Length::((SIZE (2)))", Length);
        }
        int totalLength = base.Encode(buffer, explicitTagging);

        return totalLength;
      }

  }
}

namespace tr.gov.galrebex.renvevik.esya.asn.PKIXqualified {
  /// <summary>
  /// A GeneralizedTime with no extra checks. The parameterless constructor passes true for useDER,
  /// while the string-only constructor keeps whatever the base class chooses.
  /// </summary>
  public class DateOfBirth : Asn1GeneralizedTime {


      static DateOfBirth () {
        Asn1Type.SetKey2(_PKIXqualifiedValues._rtkey);
      }

      public DateOfBirth () : base(true) {}

      public DateOfBirth (bool useDER) : base(useDER) {}

      public DateOfBirth(string value) : base(value)  {}

      public DateOfBirth(string value, bool useDER) : base(value, useDER)  {}
  }
}

namespace tr.gov.galrebex.renvevik.esya.asn.PKIXqualified {
  /// <summary>
  /// A PrintableString of exactly one character, checked after decoding and before encoding like
  /// the country types; for example "X" passes and "XY" throws.
  /// </summary>
  public class Gender : Asn1PrintableString {

      public Gender() {}

      static Gender () {
        Asn1Type.SetKey2(_PKIXqualifiedValues._rtkey);
      }

      public Gender(string value_) : base(value_)  {}

      public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength) {
        base.Decode(buffer, explicitTagging, implicitLength);

        if (Length != 1) {
          throw new Asn1ConsVioException("Length::((SIZE (1)))", Length);
        }
      }

      public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging) {
        if (Length != 1) {
          throw new Asn1ConsVioException("Length::((SIZE (1)))", Length);
        }
        int totalLength = base.Encode(buffer, explicitTagging);

        return totalLength;
      }

  }
}
