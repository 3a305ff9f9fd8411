/*
 * Defines BER-encodable time-stamp protocol types: TimeStampResp, a SEQUENCE of a required
 * PKIStatusInfo and an optional ContentInfo token, and TSTInfo with its versioned INTEGER type.
 * Decode reads components in declared order, throwing Asn1MissingRequiredException for a missing
 * required one and leaving absent optional ones null. Encode writes them last to first and skips
 * null optionals. TSTInfo.ordering defaults to false, set by Init and the short constructors, and
 * is left out of the encoding when false. The _pkixtspValues arcs feed Asn1ObjectIdentifier, as
 * the int[] TSTInfo constructor does for policy.
 */
using System;
using System.IO;
using Com.Objsys.Asn1.Runtime;
using tr.gov.galrebex.renvevik.esya.asn.x509;
using tr.gov.galrebex.renvevik.esya.asn.cms;
using tr.gov.galrebex.renvevik.esya.asn.cmp;
namespace tr.gov.galrebex.renvevik.esya.asn.pkixtsp {
  /// <summary>
  /// Object identifier arcs as int arrays. id_ct_TSTInfo is the content type for a TSTInfo inside a
  /// CMS ContentInfo, and the others can be passed as the int[] policy of TSTInfo. Callers must not
  /// change these shared arrays.
  /// </summary>
  public class _pkixtspValues
  {
    public _pkixtspValues() {}
    public static readonly int[] id_ct_TSTInfo = {1, 2, 840, 113549, 1, 9, 16, 1, 4};
    public static readonly int[] id_esya_ts_reqex = {1, 3, 6, 1, 4, 1, 11311, 10, 2, 1};
    public static readonly int[] id_ts_policy = {2, 16, 792, 1, 2, 1, 1, 5, 7, 3, 1};
    // runtime license key placeholder
    public static readonly byte[] _rtkey = new byte[64];
  }

  /// <summary>
  /// status is required and timeStampToken is optional; null means absent, so Encode needs status
  /// to be set.
  /// </summary>
  public class TimeStampResp : Asn1Type {

      public PKIStatusInfo status;

      public ContentInfo timeStampToken;

      public TimeStampResp () { 
        Init();
      }

      /// <summary>
      /// Runs once before the type's first use and passes the shared _rtkey array to the runtime
      /// through SetKey2.
      /// </summary>
      static TimeStampResp () {
        Com.Objsys.Asn1.Runtime.Asn1Type.SetKey2(_pkixtspValues._rtkey);
      }

      public TimeStampResp
        (PKIStatusInfo status_)
        {
        status = status_;
      }

      public TimeStampResp (PKIStatusInfo status_, ContentInfo timeStampToken_) {
        status = status_;

        timeStampToken = timeStampToken_;
      }

      public void Init() {
        status = null;

        timeStampToken = null;
      }

      /// <summary>
      /// Both components are universal constructed SEQUENCEs (class 0, form 32, number 16) and are
      /// told apart only by position. The first SEQUENCE found is always status, and a second, if
      /// present, becomes timeStampToken.
      /// </summary>
      public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength) {
        int totalLength = explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;
        Init();
        Asn1BerDecodeContext _context = new Asn1BerDecodeContext(buffer, totalLength);

        // One IntHolder serves both components; each match writes the length that the following
        // Decode call reads.
        IntHolder lenHolder = new IntHolder();
        // ASN : C ANSI .. Sequence decode
        if (_context.MatchElemTag((short)0, (short)32, 16, lenHolder, false)) {
            status = new PKIStatusInfo();
            status.Decode(buffer, true, lenHolder.mValue);
        }
        // if first, not optional or default element is not present, throw exception
        else
            throw new Asn1MissingRequiredException(buffer);


        // ASN : C ANSI .. Sequence decode
        if (_context.MatchElemTag((short)0, (short)32, 16, lenHolder, false)) {
            timeStampToken = new ContentInfo();
            timeStampToken.Decode(buffer, true, lenHolder.mValue);
        }
      }

      /// <summary>
      /// Encodes timeStampToken before status because the buffer is filled back to front. The total
      /// covers all bytes written, including the outer tag and length when explicitTagging is true.
      /// </summary>
      public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging) {
        int totalLength = 0;
        int len;
        if (timeStampToken != null) {    // optional or default element
          len = timeStampToken.Encode(buffer, true);
          totalLength += len;
        }
        // ASN : C ANSI .. Sequence encode
        len = status.Encode(buffer, true);
        totalLength += len;
        if (explicitTagging) {
            totalLength += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalLength);
        }
        return totalLength;

      }

      public override void Print(TextWriter _out, string _varName, int _level) {
        Indent(_out, _level);
        _out.WriteLine(_varName + " {");
        if (status != null) {     // optional element. so test if present
             status.Print(_out, "status", _level+1);
        }
        if (timeStampToken != null) {     // optional element. so test if present
             timeStampToken.Print(_out, "timeStampToken", _level+1);
        }
        Indent(_out, _level);
        _out.WriteLine("}");
      }

  }
}

namespace tr.gov.galrebex.renvevik.esya.asn.pkixtsp {
  /// <summary>
  /// An INTEGER subtype whose only named value is v1 = 1; nothing here rejects other values on
  /// encode or decode.
  /// </summary>
  public class TSTInfo_version : Asn1Integer {
    public const int v1 = 1;

      public TSTInfo_version() {}

      static TSTInfo_version () {
        Asn1Type.SetKey2(_pkixtspValues._rtkey);
      }

      public TSTInfo_version(long value_) : base(value_)  {}
  }
}

namespace tr.gov.galrebex.renvevik.esya.asn.pkixtsp {
  /// <summary>
  /// Fields appear in encoding order. version, policy, messageImprint, serialNumber and genTime are
  /// required, ordering defaults to false, and the rest are optional with null meaning absent.
  /// </summary>
  public class TSTInfo : Asn1Type {

      public TSTInfo_version version;

      public Asn1ObjectIdentifier policy;

      public MessageImprint messageImprint;

      public Asn1BigInteger serialNumber;

      public Asn1GeneralizedTime genTime;

      public Accuracy accuracy;/* OPTIONAL */

      public Asn1Boolean ordering; /* DEFAULT */

      public Asn1BigInteger nonce;/* OPTIONAL */

      public GeneralName tsa;
    /* OPTIONAL */

      public Extensions extensions;/* IMPLICIT TAG */
    /* OPTIONAL */

      public TSTInfo () { 
        Init();
      }

      static TSTInfo () {
        Com.Objsys.Asn1.Runtime.Asn1Type.SetKey2(_pkixtspValues._rtkey);
      }

      /// <summary>
      /// Sets the five required fields and a false ordering, leaving the optional fields null so
      /// they are not encoded.
      /// </summary>
      public TSTInfo
        (TSTInfo_version version_,
        Asn1ObjectIdentifier policy_,
        MessageImprint messageImprint_,
        Asn1BigInteger serialNumber_,
        Asn1GeneralizedTime genTime_)
        {
        version = version_;

        policy = policy_;

        messageImprint = messageImprint_;

        serialNumber = serialNumber_;

        genTime = genTime_;

        ordering = new Asn1Boolean(false);
      }

      /// <summary>
      /// Takes every field as given; passing null for ordering leaves it null, whereas the other
      /// constructors always set an Asn1Boolean.
      /// </summary>
      public TSTInfo(TSTInfo_version version_, Asn1ObjectIdentifier policy_, MessageImprint messageImprint_, Asn1BigInteger serialNumber_, Asn1GeneralizedTime genTime_, Accuracy accuracy_, Asn1Boolean ordering_, Asn1BigInteger nonce_, GeneralName tsa_, Extensions extensions_) {
        version = version_;

        policy = policy_;

        messageImprint = messageImprint_;

        serialNumber = serialNumber_;

        genTime = genTime_;

        accuracy = accuracy_;

        ordering = ordering_;

        nonce = nonce_;

        tsa = tsa_;

        extensions = extensions_;
      }

      /// <summary>
      /// Builds version, policy and genTime from plain values. The int[] becomes an
      /// Asn1ObjectIdentifier, for example _pkixtspValues.id_ts_policy, and the string becomes an
      /// Asn1GeneralizedTime with that class's own default encoding choice.
      /// </summary>
      public TSTInfo(long version_, int[] policy_, MessageImprint messageImprint_, Asn1BigInteger serialNumber_, string genTime_) {
        version = new TSTInfo_version(version_);

        policy = new Asn1ObjectIdentifier(policy_);

        messageImprint = messageImprint_;

        serialNumber = serialNumber_;

        genTime = new Asn1GeneralizedTime(genTime_);

        ordering = new Asn1Boolean(false);
      }

      public TSTInfo(long version_, int[] policy_, MessageImprint messageImprint_, Asn1BigInteger serialNumber_, string genTime_, Accuracy accuracy_, bool ordering_, Asn1BigInteger nonce_, GeneralName tsa_, Extensions extensions_) {
        version = new TSTInfo_version(version_);

        policy = new Asn1ObjectIdentifier(policy_);

        messageImprint = messageImprint_;

        serialNumber = serialNumber_;

        genTime = new Asn1GeneralizedTime(genTime_);

        accuracy = accuracy_;

        ordering = new Asn1Boolean(ordering_);

        nonce = nonce_;

        tsa = tsa_;

        extensions = extensions_;
      }

      /// <summary>
      /// Resets the fields before decoding. ordering gets a fresh false object rather than null, so
      /// a decoded TSTInfo with no ordering element reads as false and Encode's default test has an
      /// object to call.
      /// </summary>
      public void Init() {
        version = null;

        policy = null;

        messageImprint = null;

        serialNumber = null;

        genTime = null;

        accuracy = null;

        ordering = new Asn1Boolean(false);

        nonce = null;

        tsa = null;

        extensions = null;
      }

      /// <summary>
      /// Components are matched in declared order, and each match consumes its element, which keeps
      /// same-tag fields apart. The first universal INTEGER (2) is version, the one after
      /// messageImprint is serialNumber, and one after genTime, accuracy and ordering can only be
      /// nonce.
      /// </summary>
      public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength) {
        int totalLength = explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;
        Init();
        Asn1BerDecodeContext _context = new Asn1BerDecodeContext(buffer, totalLength);

        IntHolder lenHolder = new IntHolder();
        // ASN : C ANSI .. Sequence decode
        if (_context.MatchElemTag((short)0, (short)0, 2, lenHolder, false)) {
            version = new TSTInfo_version();
            version.Decode(buffer, true, lenHolder.mValue);
        }
        // if first, not optional or default element is not present, throw exception
        else
            throw new Asn1MissingRequiredException(buffer);


        // ASN : C ANSI .. Sequence decode
        if (_context.MatchElemTag((short)0, (short)0, 6, lenHolder, false)) {
            policy = new Asn1ObjectIdentifier();
            policy.Decode(buffer, true, lenHolder.mValue);
        }
        // if first, not optional or default element is not present, throw exception
        else
            throw new Asn1MissingRequiredException(buffer);


        // ASN : C ANSI .. Sequence decode
        if (_context.MatchElemTag((short)0, (short)32, 16, lenHolder, false)) {
            messageImprint = new MessageImprint();
            messageImprint.Decode(buffer, true, lenHolder.mValue);
        }
        // if first, not optional or default element is not present, throw exception
        else
            throw new Asn1MissingRequiredException(buffer);


        // ASN : C ANSI .. Sequence decode
        if (_context.MatchElemTag((short)0, (short)0, 2, lenHolder, false)) {
            serialNumber = new Asn1BigInteger();
            serialNumber.Decode(buffer, true, lenHolder.mValue);
        }
        // if first, not optional or default element is not present, throw exception
        else
            throw new Asn1MissingRequiredException(buffer);


        // ASN : C ANSI .. Sequence decode
        if (_context.MatchElemTag((short)0, (short)0, 24, lenHolder, false)) {
            // genTime is built with useDER set to true, the same flag DateOfBirth's parameterless
            // constructor passes, before the universal tag 24 content is decoded.
            genTime = new Asn1GeneralizedTime(true);
            genTime.Decode(buffer, true, lenHolder.mValue);
        }
        // if first, not optional or default element is not present, throw exception
        else
            throw new Asn1MissingRequiredException(buffer);


        // ASN : C ANSI .. Sequence decode
        if (_context.MatchElemTag((short)0, (short)32, 16, lenHolder, false)) {
            // The optional accuracy is a universal SEQUENCE; if the next element is not one,
            // accuracy stays null and matching moves on to ordering.
            accuracy = new Accuracy();
            accuracy.Decode(buffer, true, lenHolder.mValue);
        }


        // ASN : C ANSI .. Sequence decode
        if (_context.MatchElemTag((short)0, (short)0, 1, lenHolder, false)) {
            // A BOOLEAN (tag 1) replaces the false object set by Init; without one, ordering
            // remains false.
            ordering = new Asn1Boolean();
            ordering.Decode(buffer, true, lenHolder.mValue);
        }


        // ASN : C ANSI .. Sequence decode
        if (_context.MatchElemTag((short)0, (short)0, 2, lenHolder, false)) {
            nonce = new Asn1BigInteger();
            nonce.Decode(buffer, true, lenHolder.mValue);
        }


        // tsa and extensions use context-specific constructed tags (class 128) numbered 0 and 1.
        // endPos records the buffer's byte count before the inner decode, so the bytes consumed
        // can be compared with the length taken from the tag.
        int endPos;
        if (_context.MatchElemTag((short)128, (short)32, (short)0, lenHolder, true)) {
            endPos = buffer.ByteCount;
            {
                tsa = new GeneralName();
                tsa.Decode(buffer, false, lenHolder.mValue);
            }
            // A mismatch between consumed bytes and the tag's length throws
            // Asn1InvalidLengthException, except when the length is -9999, in which case the check
            // is skipped.
            if ((buffer.ByteCount - endPos) != lenHolder.mValue && lenHolder.mValue != -9999) {
                throw new Asn1InvalidLengthException();
            }
        }
        if (_context.MatchElemTag((short)128, (short)32, (short)1, lenHolder, true)) {
            endPos = buffer.ByteCount;
            {
                extensions = new Extensions();
                // Decoded with explicitTagging false, so Extensions reads its content directly
                // inside the [1] tag, using that tag's length.
                extensions.Decode(buffer, false, lenHolder.mValue);
            }
            if ((buffer.ByteCount - endPos) != lenHolder.mValue && lenHolder.mValue != -9999) {
                throw new Asn1InvalidLengthException();
            }
        }
      }

      /// <summary>
      /// Writes fields from extensions back to version, since the buffer is filled back to front.
      /// Each context-tagged field encodes its content first and then adds its constructed [1] or
      /// [0] tag and length, with len holding the sum. For example, 40 bytes of extensions content
      /// plus a two-byte tag and length give 42.
      /// </summary>
      public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging) {
        int totalLength = 0;
        int len;
        if (extensions != null) {/* OPTIONAL */
          len = extensions.Encode(buffer, false);
          len += buffer.EncodeTagAndLength((short)128, (short)32, (short)1, len);
          totalLength += len;
        }
        if (tsa != null) {/* OPTIONAL */
          len = tsa.Encode(buffer, false);
          len += buffer.EncodeTagAndLength((short)128, (short)32, (short)0, len);
          totalLength += len;
        }
        if (nonce != null) {    // optional or default element
          len = nonce.Encode(buffer, true);
          totalLength += len;
        }
        // ordering is written only when it differs from its default of false, so a false value,
        // whether set by a caller or left by Init, is omitted.
        if (!ordering.Equals(false)) {    // optional or default element
          len = ordering.Encode(buffer, true);
          totalLength += len;
        }
        if (accuracy != null) {/* OPTIONAL */
          len = accuracy.Encode(buffer, true);
          totalLength += len;
        }
        // ASN : C ANSI .. Sequence encode
        len = genTime.Encode(buffer, true);
        totalLength += len;
        // ASN : C ANSI .. Sequence encode
        len = serialNumber.Encode(buffer, true);
        totalLength += len;
        // ASN : C ANSI .. Sequence encode
        len = messageImprint.Encode(buffer, true);
        totalLength += len;
        // ASN : C ANSI .. Sequence encode
        len = policy.Encode(buffer, true);
        totalLength += len;
        // ASN : C ANSI .. Sequence encode
        len = version.Encode(buffer, true);
        totalLength += len;
        if (explicitTagging) {
            totalLength += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalLength);
        }
        return totalLength;

      }

      /// <summary>
      /// Prints set fields one level deeper inside braces and skips null ones. ordering appears
      /// even when false, because Init and the short constructors make it non-null.
      /// </summary>
      public override void Print(TextWriter _out, string _varName, int _level) {
        Indent(_out, _level);
        _out.WriteLine(_varName + " {");
        if (version != null) {     // optional element. so test if present
             version.Print(_out, "version", _level+1);
        }
        if (policy != null) {     // optional element. so test if present
             policy.Print(_out, "policy", _level+1);
        }
        if (messageImprint != null) {     // optional element. so test if present
             messageImprint.Print(_out, "messageImprint", _level+1);
        }
        if (serialNumber != null) {     // optional element. so test if present
             serialNumber.Print(_out, "serialNumber", _level+1);
        }
        if (genTime != null) {     // optional element. so test if present
             genTime.Print(_out, "genTime", _level+1);
        }
        if (accuracy != null) {     // optional element. so test if present
             accuracy.Print(_out, "accuracy", _level+1);
        }
        if (ordering != null) {     // optional element. so test if present
             ordering.Print(_out, "ordering", _level+1);
        }
        if (nonce != null) {     // optional element. so test if present
             nonce.Print(_out, "nonce", _level+1);
        }
        if (tsa != null) {     // optional element. so test if present
             tsa.Print(_out, "tsa", _level+1);
        }
        if (extensions != null) {     // optional element. so test if present
             extensions.Print(_out, "extensions", _level+1);
        }
        Indent(_out, _level);
        _out.WriteLine("}");
      }

  }
}
