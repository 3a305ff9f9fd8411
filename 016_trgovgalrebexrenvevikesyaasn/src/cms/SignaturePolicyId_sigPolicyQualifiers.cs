/*
 * Holds the SEQUENCE OF SigPolicyQualifierInfo that forms the optional qualifiers of a
 * SignaturePolicyId, and converts it to and from BER. Decode and Encode both require at least one
 * element and throw Asn1ConsVioException otherwise. Print writes each element under an indexed
 * name.
 */
using System;
namespace tr.gov.galrebex.renvevik.esya.asn.cms
{
	public class SignaturePolicyId_sigPolicyQualifiers : Com.Objsys.Asn1.Runtime.Asn1Type
	{
		static SignaturePolicyId_sigPolicyQualifiers()
		{
			SetKey2(_etsi101733Values._rtkey);
		}
		
		public SigPolicyQualifierInfo[] elements;
		
		public SignaturePolicyId_sigPolicyQualifiers()
		{
			elements = null;
		}
		
		
		
		/// <summary>
		/// Allocates numRecords null slots. Each slot must be filled before Encode, which calls
		/// Encode on every entry.
		/// </summary>
		public SignaturePolicyId_sigPolicyQualifiers(int numRecords)
		{
			elements = new SigPolicyQualifierInfo[numRecords];
		}
		
		public SignaturePolicyId_sigPolicyQualifiers(SigPolicyQualifierInfo[] elements_)
		{
			elements = elements_;
		}
		
		/// <summary>
		/// Throws if elements is still null, as it is after the parameterless constructor.
		/// </summary>
		public  int getLength()
		{
			return elements.Length;
		}
		
		public override void  Decode(Com.Objsys.Asn1.Runtime.Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			int totalLength = 0;
			if (explicitTagging)
			{
				totalLength = MatchTag(buffer, Com.Objsys.Asn1.Runtime.Asn1Tag.SEQUENCE);
			}
			else
			{
				totalLength = implicitLength;
			}
			System.Collections.ArrayList tmpArray = new System.Collections.ArrayList();
			Com.Objsys.Asn1.Runtime.Asn1BerDecodeContext seqofContext = new Com.Objsys.Asn1.Runtime.Asn1BerDecodeContext(buffer, totalLength);
			SigPolicyQualifierInfo element;
			int i = 0;
			
			// Reads one explicitly tagged element per pass until the bounded context reports its
			// length used up. The results are gathered in a list and then copied into the array.
			while (!(seqofContext.Expired()))
			{
				element = new SigPolicyQualifierInfo();
				element.Decode(buffer, true, i);
				tmpArray.Add(element);
			}
			elements = new SigPolicyQualifierInfo[tmpArray.Count];
			Com.Objsys.Asn1.Runtime.Asn1Util.ToArray(tmpArray, elements);
			if (elements.Length < 1)
			{
				throw new Com.Objsys.Asn1.Runtime.Asn1ConsVioException(ja.jd.h(), elements.Length);
			}
		}
		
		public override int Encode(Com.Objsys.Asn1.Runtime.Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int totalLength = 0;
			if (elements.Length < 1)
			{
				throw new Com.Objsys.Asn1.Runtime.Asn1ConsVioException(ja.jd.h(), elements.Length);
			}
			int enc_len;
			// Walks backward because the buffer fills from the end, so element 0 ends up first in
			// the output.
			for (int i = elements.Length - 1; i >= 0; i--)
			{
				enc_len = elements[i].Encode(buffer, true);
				totalLength += enc_len;
			}
			if (explicitTagging)
			{
				totalLength += buffer.EncodeTagAndLength(Com.Objsys.Asn1.Runtime.Asn1Tag.SEQUENCE, totalLength);
			}
			return totalLength;
		}
		
		public override void  Print(System.IO.TextWriter _out, System.String _varName, int _level)
		{
			if (elements != null)
			{
				
				for (int i = 0; i < elements.Length; i++)
				{
					System.String varName = _varName + ja.jd.I() + i + ja.jd.i();
					elements[i].Print(_out, varName, _level);
				}
			}
		}
	}
}
