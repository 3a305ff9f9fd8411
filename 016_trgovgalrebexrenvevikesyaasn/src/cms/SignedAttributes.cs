/*
 * Holds a SET OF x509 Attribute with at least one member, and converts it to and from BER. Decode
 * collects the attributes in input order. Encode encodes each attribute separately, sorts the
 * encodings and writes them in sorted order, so the output does not depend on the order of
 * elements.
 */
using System;
namespace tr.gov.galrebex.renvevik.esya.asn.cms
{
	/// <summary>
	///  SignedAttributes ::= SET SIZE (1..MAX) OF Attribute 
	/// </summary>
	public class SignedAttributes : Com.Objsys.Asn1.Runtime.Asn1Type
	{
		static SignedAttributes()
		{
			SetKey2(_dercmsValues._rtkey);
		}
		
		public tr.gov.galrebex.renvevik.esya.asn.x509.Attribute[] elements;
		
		public SignedAttributes()
		{
			elements = null;
		}
		
		
		
		public SignedAttributes(int numRecords)
		{
			elements = new tr.gov.galrebex.renvevik.esya.asn.x509.Attribute[numRecords];
		}
		
		public SignedAttributes(tr.gov.galrebex.renvevik.esya.asn.x509.Attribute[] elements_)
		{
			elements = elements_;
		}
		
		public override void  Decode(Com.Objsys.Asn1.Runtime.Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			int totalLength = 0;
			if (explicitTagging)
			{
				totalLength = MatchTag(buffer, Com.Objsys.Asn1.Runtime.Asn1Tag.SET);
			}
			else
			{
				totalLength = implicitLength;
			}
			System.Collections.ArrayList tmpArray = new System.Collections.ArrayList();
			Com.Objsys.Asn1.Runtime.Asn1BerDecodeContext seqofContext = new Com.Objsys.Asn1.Runtime.Asn1BerDecodeContext(buffer, totalLength);
			tr.gov.galrebex.renvevik.esya.asn.x509.Attribute element;
			int i = 0;
			
			while (!(seqofContext.Expired()))
			{
				element = new tr.gov.galrebex.renvevik.esya.asn.x509.Attribute();
				element.Decode(buffer, true, i);
				tmpArray.Add(element);
			}
			elements = new tr.gov.galrebex.renvevik.esya.asn.x509.Attribute[tmpArray.Count];
			Com.Objsys.Asn1.Runtime.Asn1Util.ToArray(tmpArray, elements);
			// An empty SET violates the SIZE (1..MAX) constraint and throws after decoding.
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
			int i;
			int enc_len;
			// here we encode a SET, we sort the contents
			
			// prepare the needed encode buffers
			Com.Objsys.Asn1.Runtime.Asn1BerEncodeBuffer outerBuffer = buffer;
			// The caller's buffer is kept aside while each attribute is encoded alone into a fresh
			// DER buffer. Each encoding is copied out with MsgCopy, and Reset then empties the
			// buffer for the next one.
			buffer = new Com.Objsys.Asn1.Runtime.Asn1DerEncodeBuffer();
			Com.Objsys.Asn1.Runtime.Asn1OctetString[] tmpArray = new Com.Objsys.Asn1.Runtime.Asn1OctetString[elements.Length];
			// encode the elements into a special buffer
			for (i = elements.Length - 1; i >= 0; i--)
			{
				enc_len = elements[i].Encode(buffer, true);
				totalLength += enc_len;
				tmpArray[i] = new Com.Objsys.Asn1.Runtime.Asn1OctetString(((Com.Objsys.Asn1.Runtime.Asn1EncodeBuffer) buffer).MsgCopy);
				buffer.Reset();
			}
			// The caller's buffer must be restored before writing, or the sorted output would land
			// in the scratch buffer and be lost.
			buffer = outerBuffer;
			// sort the resulting octet string
			// the array of octet strings' comparison is used
			System.Array.Sort(tmpArray);
			// encode the sorted octet strings (as elements of the set, without any more sorting)
			for (i = elements.Length - 1; i >= 0; i--)
			{
				// With explicitTagging false, only the stored bytes are written, with no OCTET
				// STRING tag. The backward loop leaves tmpArray[0] first in the output.
				tmpArray[i].Encode(buffer, false);
			}
			
			// totalLength was summed in the first loop and equals the bytes written here. For two
			// attributes of 12 and 20 bytes it is 32; the SET tag 0x31 and a short-form length
			// byte add 2, so 34 is returned.
			if (explicitTagging)
			{
				totalLength += buffer.EncodeTagAndLength(Com.Objsys.Asn1.Runtime.Asn1Tag.SET, totalLength);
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
