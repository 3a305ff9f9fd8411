/*
 * Holds one of three text alternatives (UTF8String, VisibleString or BMPString) as an ASN.1 CHOICE
 * and converts it to and from BER. Decode looks at the next tag to pick the alternative and stores
 * it with SetElement. Encode switches on the stored choiceID to cast the element back and write
 * it. Both directions enforce the same length range of 1 to 200, so a value that decodes will also
 * encode.
 */
using BribeFen.Properties;

using System;
using System.IO;

using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.cms
{
	public class DisplayText : Asn1Choice
	{
		/// <summary>
		/// Choice identifiers for choiceID. The setters, Decode, Encode and ElemName use the
		/// literals 1, 2 and 3, so these constants must stay in step with them.
		/// </summary>
		public const byte _UTF8STRING = 1;
		public const byte _VISIBLESTRING = 2;
		public const byte _BMPSTRING = 3;

		static DisplayText()
		{
			Asn1Type.SetKey2(_etsi101733Values._rtkey);
		}

		public DisplayText(): base()
		{
		}

		public DisplayText(byte choiceId_, Asn1Type element_): base()
		{
			SetElement(choiceId_, element_);
		}

		public override string ElemName
		{
			
			get
			{
				// Any other choiceID falls through to the unknown name, including an instance
				// built with the parameterless constructor and never set.
				switch (choiceID)
				{
					case 1:  return Resources._utf8String;
					case 2:  return Resources._visibleString;
					case 3:  return Resources._bmpString;
				}
				return Resources._Unknown;
			}
		}
		
		public void  Set_utf8String(Asn1UTF8String value)
		{
			SetElement(1, value);
		}
		public void  Set_visibleString(Asn1VisibleString value)
		{
			SetElement(2, value);
		}
		public void  Set_bmpString(Asn1BMPString value)
		{
			SetElement(3, value);
		}
		public  override void  Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			Asn1Tag tag = new Asn1Tag();
			
			// Mark saves the position so that Reset can rewind once the tag has been inspected.
			// The chosen string then decodes with explicit tagging and re-reads its own tag and
			// length.
			buffer.Mark();
			int len = buffer.DecodeTagAndLength(tag);
			// Universal primitive tag 12 is UTF8String, 26 is VisibleString and 30 is BMPString.
			// Any other tag throws an invalid choice exception.
			if (tag.Equals((short) Asn1Tag.UNIVERSAL, (short) Asn1Tag.PRIMITIVE, 12))
			{
				buffer.Reset();
                Asn1UTF8String eVal = new Asn1UTF8String();
				eVal.Decode(buffer, true, len);
				
				// An empty string (length 0) or one longer than 200 throws a constraint violation.
				// Lengths 1 and 200 both pass.
				if (eVal.Length < 1 || eVal.Length > 200)
					throw new Asn1ConsVioException(Resources._utf8String, eVal.Length);
				
				SetElement(1, eVal);
			}
			else if (tag.Equals((short) Asn1Tag.UNIVERSAL, (short) Asn1Tag.PRIMITIVE, 26))
			{
				buffer.Reset();
				Asn1VisibleString eVal = new Asn1VisibleString();
				eVal.Decode(buffer, true, len);
				
				if (eVal.Length < 1 || eVal.Length > 200)
					throw new Asn1ConsVioException(Resources._visibleString, eVal.Length);
				
				SetElement(2, eVal);
			}
			else if (tag.Equals((short) Asn1Tag.UNIVERSAL, (short) Asn1Tag.PRIMITIVE, 30))
			{
				buffer.Reset();
				Asn1BMPString eVal = new Asn1BMPString();
				eVal.Decode(buffer, true, len);
				
				if (eVal.Length < 1 || eVal.Length > 200)
					throw new Asn1ConsVioException(Resources._bmpString, eVal.Length);
				
				SetElement(3, eVal);
			}
			else
				throw new Asn1InvalidChoiceOptionException(buffer, tag);
		}
		
		public  override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int totalCount = 0;
			int encodeLength;
			
			// The element is cast to the type that matches choiceID, so it must have been stored
			// through the matching setter, the typed constructor or Decode. A choiceID outside 1
			// to 3 throws.
			switch (choiceID)
			{
                case 1:
                    Asn1UTF8String eUTF8StringVal = (Asn1UTF8String)GetElement();
                    if (eUTF8StringVal.Length < 1 || eUTF8StringVal.Length > 200)
                        throw new Asn1ConsVioException(Resources._utf8String, eUTF8StringVal.Length);
                    encodeLength = eUTF8StringVal.Encode(buffer, true);
                    totalCount += encodeLength;
                    break;

                case 2:
                    Asn1VisibleString eVisibleStringVal = (Asn1VisibleString)GetElement();
                    if (eVisibleStringVal.Length < 1 || eVisibleStringVal.Length > 200)
                        throw new Asn1ConsVioException(Resources._visibleString, eVisibleStringVal.Length);
                    encodeLength = eVisibleStringVal.Encode(buffer, true);
                    totalCount += encodeLength;
                    break;

                case 3:
                    Asn1BMPString eBMPStringVal = (Asn1BMPString)GetElement();
                    if (eBMPStringVal.Length < 1 || eBMPStringVal.Length > 200)
                        throw new Asn1ConsVioException(Resources._bmpString, eBMPStringVal.Length);
                    encodeLength = eBMPStringVal.Encode(buffer, true);
                    totalCount += encodeLength;
                    break;

                default:
					throw new Asn1InvalidChoiceOptionException();
			}
			
			return totalCount;
		}

        public override void Print(TextWriter _out, string _varName, int _level)
		{
            Indent(_out, _level);
			_out.WriteLine(_varName + Resources._Write_1);
			// An unset choice prints only the header and closing lines.
			if (element != null)
				element.Print(_out, ElemName, _level + 1);
            Indent(_out, _level);
			_out.WriteLine("}");
		}
	}
}
