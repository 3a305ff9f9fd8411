/*
 * Converts a choice of five ASN.1 string alternatives to and from BER, each limited to 1 to 128
 * characters. On decode, the tag is read only to pick the alternative, the buffer is rewound, and
 * the chosen string type decodes the full element. That element is length-checked and stored with
 * its choice id. On encode, the stored id selects a cast of the element, the same length check
 * runs, and the element writes itself with its own tag. The setters, the constructor, ElemName and
 * Print all work on the one stored choiceID/element pair.
 */
using System;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.x509 {

    public class X520StateOrProvinceName : Asn1Choice {
        /// <summary>
        /// Choice ids 1 to 5 used in choiceID; Decode maps universal tags 12, 19, 20, 28 and 30
        /// onto them in that order.
        /// </summary>
        public const byte _UTF8STRING = 1;
        public const byte _PRINTABLESTRING = 2;
        public const byte _TELETEXSTRING = 3;
        public const byte _UNIVERSALSTRING = 4;
        public const byte _BMPSTRING = 5;

        /// <summary>
        /// Passes _ExplicitValues._rtkey to Asn1Type.SetKey2 once, before the type's first use.
        /// </summary>
        static X520StateOrProvinceName() {
            Asn1Type.SetKey2(_ExplicitValues._rtkey);
        }

        public X520StateOrProvinceName() {
        }
        /// <summary>
        /// No check that element_ matches choiceId_; a mismatch surfaces only as a cast failure in
        /// Encode.
        /// </summary>
        public X520StateOrProvinceName(byte choiceId_, Asn1Type element_) {
            SetElement(choiceId_, element_);
        }

        /// <summary>
        /// Name used when printing the nested element; any choiceID other than 1..5, including an
        /// unset one, returns the default name.
        /// </summary>
        public override String ElemName {
            get {
                switch (choiceID) {
                case _UTF8STRING:
                    return ja.jd.ad();
                case _PRINTABLESTRING:
                    return ja.jd.aE();
                case _TELETEXSTRING:
                    return ja.jd.ae();
                case _UNIVERSALSTRING:
                    return ja.jd.aF();
                case _BMPSTRING:
                    return ja.jd.af();
                default:
                    return ja.jd.D();
                }
            }
        }

        /// <summary>
        /// The setters overwrite any previous alternative and defer length validation to Encode.
        /// </summary>
        public void Set_utf8String(Asn1UTF8String value) {
            SetElement(_UTF8STRING, value);
        }

        public void Set_printableString(Asn1PrintableString value) {
            SetElement(_PRINTABLESTRING, value);
        }

        public void Set_teletexString(Asn1T61String value) {
            SetElement(_TELETEXSTRING, value);
        }

        public void Set_universalString(Asn1UniversalString value) {
            SetElement(_UNIVERSALSTRING, value);
        }

        public void Set_bmpString(Asn1BMPString value) {
            SetElement(_BMPSTRING, value);
        }

        public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength) {
            Asn1Tag choiceTag = new Asn1Tag();
            // Position saved so the tag bytes can be handed back to the element after the
            // alternative is chosen.
            buffer.Mark();
            int len = buffer.DecodeTagAndLength(choiceTag);
            // Only the primitive universal form of each tag is accepted; every branch repeats the
            // same rewind, decode, check and store steps.
            if (choiceTag.Equals(Asn1Tag.UNIVERSAL, Asn1Tag.PRIMITIVE, 12)) {
                // Without this rewind the element, decoded with explicit tagging, would read
                // content bytes as its tag.
                buffer.Reset();
                Asn1UTF8String element_ = new Asn1UTF8String();
                element_.Decode(buffer, true, len);
                // For example, a 130-character UTF8String throws Asn1ConsVioException carrying 130
                // and leaves the stored choice unchanged.
                if (element_.Length < 0x1 || element_.Length > 0x80) {
                    throw new Asn1ConsVioException(ja.jd.aG(), element_.Length);
                }
                SetElement(_UTF8STRING, element_);
            } else if (choiceTag.Equals(Asn1Tag.UNIVERSAL, Asn1Tag.PRIMITIVE, 19)) {
                buffer.Reset();
                Asn1PrintableString element_ = new Asn1PrintableString();
                element_.Decode(buffer, true, len);
                if (element_.Length < 0x1 || element_.Length > 0x80) {
                    throw new Asn1ConsVioException(ja.jd.ag(), element_.Length);
                }
                SetElement(_PRINTABLESTRING, element_);
            } else if (choiceTag.Equals(Asn1Tag.UNIVERSAL, Asn1Tag.PRIMITIVE, 20)) {
                buffer.Reset();
                Asn1T61String element_ = new Asn1T61String();
                element_.Decode(buffer, true, len);
                if (element_.Length < 0x1 || element_.Length > 0x80) {
                    throw new Asn1ConsVioException(ja.jd.aH(), element_.Length);
                }
                SetElement(_TELETEXSTRING, element_);
            } else if (choiceTag.Equals(Asn1Tag.UNIVERSAL, Asn1Tag.PRIMITIVE, 28)) {
                buffer.Reset();
                Asn1UniversalString element_ = new Asn1UniversalString();
                element_.Decode(buffer, true, len);
                if (element_.Length < 0x1 || element_.Length > 0x80) {
                    throw new Asn1ConsVioException(ja.jd.ah(), element_.Length);
                }
                SetElement(_UNIVERSALSTRING, element_);
            } else if (choiceTag.Equals(Asn1Tag.UNIVERSAL, Asn1Tag.PRIMITIVE, 30)) {
                buffer.Reset();
                Asn1BMPString element_ = new Asn1BMPString();
                element_.Decode(buffer, true, len);
                if (element_.Length < 0x1 || element_.Length > 0x80) {
                    throw new Asn1ConsVioException(ja.jd.aI(), element_.Length);
                }
                SetElement(_BMPSTRING, element_);
            } else {
                // The exception receives the buffer and the unmatched tag.
                throw new Asn1InvalidChoiceOptionException(buffer, choiceTag);
            }
        }

        /// <summary>
        /// Ignores explicitTagging; the result is the encoded length of the single alternative,
        /// which carries its own universal tag.
        /// </summary>
        public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging) {
            int totalLength = 0;
            int tmplen;
            switch (choiceID) {
            case _UTF8STRING:
                Asn1UTF8String element8_ = (Asn1UTF8String) GetElement();
                // Repeats Decode's 1..128 limit so values built in code obey the same rule; an
                // empty string throws before anything is written.
                if (element8_.Length < 0x1 || element8_.Length > 0x80) {
                    throw new Asn1ConsVioException(ja.jd.aG(), element8_.Length);
                }
                tmplen = element8_.Encode(buffer, true);
                totalLength += tmplen;
                break;
            case _PRINTABLESTRING:
                Asn1PrintableString element0_ = (Asn1PrintableString) GetElement();
                if (element0_.Length < 0x1 || element0_.Length > 0x80) {
                    throw new Asn1ConsVioException(ja.jd.ag(), element0_.Length);
                }
                tmplen = element0_.Encode(buffer, true);
                totalLength += tmplen;
                break;
            case _TELETEXSTRING:
                Asn1T61String element20_ = (Asn1T61String) GetElement();
                if (element20_.Length < 0x1 || element20_.Length > 0x80) {
                    throw new Asn1ConsVioException(ja.jd.aH(), element20_.Length);
                }
                tmplen = element20_.Encode(buffer, true);
                totalLength += tmplen;
                break;
            case _UNIVERSALSTRING:
                Asn1UniversalString element28_ = (Asn1UniversalString) GetElement();
                if (element28_.Length < 0x1 || element28_.Length > 0x80) {
                    throw new Asn1ConsVioException(ja.jd.ah(), element28_.Length);
                }
                tmplen = element28_.Encode(buffer, true);
                totalLength += tmplen;
                break;
            case _BMPSTRING:
                Asn1BMPString element30_ = (Asn1BMPString) GetElement();
                if (element30_.Length < 0x1 || element30_.Length > 0x80) {
                    throw new Asn1ConsVioException(ja.jd.aI(), element30_.Length);
                }
                tmplen = element30_.Encode(buffer, true);
                totalLength += tmplen;
                break;
            default:
                // An object never given an alternative cannot be encoded.
                throw new Asn1InvalidChoiceOptionException();
            }
            return totalLength;
        }

        /// <summary>
        /// Opening line, nested element at _level + 1 under ElemName, then closing line; when
        /// element is null only the opening and closing lines are printed.
        /// </summary>
        public override void Print(System.IO.TextWriter _out, String _varName, int _level) {
            Indent(_out, _level);
            _out.WriteLine(_varName + ja.jd.A());
            if (element != null) {
                element.Print(_out, ElemName, _level + 1);
            }
            Indent(_out, _level);
            _out.WriteLine(ja.jd.b());
        }
    }
}
