/*
 * Represents a country name as a CHOICE between a three-character NumericString code and a
 * two-character PrintableString code. Under explicit tagging the choice is wrapped in an
 * application-class constructed tag 1. Decode peeks at the next tag to pick the option, then
 * rewinds so that option's decoder reads the tag again, and enforces the exact length. Encode
 * repeats the length check, writes the chosen element and adds the outer tag when asked. The
 * choice id set through SetElement drives Encode, ElemName and Print.
 */
using System;
using Com.Objsys.Asn1.Runtime;
using System.IO;

namespace tr.gov.galrebex.renvevik.esya.asn.x509
{
    public class CountryName: Asn1Choice
    {
        static CountryName()
        {
            SetKey2(_ExplicitValues._rtkey);
        }

        /// <summary>
        /// Encode writes this outer tag and Decode matches it, both only when explicit tagging is
        /// requested.
        /// </summary>
        public static readonly Asn1Tag _TAG = new Asn1Tag(Asn1Tag.APPL, Asn1Tag.CONS, 0x1);

        /// <summary>
        /// These ids are stored in choiceID. Any other id makes Encode throw and ElemName return
        /// "?unknown?".
        /// </summary>
        public const byte _X121_DCC_CODE = 1;
        public const byte _ISO_3166_ALPHA2_CODE = 2;

        public CountryName()
        {
        }

        public CountryName(byte choiceId_, Asn1Type element_)
        {
            SetElement(choiceId_, element_);
        }

        public override System.String ElemName
        {
            get
            {
                switch(choiceID)
                {
                case _X121_DCC_CODE: return "x121_dcc_code";
                case _ISO_3166_ALPHA2_CODE: return "iso_3166_alpha2_code";
                default: return "?unknown?";
                }
            }
        }

        public void Set_x121_dcc_code(Asn1NumericString value)
        {
            SetElement(_X121_DCC_CODE, value);
        }

        public void Set_iso_3166_alpha2_code(Asn1PrintableString value)
        {
            SetElement(_ISO_3166_ALPHA2_CODE, value);
        }

        public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
        {
            if(explicitTagging)
            {
                MatchTag(buffer, _TAG);
            }

            Asn1Tag iTag = new Asn1Tag();

            // Mark and Reset let the tag be inspected and then read again. After the peek the
            // buffer is rewound, so the element decoder, called with explicit tagging, reads the
            // tag itself.
            buffer.Mark();
            
            int bytesDecoded = buffer.DecodeTagAndLength(iTag);
            // Universal primitive tag 18 selects the NumericString option and tag 19 the
            // PrintableString option. Any other tag throws Asn1InvalidChoiceOptionException.
            if(iTag.Equals(Asn1Tag.UNIV, Asn1Tag.PRIM, 18))
            {
                buffer.Reset();
                Asn1NumericString elem = new Asn1NumericString();
                elem.Decode(buffer, true, bytesDecoded);
                // Exactly three characters are required, so "123" passes while a two-character
                // numeric string throws.
                if(elem.Length != 3)
                {
                    throw(new Asn1ConsVioException("CountryName", elem.Length));
                }
                SetElement(_X121_DCC_CODE, elem);
            }
            else if(iTag.Equals(Asn1Tag.UNIV, Asn1Tag.PRIM, 19))
            {
                buffer.Reset();
                Asn1PrintableString elem = new Asn1PrintableString();
                elem.Decode(buffer, true, bytesDecoded);
                if(elem.Length != 2)
                {
                    throw(new Asn1ConsVioException("CountryName", elem.Length));
                }
                SetElement(_ISO_3166_ALPHA2_CODE, elem);
            }
            else
            {
                throw(new Asn1InvalidChoiceOptionException(buffer, iTag));
            }
        }

        public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
        {
            int encodeLength = 0;

            int elemLength;
            switch(choiceID)
            {
            case _X121_DCC_CODE:
            {
                // The cast relies on the stored element matching the choice id, which
                // Set_x121_dcc_code and Set_iso_3166_alpha2_code keep paired.
                Asn1NumericString elem = (Asn1NumericString) GetElement();
                if(elem.Length != 3)
                {
                    throw(new Asn1ConsVioException("CountryName", elem.Length));
                }
                elemLength = elem.Encode(buffer, true);
                encodeLength += elemLength;
            }
            break;
 
            case _ISO_3166_ALPHA2_CODE:
            {
                Asn1PrintableString elem = (Asn1PrintableString) GetElement();
                // The same exact-length rule as in Decode applies, so a two-letter code passes and
                // "ABC" throws before anything is written.
                if(elem.Length != 2)
                {
                    throw(new Asn1ConsVioException("CountryName", elem.Length));
                }
                elemLength = elem.Encode(buffer, true);
                encodeLength += elemLength;
            }
            break;
 
            default:
                throw(new Asn1InvalidChoiceOptionException());
            }

            if(explicitTagging) 
            {
                 // The outer tag's length covers only the element's encoding, while the returned
                 // total includes both the element and the outer tag.
                 encodeLength += buffer.EncodeTagAndLength(_TAG, encodeLength);                
            }

            return encodeLength;
        }
        
        public override void Print(TextWriter _out, string _varName, int _level)
        {
            Indent(_out, _level);
            // Prints a block under the caller's name, with the chosen element one level deeper
            // under its option name.
            _out.WriteLine(_varName + " {");

            if(element != null)
            {
                element.Print(_out, ElemName, _level + 1);
            }

            Indent(_out, _level);
            _out.WriteLine("}");

        }
    }    
}
