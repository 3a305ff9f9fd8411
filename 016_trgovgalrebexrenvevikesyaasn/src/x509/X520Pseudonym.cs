/*
 * Holds a choice among five ASN.1 string types, each limited to 1 to 128 characters, and converts
 * it to and from BER. Decode peeks at the next tag, rewinds, and lets the matching string type
 * decode the whole tag-length-value. It then checks the length and stores the element with its
 * choice id through SetElement. Encode reads the stored id back, casts the element to the matching
 * type, repeats the length check and writes it. The setters and the two-argument constructor fill
 * the same choiceID/element pair that ElemName, Encode and Print read.
 */
using System;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.x509 {

    public class X520Pseudonym : Asn1Choice {
        /// <summary>
        /// Local choice ids 1 to 5 kept in choiceID; they differ from the universal tag numbers
        /// (12, 19, 20, 28, 30) that Decode matches against.
        /// </summary>
        public const byte _UTF8STRING = 1;
        public const byte _PRINTABLESTRING = 2;
        public const byte _TELETEXSTRING = 3;
        public const byte _UNIVERSALSTRING = 4;
        public const byte _BMPSTRING = 5;

        /// <summary>
        /// Runs once before the type is first used and passes _ExplicitValues._rtkey to the runtime
        /// through Asn1Type.SetKey2.
        /// </summary>
        static X520Pseudonym() {
            Asn1Type.SetKey2(_ExplicitValues._rtkey);
        }

        public X520Pseudonym() {
        }
        /// <summary>
        /// The id must agree with the element's runtime type, because Encode casts GetElement() by
        /// id; for example, id 2 paired with an Asn1UTF8String fails at that cast. The length limit
        /// is not checked here; that waits for Encode.
        /// </summary>
        public X520Pseudonym(byte choiceId_, Asn1Type element_) {
            SetElement(choiceId_, element_);
        }

        /// <summary>
        /// Label of the current alternative, which Print uses for the nested element; an unset or
        /// unknown choiceID falls to the default name.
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
        /// Each setter replaces whatever alternative was stored before; the 1–128 length limit is
        /// not checked until Encode.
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
            // Mark saves the position before the tag, so the tag can be read only to choose an
            // alternative and then given back.
            buffer.Mark();
            int len = buffer.DecodeTagAndLength(choiceTag);
            // Universal tag 12 is UTF8String; a constructed form of any of these tags matches no
            // branch and ends in Asn1InvalidChoiceOptionException.
            if (choiceTag.Equals(Asn1Tag.UNIVERSAL, Asn1Tag.PRIMITIVE, 12)) {
                // Rewinds to the mark so the element, decoded with explicit tagging true, reads
                // its own tag and length; without Reset it would take content bytes as a tag. len
                // carries the length already read.
                buffer.Reset();
                Asn1UTF8String element_ = new Asn1UTF8String();
                element_.Decode(buffer, true, len);
                // Inclusive limit of 1..128: a 0- or 129-character value throws
                // Asn1ConsVioException with the actual length, and SetElement is not reached, so
                // the previous choice stays.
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
                // Any other tag is rejected, including tags of a non-universal class.
                throw new Asn1InvalidChoiceOptionException(buffer, choiceTag);
            }
        }

        /// <summary>
        /// explicitTagging is not consulted: the alternative is always written with its own
        /// universal tag, since the choice adds no tag of its own. The result is the byte count
        /// that the element's Encode reports.
        /// </summary>
        public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging) {
            int totalLength = 0;
            int tmplen;
            switch (choiceID) {
            // Same 1..128 check as Decode, so a 200-character value stored through a setter or the
            // constructor throws here before any bytes are written.
            case _UTF8STRING:
                // The cast throws InvalidCastException when the stored element is not of this
                // alternative's type.
                Asn1UTF8String element8_ = (Asn1UTF8String) GetElement();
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
            // Reached when no alternative was set, or when choiceID lies outside 1..5.
            default:
                throw new Asn1InvalidChoiceOptionException();
            }
            return totalLength;
        }

        /// <summary>
        /// Writes an opening line with the variable name, then the element one level deeper under
        /// ElemName, then a closing line at the original level; with no element only the two lines
        /// appear.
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
