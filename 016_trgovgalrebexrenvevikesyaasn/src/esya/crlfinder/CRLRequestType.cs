/*
 * Models an ASN.1 CHOICE of four alternatives, each under a context-specific tag from [0] to [3]:
 * a CRL number, a CRLHash, or one of two generalized times. A Set_ method or the two-argument
 * constructor picks the alternative and records a choice id from 1 to 4 with the element. Decode
 * reads one tag, selects the alternative from it and decodes the content implicitly. Encode does
 * the reverse for the current choice id. Neither method consults its explicitTagging argument.
 */
namespace tr.gov.galrebex.renvevik.esya.asn.esya.crlfinder
{
	
	using System;
	using Com.Objsys.Asn1.Runtime;

	public class CRLRequestType:Asn1Choice
	{
		/// <summary>
		/// Choice ids start at 1; each alternative's context tag number is its id minus 1.
		/// </summary>
		public const byte _CRLNO = 1;
		public const byte _CRLHASH = 2;
		public const byte _ISSUEDNOTBEFORE = 3;
		public const byte _ISSUEDNOTAFTER = 4;
		
		static CRLRequestType()
		{
			Com.Objsys.Asn1.Runtime.Asn1Type.SetKey2(_crlfinderValues._rtkey);
		}
		
		public CRLRequestType()
		{
		}
		public CRLRequestType(byte choiceId_, Asn1Type element_)
		{
			SetElement(choiceId_, element_);
		}
		/// <summary>
		/// Supplies the label Print uses for the current element; any other id gets the default
		/// string.
		/// </summary>
		public override System.String ElemName
		{
			get
			{
				switch (choiceID)
				{
					
					case _CRLNO: 
						return ja.jd.eV();
					
					case _CRLHASH: 
						return ja.jd.ev();
					
					case _ISSUEDNOTBEFORE: 
						return ja.jd.eW();
					
					case _ISSUEDNOTAFTER: 
						return ja.jd.ew();
					
					default: 
						return ja.jd.D();
					
				}
			}
			
		}
		/// <summary>
		/// These literal ids must stay equal to the _CRLNO to _ISSUEDNOTAFTER constants, because
		/// Encode and ElemName switch on the constants.
		/// </summary>
		public void  Set_crlNo(Asn1BigInteger value)
		{
			SetElement(1, value);
		}
		public void  Set_crlHash(CRLHash value)
		{
			SetElement(2, value);
		}
		public void  Set_issuedNotBefore(Asn1GeneralizedTime value)
		{
			SetElement(3, value);
		}
		public void  Set_issuedNotAfter(Asn1GeneralizedTime value)
		{
			SetElement(4, value);
		}
		public override void  Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			Asn1Tag lenTag = new Asn1Tag();
			buffer.Mark();
			// Reads the alternative's own tag and length. There is no outer tag, because the
			// context tags identify the alternative.
			int len = buffer.DecodeTagAndLength(lenTag);
			// Class 128 is context-specific and form 0 is primitive. [0] carries crlNo, decoded
			// with explicitTagging false because the context tag replaces the universal INTEGER
			// tag.
			if (lenTag.Equals((System.Int16) 128, (System.Int16) 0, 0))
			{
				Asn1BigInteger value_ = new Asn1BigInteger();
				value_.Decode(buffer, false, len);
				SetElement(1, value_);
				return ;
			}
			// [1] is constructed (form 32) because CRLHash is a SEQUENCE whose header the context
			// tag replaces.
			if (lenTag.Equals((System.Int16) 128, (System.Int16) 32, 1))
			{
				CRLHash value_ = new CRLHash();
				value_.Decode(buffer, false, len);
				SetElement(2, value_);
				return ;
			}
			if (lenTag.Equals((System.Int16) 128, (System.Int16) 0, 2))
			{
				Asn1GeneralizedTime value_ = new Asn1GeneralizedTime(true);
				value_.Decode(buffer, false, len);
				SetElement(3, value_);
				return ;
			}
			if (lenTag.Equals((System.Int16) 128, (System.Int16) 0, 3))
			{
				Asn1GeneralizedTime value_ = new Asn1GeneralizedTime(true);
				value_.Decode(buffer, false, len);
				SetElement(4, value_);
				return ;
			}
			// Any other tag, including a universal one, is rejected.
			throw new Asn1InvalidChoiceOptionException(buffer, lenTag);
		}
		
		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int totalBytes_ = 0, enclen_;
			switch (choiceID)
			{
				
				// Each case encodes the content without its universal tag, then writes the context
				// tag in front. Example: crlNo 5 gives one content byte plus 80 01, returning 3.
				case _CRLNO: 
					enclen_ = ((Asn1BigInteger) GetElement()).Encode(buffer, false);
					enclen_ += buffer.EncodeTagAndLength((System.Int16) 128, (System.Int16) 0, 0, enclen_);
					totalBytes_ += enclen_;
					break;
				
				case _CRLHASH: 
					enclen_ = ((CRLHash) GetElement()).Encode(buffer, false);
					enclen_ += buffer.EncodeTagAndLength((System.Int16) 128, (System.Int16) 32, 1, enclen_);
					totalBytes_ += enclen_;
					break;
				
				case _ISSUEDNOTBEFORE: 
					enclen_ = ((Asn1GeneralizedTime) GetElement()).Encode(buffer, false);
					enclen_ += buffer.EncodeTagAndLength((System.Int16) 128, (System.Int16) 0, 2, enclen_);
					totalBytes_ += enclen_;
					break;
				
				case _ISSUEDNOTAFTER: 
					enclen_ = ((Asn1GeneralizedTime) GetElement()).Encode(buffer, false);
					enclen_ += buffer.EncodeTagAndLength((System.Int16) 128, (System.Int16) 0, 3, enclen_);
					totalBytes_ += enclen_;
					break;
				
				// Reached when choiceID is none of the four constants, for example when SetElement
				// received another id.
				default:  throw new Asn1InvalidChoiceOptionException();
				
			}
			return totalBytes_;
		}
		public override void  Print(System.IO.TextWriter _out, System.String _varName, int _level)
		{
			Indent(_out, _level);
			_out.WriteLine(_varName + ja.jd.A());
			if (element != null)
			{
				element.Print(_out, ElemName, _level + 1);
			}
			Indent(_out, _level);
			_out.WriteLine(ja.jd.b());
		}
	}
}
