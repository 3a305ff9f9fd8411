/*
 * Models an ASN.1 CHOICE between a NULL (the implied policy) and a SignaturePolicyId SEQUENCE, and
 * decodes, encodes and prints it in BER. Decode peeks at the next tag to pick the alternative,
 * then rewinds so the chosen type reads its own tag. Encode and Print dispatch on the choiceID
 * that SetElement or Decode stored, so a choice must be set before either is called.
 */
using System;
namespace tr.gov.galrebex.renvevik.esya.asn.cms
{
	/// <summary>
	///  SignaturePolicy ::= CHOICE {
	///      signaturePolicyImplied SignaturePolicyImplied ,
	///      signaturePolicyId SignaturePolicyId }
	/// </summary>
	public class SignaturePolicy : Com.Objsys.Asn1.Runtime.Asn1Choice
	{
		static SignaturePolicy()
		{
			SetKey2(_etsi101733Values._rtkey);
		}

		/// <summary>
		/// Choice identifiers stored in choiceID. Decode, Encode, ElemName and the setters all
		/// switch on these two values.
		/// </summary>
		public const	byte	_SIGNATUREPOLICYIMPLIED = 1;
		public const	byte	_SIGNATUREPOLICYID = 2;

#region Constructors
		public SignaturePolicy() {}
		public SignaturePolicy(byte choiceId_, Com.Objsys.Asn1.Runtime.Asn1Type element_)
		{
			SetElement(choiceId_, element_);
		}
#endregion

		public override System.String ElemName
		{
			get
			{
				switch (choiceID)
				{
					
					case _SIGNATUREPOLICYIMPLIED: 
						return ja.jd.gH();
					
					case _SIGNATUREPOLICYID: 
						return ja.jd.gh();
					
					default: 
						return ja.jd.D();
					
				}
			}
			
		}
#region Setters and Getters
		public void  Set_signaturePolicyImplied()
		{
			// The implied alternative carries no data, so the library's NULL_VALUE is stored
			// rather than a new Asn1Null.
			SetElement(_SIGNATUREPOLICYIMPLIED, Com.Objsys.Asn1.Runtime.Asn1Null.NULL_VALUE);
		}
		
		public void  Set_signaturePolicyId(SignaturePolicyId value)
		{
			SetElement(_SIGNATUREPOLICYID, value);
		}
#endregion
		public override void  Decode(Com.Objsys.Asn1.Runtime.Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			Com.Objsys.Asn1.Runtime.Asn1Tag tag = new Com.Objsys.Asn1.Runtime.Asn1Tag();
			// Mark records the position so Reset can rewind after the tag has been inspected. The
			// chosen element then decodes with explicit tagging and reads the same tag again.
			buffer.Mark();
			int len = buffer.DecodeTagAndLength(tag);
			
			// Universal primitive tag 5 is NULL, and constructed universal tag 16 below is
			// SEQUENCE. Any other tag is not a valid alternative and throws.
			if (tag.Equals((short) 0, (short) 0, 5))
			{
				buffer.Reset();
				Com.Objsys.Asn1.Runtime.Asn1Null element = new Com.Objsys.Asn1.Runtime.Asn1Null();
				element.Decode(buffer, true, len);
				SetElement(_SIGNATUREPOLICYIMPLIED, element);
			}
			else if (tag.Equals((short) 0, (short) 32, 16))
			{
				buffer.Reset();
				SignaturePolicyId element = new SignaturePolicyId();
				element.Decode(buffer, true, len);
				SetElement(_SIGNATUREPOLICYID, element);
			}
			else
			{
				throw new Com.Objsys.Asn1.Runtime.Asn1InvalidChoiceOptionException(buffer, tag);
			}
		}
		
		public override int Encode(Com.Objsys.Asn1.Runtime.Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int totalBytes = 0;
			int tmpLen;
			
			
			// explicitTagging is not used here because a CHOICE has no tag of its own, so only the
			// element's tag is written. An unset or unknown choiceID throws.
			switch (choiceID)
			{
				
				case _SIGNATUREPOLICYIMPLIED: 
					tmpLen = ((Com.Objsys.Asn1.Runtime.Asn1Null) GetElement()).Encode(buffer, true);
					totalBytes += tmpLen;
					break;
				
				case _SIGNATUREPOLICYID: 
					tmpLen = ((SignaturePolicyId) GetElement()).Encode(buffer, true);
					totalBytes += tmpLen;
					break;
				
				default: 
					throw new Com.Objsys.Asn1.Runtime.Asn1InvalidChoiceOptionException();
				
			}
			
			return totalBytes;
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
	}   //SignaturePolicy
}
