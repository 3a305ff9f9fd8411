/*
 * Converts attribute certificate structures and an attribute specification list between object
 * fields and BER-encoded bytes, using the Asn1 runtime's decode and encode buffers. Every class
 * follows the same cycle. Decode reads an optional outer SEQUENCE header and, where the class has
 * Init, clears its fields. It then matches each component tag in order through an
 * Asn1BerDecodeContext and throws Asn1MissingRequiredException when a required part is absent.
 * Encode walks the fields in reverse, summing each part's byte count, and can prefix the SEQUENCE
 * tag and total length. AttributeCertificateV1 wraps an AttributeCertificateInfoV1 and delegates
 * its body to it, while Print writes an indented tree by calling each present field's Print one
 * level deeper.
 */
namespace tr.gov.galrebex.renvevik.esya.asn.attrcert {
    using System;
    using Com.Objsys.Asn1.Runtime;
    
    
    /// <summary>
    ///  Class declaration for AttributeCertificateInfo
    /// </summary>
    public class AttributeCertificateInfo : Asn1Type {
        
        /// <summary>
        /// Required on both decode and encode. Decode throws if the leading INTEGER is missing, and
        /// Encode always writes it.
        /// </summary>
        public AttCertVersion version;
        
        public Holder holder;
        
        public AttCertIssuer issuer;
        
        public tr.gov.galrebex.renvevik.esya.asn.x509.AlgorithmIdentifier signature;
        
        public Asn1BigInteger serialNumber;
        
        public AttCertValidityPeriod attrCertValidityPeriod;
        
        public _SeqOfAttribute attributes;
        
        /// <summary>
        /// Optional. It stays null when the input has no BIT STRING at this position, and Encode
        /// skips it when null.
        /// </summary>
        public Asn1BitString issuerUniqueID;
        
        /// <summary>
        /// Optional trailing SEQUENCE. It is left null when absent, and Encode writes it only when
        /// set.
        /// </summary>
        public tr.gov.galrebex.renvevik.esya.asn.x509.Extensions extensions;
        
        /// <summary>
        /// Runs once, before the type is first used, and passes the shared _attrcertValues._rtkey
        /// to SetKey2. The V1 classes below instead call SetKey in each constructor.
        /// </summary>
        static AttributeCertificateInfo() {
            SetKey2(_attrcertValues._rtkey);
        }
        
        /// <summary>
        ///  Constructor for AttributeCertificateInfo
        /// </summary>
        public AttributeCertificateInfo() {
            // Init leaves every field null, so the required fields must be assigned before this
            // object can be encoded.
            Init();
        }
        
        /// <summary>
        ///  Constructor for AttributeCertificateInfo
        /// </summary>
        public AttributeCertificateInfo(AttCertVersion version_,
                    Holder holder_,
                    AttCertIssuer issuer_,
                    tr.gov.galrebex.renvevik.esya.asn.x509.AlgorithmIdentifier signature_,
                    Asn1BigInteger serialNumber_,
                    AttCertValidityPeriod attrCertValidityPeriod_,
                    _SeqOfAttribute attributes_,
                    Asn1BitString issuerUniqueID_,
                    tr.gov.galrebex.renvevik.esya.asn.x509.Extensions extensions_) {
            // No argument is checked here, so a null required component only shows up later, when
            // Encode dereferences it.
            version = version_;
            holder = holder_;
            issuer = issuer_;
            signature = signature_;
            serialNumber = serialNumber_;
            attrCertValidityPeriod = attrCertValidityPeriod_;
            attributes = attributes_;
            issuerUniqueID = issuerUniqueID_;
            extensions = extensions_;
        }
        
        /// <summary>
        ///  Constructor for AttributeCertificateInfo
        /// </summary>
        public AttributeCertificateInfo(AttCertVersion version_,
                    Holder holder_,
                    AttCertIssuer issuer_,
                    tr.gov.galrebex.renvevik.esya.asn.x509.AlgorithmIdentifier signature_,
                    Asn1BigInteger serialNumber_,
                    AttCertValidityPeriod attrCertValidityPeriod_,
                    _SeqOfAttribute attributes_) {
            // This overload leaves issuerUniqueID and extensions null, so Encode omits both
            // optional parts.
            version = version_;
            holder = holder_;
            issuer = issuer_;
            signature = signature_;
            serialNumber = serialNumber_;
            attrCertValidityPeriod = attrCertValidityPeriod_;
            attributes = attributes_;
        }
        
        /// <summary>
        ///  Constructor for AttributeCertificateInfo
        /// </summary>
        public AttributeCertificateInfo(long version_,
                    Holder holder_,
                    AttCertIssuer issuer_,
                    tr.gov.galrebex.renvevik.esya.asn.x509.AlgorithmIdentifier signature_,
                    Asn1BigInteger serialNumber_,
                    AttCertValidityPeriod attrCertValidityPeriod_,
                    _SeqOfAttribute attributes_,
                    Asn1BitString issuerUniqueID_,
                    tr.gov.galrebex.renvevik.esya.asn.x509.Extensions extensions_) {
            // Wraps the plain number in an AttCertVersion. Otherwise it matches the overload that
            // takes an AttCertVersion directly.
            version = new AttCertVersion(version_);
            holder = holder_;
            issuer = issuer_;
            signature = signature_;
            serialNumber = serialNumber_;
            attrCertValidityPeriod = attrCertValidityPeriod_;
            attributes = attributes_;
            issuerUniqueID = issuerUniqueID_;
            extensions = extensions_;
        }
        
        /// <summary>
        ///  Constructor for AttributeCertificateInfo
        /// </summary>
        public AttributeCertificateInfo(long version_,
                    Holder holder_,
                    AttCertIssuer issuer_,
                    tr.gov.galrebex.renvevik.esya.asn.x509.AlgorithmIdentifier signature_,
                    Asn1BigInteger serialNumber_,
                    AttCertValidityPeriod attrCertValidityPeriod_,
                    _SeqOfAttribute attributes_) {
            // Same wrapping of the numeric version as above, with the two optional parts left
            // null.
            version = new AttCertVersion(version_);
            holder = holder_;
            issuer = issuer_;
            signature = signature_;
            serialNumber = serialNumber_;
            attrCertValidityPeriod = attrCertValidityPeriod_;
            attributes = attributes_;
        }
        
        /// <summary>
        /// Resets every component to null. Decode calls it first, so fields absent from the input
        /// never keep values from an earlier decode on the same object.
        /// </summary>
        public void Init() {
            version = null;
            holder = null;
            issuer = null;
            signature = null;
            serialNumber = null;
            attrCertValidityPeriod = null;
            attributes = null;
            issuerUniqueID = null;
            extensions = null;
        }
        
        /// <summary>
        ///  Decode for AttributeCertificateInfo
        /// </summary>
        public override void Decode(
                    Asn1BerDecodeBuffer buffer,
                    bool explicitTagging,
                    int implicitLength) {
            int implicitLen;
            // When explicitTagging is true, MatchTag reads the outer SEQUENCE tag and returns its
            // content length. When it is false, the caller has already read a tag and passes that
            // length in as implicitLength.
            implicitLen = (explicitTagging) ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;
            
            // Clearing before decoding matters mainly for the optional tail: without it, a reused
            // object could keep an old issuerUniqueID or extensions that the new input does not
            // contain.
            Init();
            // The context bounds matching to implicitLen bytes, so component reads stop at the end
            // of this SEQUENCE. lenHolder receives the length of each element that matches.
            Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, implicitLen);
            IntHolder lenHolder = new IntHolder();
            // Tag triples are class, form, id. (0,0,2) is a universal primitive INTEGER, (0,32,16)
            // a universal constructed SEQUENCE, and (0,0,3) a universal primitive BIT STRING.
            // Components must appear in exactly this order, and a required one that fails to match
            // throws Asn1MissingRequiredException.
            if (context.MatchElemTag((short)0, (short)0, 2, lenHolder, false)) {
                version = new AttCertVersion();
                version.Decode(buffer, true, lenHolder.mValue);
            }
            else {
                throw new Asn1MissingRequiredException(buffer);
            }
            if (context.MatchElemTag((short)0, (short)32, 16, lenHolder, false)) {
                holder = new Holder();
                holder.Decode(buffer, true, lenHolder.mValue);
            }
            else {
                throw new Asn1MissingRequiredException(buffer);
            }
            // issuer is a choice, so its tag is only peeked here. A SEQUENCE or a context-specific
            // constructed [0] (class 128, form 32, id 0) is accepted, and issuer.Decode handles
            // the tag itself. Any other tag, or no content left at this point, throws.
            if (!context.Expired()) {
                Asn1Tag tag = buffer.PeekTag();
                if (tag.Equals((short)0, (short)32, 16) || tag.Equals((short)128, (short)32, 0)) {
                    issuer = new AttCertIssuer();
                    issuer.Decode(buffer, true, lenHolder.mValue);
                }
                else {
                    throw new Asn1MissingRequiredException(buffer);
                }
            }
            else {
                throw new Asn1MissingRequiredException(buffer);
            }
            // The algorithm identifier, serial number, validity period and attribute list follow
            // in fixed order, and each is required. Reordered input fails on the first mismatch.
            if (context.MatchElemTag((short)0, (short)32, 16, lenHolder, false)) {
                signature = new tr.gov.galrebex.renvevik.esya.asn.x509.AlgorithmIdentifier();
                signature.Decode(buffer, true, lenHolder.mValue);
            }
            else {
                throw new Asn1MissingRequiredException(buffer);
            }
            if (context.MatchElemTag((short)0, (short)0, 2, lenHolder, false)) {
                serialNumber = new Asn1BigInteger();
                serialNumber.Decode(buffer, true, lenHolder.mValue);
            }
            else {
                throw new Asn1MissingRequiredException(buffer);
            }
            if (context.MatchElemTag((short)0, (short)32, 16, lenHolder, false)) {
                attrCertValidityPeriod = new AttCertValidityPeriod();
                attrCertValidityPeriod.Decode(buffer, true, lenHolder.mValue);
            }
            else {
                throw new Asn1MissingRequiredException(buffer);
            }
            if (context.MatchElemTag((short)0, (short)32, 16, lenHolder, false)) {
                attributes = new _SeqOfAttribute();
                attributes.Decode(buffer, true, lenHolder.mValue);
            }
            else {
                throw new Asn1MissingRequiredException(buffer);
            }
            // The two trailing parts are optional, and a non-matching tag simply leaves the field
            // null. Their tags differ (BIT STRING vs SEQUENCE), so either one can appear without
            // the other.
            if (context.MatchElemTag((short)0, (short)0, 3, lenHolder, false)) {
                issuerUniqueID = new Asn1BitString();
                issuerUniqueID.Decode(buffer, true, lenHolder.mValue);
            }
            if (context.MatchElemTag((short)0, (short)32, 16, lenHolder, false)) {
                extensions = new tr.gov.galrebex.renvevik.esya.asn.x509.Extensions();
                extensions.Decode(buffer, true, lenHolder.mValue);
            }
        }
        
        /// <summary>
        ///  Encode for AttributeCertificateInfo
        /// </summary>
        public override int Encode(
                    Asn1BerEncodeBuffer buffer,
                    bool explicitTagging) {
            // Parts are written last to first, with the SEQUENCE header after them. This means the
            // buffer grows from the end toward the front, and the call order here must stay the
            // reverse of Decode's order.
            int totalEncodedLen = 0; // for total length of encoded data above
            int encodedLen;
            // Optional parts are written only when set, so a null value adds no bytes to the
            // total.
            if (extensions != null) {
                encodedLen = extensions.Encode(buffer, true);
                totalEncodedLen += encodedLen;
            }
            if (issuerUniqueID != null) {
                encodedLen = issuerUniqueID.Encode(buffer, true);
                totalEncodedLen += encodedLen;
            }
            // Every component from here on is required. A null one throws NullReferenceException,
            // so all seven must be set before encoding.
            encodedLen = attributes.Encode(buffer, true);
            totalEncodedLen += encodedLen;
            encodedLen = attrCertValidityPeriod.Encode(buffer, true);
            totalEncodedLen += encodedLen;
            encodedLen = serialNumber.Encode(buffer, true);
            totalEncodedLen += encodedLen;
            encodedLen = signature.Encode(buffer, true);
            totalEncodedLen += encodedLen;
            encodedLen = issuer.Encode(buffer, true);
            totalEncodedLen += encodedLen;
            encodedLen = holder.Encode(buffer, true);
            totalEncodedLen += encodedLen;
            encodedLen = version.Encode(buffer, true);
            totalEncodedLen += encodedLen;
            // With explicitTagging false, only the body is written, and the caller supplies its
            // own tag. For example, if the components total 200 bytes and EncodeTagAndLength
            // reports 3, the method returns 203.
            if (explicitTagging) {
                totalEncodedLen += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalEncodedLen);
            }
            return totalEncodedLen;
        }
        
        /// <summary>
        ///  Print for AttributeCertificateInfo
        /// </summary>
        public override void Print(
                    System.IO.TextWriter _out,
                    string _varName,
                    int _level) {
            // Writes a header line at _level, then each non-null field at _level + 1, then a
            // closing line at _level. Null fields are skipped, so a partly filled object can still
            // be printed.
            Indent(_out, _level);
            _out.WriteLine(_varName + "《{《<AttributeCertificateInfo>》");
            if (version != null) {
                version.Print(_out, "<version>", _level + 1);
            }
            if (holder != null) {
                holder.Print(_out, "<holder>", _level + 1);
            }
            if (issuer != null) {
                issuer.Print(_out, "<issuer>", _level + 1);
            }
            if (signature != null) {
                signature.Print(_out, "<signature>", _level + 1);
            }
            if (serialNumber != null) {
                serialNumber.Print(_out, "<serialNumber>", _level + 1);
            }
            if (attrCertValidityPeriod != null) {
                attrCertValidityPeriod.Print(_out, "<attrCertValidityPeriod>", _level + 1);
            }
            if (attributes != null) {
                attributes.Print(_out, "<attributes>", _level + 1);
            }
            if (issuerUniqueID != null) {
                issuerUniqueID.Print(_out, "<issuerUniqueID>", _level + 1);
            }
            if (extensions != null) {
                extensions.Print(_out, "<extensions>", _level + 1);
            }
            Indent(_out, _level);
            _out.WriteLine("》}");
        }
    }
    
    /// <summary>
    ///  Class declaration for AttributeCertificateInfoV1
    /// </summary>
    public class AttributeCertificateInfoV1 : Asn1Type {
        
        /// <summary>
        /// Starts at 0 through Init. Decode keeps that value when the input has no version, and
        /// Encode leaves the version out when it equals 0.
        /// </summary>
        public AttCertVersionV1 version;
        
        /// <summary>
        /// A choice between two context-specific constructed alternatives, [0] and [1], resolved by
        /// peeking at the tag during Decode.
        /// </summary>
        public AttributeCertificateInfoV1_subject subject;
        
        /// <summary>
        /// Required in this class. It is decoded as a plain SEQUENCE rather than as a choice like
        /// the issuer above.
        /// </summary>
        public tr.gov.galrebex.renvevik.esya.asn.x509.GeneralNames issuer;
        
        public tr.gov.galrebex.renvevik.esya.asn.x509.AlgorithmIdentifier signature;
        
        public Asn1BigInteger serialNumber;
        
        public AttCertValidityPeriod attCertValidityPeriod;
        
        public _SeqOfAttribute attributes;
        
        public Asn1BitString issuerUniqueID;
        
        public tr.gov.galrebex.renvevik.esya.asn.x509.Extensions extensions;
        
        /// <summary>
        ///  Constructor for AttributeCertificateInfoV1
        /// </summary>
        public AttributeCertificateInfoV1() {
            Init();
            // Unlike AttributeCertificateInfo, this class passes _attrcertValues._rtkey to SetKey
            // on every construction instead of once in a static constructor.
            SetKey(_attrcertValues._rtkey);
        }
        
        /// <summary>
        ///  Constructor for AttributeCertificateInfoV1
        /// </summary>
        public AttributeCertificateInfoV1(AttCertVersionV1 version_,
                    AttributeCertificateInfoV1_subject subject_,
                    tr.gov.galrebex.renvevik.esya.asn.x509.GeneralNames issuer_,
                    tr.gov.galrebex.renvevik.esya.asn.x509.AlgorithmIdentifier signature_,
                    Asn1BigInteger serialNumber_,
                    AttCertValidityPeriod attCertValidityPeriod_,
                    _SeqOfAttribute attributes_,
                    Asn1BitString issuerUniqueID_,
                    tr.gov.galrebex.renvevik.esya.asn.x509.Extensions extensions_) {
            version = version_;
            subject = subject_;
            issuer = issuer_;
            signature = signature_;
            serialNumber = serialNumber_;
            attCertValidityPeriod = attCertValidityPeriod_;
            attributes = attributes_;
            issuerUniqueID = issuerUniqueID_;
            extensions = extensions_;
            SetKey(_attrcertValues._rtkey);
        }
        
        /// <summary>
        ///  Constructor for AttributeCertificateInfoV1
        /// </summary>
        public AttributeCertificateInfoV1(AttributeCertificateInfoV1_subject subject_,
                    tr.gov.galrebex.renvevik.esya.asn.x509.GeneralNames issuer_,
                    tr.gov.galrebex.renvevik.esya.asn.x509.AlgorithmIdentifier signature_,
                    Asn1BigInteger serialNumber_,
                    AttCertValidityPeriod attCertValidityPeriod_,
                    _SeqOfAttribute attributes_) {
            // This overload takes no version and fixes it at 0, the value Encode omits from the
            // output.
            version = new AttCertVersionV1(0L);
            subject = subject_;
            issuer = issuer_;
            signature = signature_;
            serialNumber = serialNumber_;
            attCertValidityPeriod = attCertValidityPeriod_;
            attributes = attributes_;
            SetKey(_attrcertValues._rtkey);
        }
        
        /// <summary>
        ///  Constructor for AttributeCertificateInfoV1
        /// </summary>
        public AttributeCertificateInfoV1(long version_,
                    AttributeCertificateInfoV1_subject subject_,
                    tr.gov.galrebex.renvevik.esya.asn.x509.GeneralNames issuer_,
                    tr.gov.galrebex.renvevik.esya.asn.x509.AlgorithmIdentifier signature_,
                    Asn1BigInteger serialNumber_,
                    AttCertValidityPeriod attCertValidityPeriod_,
                    _SeqOfAttribute attributes_,
                    Asn1BitString issuerUniqueID_,
                    tr.gov.galrebex.renvevik.esya.asn.x509.Extensions extensions_) {
            // Wraps the numeric version. A value of 0 here produces the same bytes as the overload
            // without a version.
            version = new AttCertVersionV1(version_);
            subject = subject_;
            issuer = issuer_;
            signature = signature_;
            serialNumber = serialNumber_;
            attCertValidityPeriod = attCertValidityPeriod_;
            attributes = attributes_;
            issuerUniqueID = issuerUniqueID_;
            extensions = extensions_;
            SetKey(_attrcertValues._rtkey);
        }
        
        public void Init() {
            // version starts at 0 rather than null. An input with no version INTEGER therefore
            // decodes as version 0, and Encode's version.Equals check always has an object after
            // Init.
            version = new AttCertVersionV1(0L);
            subject = null;
            issuer = null;
            signature = null;
            serialNumber = null;
            attCertValidityPeriod = null;
            attributes = null;
            issuerUniqueID = null;
            extensions = null;
        }
        
        /// <summary>
        ///  Decode for AttributeCertificateInfoV1
        /// </summary>
        public override void Decode(
                    Asn1BerDecodeBuffer buffer,
                    bool explicitTagging,
                    int implicitLength) {
            int implicitLen;
            implicitLen = (explicitTagging) ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;
            
            Init();
            Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, implicitLen);
            IntHolder lenHolder = new IntHolder();
            // Unlike AttributeCertificateInfo, the version here is optional. Without a leading
            // INTEGER nothing is thrown and the 0 from Init stays.
            if (context.MatchElemTag((short)0, (short)0, 2, lenHolder, false)) {
                version = new AttCertVersionV1();
                version.Decode(buffer, true, lenHolder.mValue);
            }
            if (!context.Expired()) {
                Asn1Tag tag = buffer.PeekTag();
                // subject must be context-specific constructed [0] or [1]. The tag is peeked, not
                // read, and subject.Decode takes it from there. Any other tag, or an exhausted
                // SEQUENCE, throws.
                if (tag.Equals((short)128, (short)32, 0) || tag.Equals((short)128, (short)32, 1)) {
                    subject = new AttributeCertificateInfoV1_subject();
                    subject.Decode(buffer, true, lenHolder.mValue);
                }
                else {
                    throw new Asn1MissingRequiredException(buffer);
                }
            }
            else {
                throw new Asn1MissingRequiredException(buffer);
            }
            // From here, the fixed order is issuer names, algorithm, serial number, validity
            // period and attributes, all required.
            if (context.MatchElemTag((short)0, (short)32, 16, lenHolder, false)) {
                issuer = new tr.gov.galrebex.renvevik.esya.asn.x509.GeneralNames();
                issuer.Decode(buffer, true, lenHolder.mValue);
            }
            else {
                throw new Asn1MissingRequiredException(buffer);
            }
            if (context.MatchElemTag((short)0, (short)32, 16, lenHolder, false)) {
                signature = new tr.gov.galrebex.renvevik.esya.asn.x509.AlgorithmIdentifier();
                signature.Decode(buffer, true, lenHolder.mValue);
            }
            else {
                throw new Asn1MissingRequiredException(buffer);
            }
            if (context.MatchElemTag((short)0, (short)0, 2, lenHolder, false)) {
                serialNumber = new Asn1BigInteger();
                serialNumber.Decode(buffer, true, lenHolder.mValue);
            }
            else {
                throw new Asn1MissingRequiredException(buffer);
            }
            if (context.MatchElemTag((short)0, (short)32, 16, lenHolder, false)) {
                attCertValidityPeriod = new AttCertValidityPeriod();
                attCertValidityPeriod.Decode(buffer, true, lenHolder.mValue);
            }
            else {
                throw new Asn1MissingRequiredException(buffer);
            }
            if (context.MatchElemTag((short)0, (short)32, 16, lenHolder, false)) {
                attributes = new _SeqOfAttribute();
                attributes.Decode(buffer, true, lenHolder.mValue);
            }
            else {
                throw new Asn1MissingRequiredException(buffer);
            }
            // Optional tail, handled exactly as in AttributeCertificateInfo: a missing BIT STRING
            // or extensions SEQUENCE leaves the field null.
            if (context.MatchElemTag((short)0, (short)0, 3, lenHolder, false)) {
                issuerUniqueID = new Asn1BitString();
                issuerUniqueID.Decode(buffer, true, lenHolder.mValue);
            }
            if (context.MatchElemTag((short)0, (short)32, 16, lenHolder, false)) {
                extensions = new tr.gov.galrebex.renvevik.esya.asn.x509.Extensions();
                extensions.Decode(buffer, true, lenHolder.mValue);
            }
        }
        
        /// <summary>
        ///  Encode for AttributeCertificateInfoV1
        /// </summary>
        public override int Encode(
                    Asn1BerEncodeBuffer buffer,
                    bool explicitTagging) {
            // Same back-to-front order as AttributeCertificateInfo.Encode, with subject in place
            // of holder and a conditional version.
            int totalEncodedLen = 0; // for total length of encoded data above
            int encodedLen;
            if (extensions != null) {
                encodedLen = extensions.Encode(buffer, true);
                totalEncodedLen += encodedLen;
            }
            if (issuerUniqueID != null) {
                encodedLen = issuerUniqueID.Encode(buffer, true);
                totalEncodedLen += encodedLen;
            }
            encodedLen = attributes.Encode(buffer, true);
            totalEncodedLen += encodedLen;
            encodedLen = attCertValidityPeriod.Encode(buffer, true);
            totalEncodedLen += encodedLen;
            encodedLen = serialNumber.Encode(buffer, true);
            totalEncodedLen += encodedLen;
            encodedLen = signature.Encode(buffer, true);
            totalEncodedLen += encodedLen;
            encodedLen = issuer.Encode(buffer, true);
            totalEncodedLen += encodedLen;
            // subject, like the issuer and the other core parts, must be non-null here or Encode
            // throws.
            encodedLen = subject.Encode(buffer, true);
            totalEncodedLen += encodedLen;
            // The version is written only when it differs from 0, so the default costs no bytes.
            // Version 1 adds its INTEGER in front, while version 0 leaves the body starting at
            // subject. Decode then restores the 0 through Init.
            if (!version.Equals(0L)) {
                encodedLen = version.Encode(buffer, true);
                totalEncodedLen += encodedLen;
            }
            if (explicitTagging) {
                totalEncodedLen += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalEncodedLen);
            }
            return totalEncodedLen;
        }
        
        /// <summary>
        ///  Print for AttributeCertificateInfoV1
        /// </summary>
        public override void Print(
                    System.IO.TextWriter _out,
                    string _varName,
                    int _level) {
            // Same indented layout as AttributeCertificateInfo.Print. The version always prints
            // after Init, because it is never null there.
            Indent(_out, _level);
            _out.WriteLine(_varName + "《{《<AttributeCertificateInfoV1>》");
            if (version != null) {
                version.Print(_out, "<version>", _level + 1);
            }
            if (subject != null) {
                subject.Print(_out, "<subject>", _level + 1);
            }
            if (issuer != null) {
                issuer.Print(_out, "<issuer>", _level + 1);
            }
            if (signature != null) {
                signature.Print(_out, "<signature>", _level + 1);
            }
            if (serialNumber != null) {
                serialNumber.Print(_out, "<serialNumber>", _level + 1);
            }
            if (attCertValidityPeriod != null) {
                attCertValidityPeriod.Print(_out, "<attrCertValidityPeriod>", _level + 1);
            }
            if (attributes != null) {
                attributes.Print(_out, "<attributes>", _level + 1);
            }
            if (issuerUniqueID != null) {
                issuerUniqueID.Print(_out, "<issuerUniqueID>", _level + 1);
            }
            if (extensions != null) {
                extensions.Print(_out, "<extensions>", _level + 1);
            }
            Indent(_out, _level);
            _out.WriteLine("》}");
        }
    }
    
    /// <summary>
    ///  Class declaration for AttributeCertificateV1
    /// </summary>
    public class AttributeCertificateV1 : Asn1Type {
        
        /// <summary>
        /// The signed body. It is decoded and encoded through AttributeCertificateInfoV1, so its
        /// own optional-version rule applies inside.
        /// </summary>
        public AttributeCertificateInfoV1 acInfo;
        
        public tr.gov.galrebex.renvevik.esya.asn.x509.AlgorithmIdentifier signatureAlgorithm;
        
        public Asn1BitString signature;
        
        /// <summary>
        ///  Constructor for AttributeCertificateV1
        /// </summary>
        public AttributeCertificateV1() {
            // Init clears all three parts, and SetKey receives the shared _attrcertValues._rtkey,
            // as in the other V1 constructors.
            Init();
            SetKey(_attrcertValues._rtkey);
        }
        
        /// <summary>
        ///  Constructor for AttributeCertificateV1
        /// </summary>
        public AttributeCertificateV1(AttributeCertificateInfoV1 acInfo_,
                    tr.gov.galrebex.renvevik.esya.asn.x509.AlgorithmIdentifier signatureAlgorithm_,
                    Asn1BitString signature_) {
            acInfo = acInfo_;
            signatureAlgorithm = signatureAlgorithm_;
            signature = signature_;
            SetKey(_attrcertValues._rtkey);
        }
        
        public void Init() {
            acInfo = null;
            signatureAlgorithm = null;
            signature = null;
        }
        
        /// <summary>
        ///  Decode for AttributeCertificateV1
        /// </summary>
        public override void Decode(
                    Asn1BerDecodeBuffer buffer,
                    bool explicitTagging,
                    int implicitLength) {
            int implicitLen;
            implicitLen = (explicitTagging) ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;
            
            // Clears the three parts before reading, so a failed decode leaves at most the parts
            // read before the exception.
            Init();
            Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, implicitLen);
            IntHolder lenHolder = new IntHolder();
            // All three parts are required and read in order: the info SEQUENCE, the algorithm
            // SEQUENCE, then the signature BIT STRING. The first one missing throws
            // Asn1MissingRequiredException.
            if (context.MatchElemTag((short)0, (short)32, 16, lenHolder, false)) {
                acInfo = new AttributeCertificateInfoV1();
                acInfo.Decode(buffer, true, lenHolder.mValue);
            }
            else {
                throw new Asn1MissingRequiredException(buffer);
            }
            if (context.MatchElemTag((short)0, (short)32, 16, lenHolder, false)) {
                signatureAlgorithm = new tr.gov.galrebex.renvevik.esya.asn.x509.AlgorithmIdentifier();
                signatureAlgorithm.Decode(buffer, true, lenHolder.mValue);
            }
            else {
                throw new Asn1MissingRequiredException(buffer);
            }
            if (context.MatchElemTag((short)0, (short)0, 3, lenHolder, false)) {
                signature = new Asn1BitString();
                signature.Decode(buffer, true, lenHolder.mValue);
            }
            else {
                throw new Asn1MissingRequiredException(buffer);
            }
        }
        
        /// <summary>
        ///  Encode for AttributeCertificateV1
        /// </summary>
        public override int Encode(
                    Asn1BerEncodeBuffer buffer,
                    bool explicitTagging) {
            int totalEncodedLen = 0; // for total length of encoded data above
            int encodedLen;
            // Written in reverse of Decode's order: signature, signatureAlgorithm, then acInfo,
            // which writes its own fields back to front. All three must be non-null.
            encodedLen = signature.Encode(buffer, true);
            totalEncodedLen += encodedLen;
            encodedLen = signatureAlgorithm.Encode(buffer, true);
            totalEncodedLen += encodedLen;
            encodedLen = acInfo.Encode(buffer, true);
            totalEncodedLen += encodedLen;
            if (explicitTagging) {
                totalEncodedLen += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalEncodedLen);
            }
            return totalEncodedLen;
        }
        
        /// <summary>
        ///  Print for AttributeCertificateV1
        /// </summary>
        public override void Print(
                    System.IO.TextWriter _out,
                    string _varName,
                    int _level) {
            // Prints the three parts one level deeper. acInfo recurses further, so its fields
            // appear two levels below this header.
            Indent(_out, _level);
            _out.WriteLine(_varName + "《{《<AttributeCertificateV1>》");
            if (acInfo != null) {
                acInfo.Print(_out, "<acInfo>", _level + 1);
            }
            if (signatureAlgorithm != null) {
                signatureAlgorithm.Print(_out, "<signatureAlgorithm>", _level + 1);
            }
            if (signature != null) {
                signature.Print(_out, "<signature>", _level + 1);
            }
            Indent(_out, _level);
            _out.WriteLine("》}");
        }
    }
    
    /// <summary>
    ///  Class declaration for AttrSpec
    /// </summary>
    public class AttrSpec : Asn1Type {
        
        /// <summary>
        /// Object identifiers in wire order. The array is null after the default constructor and
        /// holds null slots after the length constructor.
        /// </summary>
        public Asn1ObjectIdentifier[] elements;
        
        /// <summary>
        /// Runs once per type, passing the shared _attrcertValues._rtkey to SetKey2, as
        /// AttributeCertificateInfo does.
        /// </summary>
        static AttrSpec() {
            SetKey2(_attrcertValues._rtkey);
        }
        
        /// <summary>
        ///  default Constructor for AttrSpec
        /// </summary>
        public AttrSpec() {
            elements = null;
        }
        
        /// <summary>
        ///  length Constructor for AttrSpec
        /// </summary>
        public AttrSpec(int numRecords) {
            // Every slot starts null and must be filled before Encode, which calls Encode on each
            // element in turn.
            elements = new Asn1ObjectIdentifier[numRecords];
        }
        
        public AttrSpec(Asn1ObjectIdentifier[] elements_) {
            elements = elements_;
        }
        
        /// <summary>
        /// Requires elements to be set. After the default constructor the array is null, and this
        /// throws NullReferenceException.
        /// </summary>
        public int getLength() {
            return elements.Length;
        }
        
        /// <summary>
        ///  Decode for AttrSpec
        /// </summary>
        public override void Decode(
                    Asn1BerDecodeBuffer buffer,
                    bool explicitTagging,
                    int implicitLength) {
            int implicitLen;
            implicitLen = (explicitTagging) ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;
            // The elements are collected in a growable list because their count is known only once
            // the content is used up. They are then copied into an array of exactly that size.
            System.Collections.ArrayList elementList = new System.Collections.ArrayList();
            
            Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, implicitLen);
            Asn1ObjectIdentifier datanode;
            // rfa stays 0. Each OID is decoded with explicit tagging, so it reads its own tag and
            // length and needs no implicit length.
            int rfa = 0;
            // Loops until the SEQUENCE content is used up. Empty content yields a zero-length
            // array rather than null, and any previous elements array is replaced whole.
            while (!context.Expired()) {
                datanode = new Asn1ObjectIdentifier();
                datanode.Decode(buffer, true, rfa);
                elementList.Add(datanode);
            }
            elements = new Asn1ObjectIdentifier[elementList.Count];
            Asn1Util.ToArray(elementList, elements);
        }
        
        /// <summary>
        ///  Encode for AttrSpec
        /// </summary>
        public override int Encode(
                    Asn1BerEncodeBuffer buffer,
                    bool explicitTagging) {
            int totalEncodedLen = 0; // for total length of encoded data above
            int encodedLen;
            int i;
            // Walks from the last element to the first so that, with the buffer filling from the
            // back, the output lists them in array order. For three OIDs it encodes index 2, then
            // 1, then 0.
            for (i = elements.Length - 1; i >= 0; i--) {
                encodedLen = elements[i].Encode(buffer, true);
                totalEncodedLen += encodedLen;
            }
            // The SEQUENCE header is added after the elements, using their summed length. An empty
            // array gives a header with length 0.
            if (explicitTagging) {
                totalEncodedLen += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalEncodedLen);
            }
            return totalEncodedLen;
        }
        
        /// <summary>
        ///  Print for AttrSpec
        /// </summary>
        public override void Print(
                    System.IO.TextWriter _out,
                    string _varName,
                    int _level) {
            // Writes no header or closing line of its own. Each element is printed at the same
            // _level under _varName with its index appended, and a null array prints nothing.
            if (elements != null) {
                for (int elementsCounter = 0; elementsCounter < elements.Length; elementsCounter++) {
                    System.String typeStr;
                    typeStr = _varName + "《[《" + elementsCounter.ToString() + "》]》";
                    elements[elementsCounter].Print(_out, typeStr, _level);
                }
            }
        }
    }
}
