/*
 * Holds a SET OF CertificateChoices as an array and converts it to and from BER. Decode collects
 * choices until the set's length is used up and then copies them into elements. Encode writes them
 * back in array order under a SET header, and Print lists them by index.
 */
using Com.Objsys.Asn1.Runtime;
namespace tr.gov.galrebex.renvevik.esya.asn.cms
{
	using System;
	using System.IO;
	using tr.gov.galrebex.renvevik.esya.asn.x509;
	
	// Referenced classes of package tr.gov.galrebex.renvevik.esya.asn.cms:
	//            CertificateChoices
	
	public class CertificateSet : Asn1Type
	{
		
		/// <summary>
		/// Null on a fresh instance; Encode needs it to be non-null, while Print skips it.
		/// </summary>
		public CertificateChoices[] elements;
		
		static CertificateSet()
		{
			Asn1Type.SetKey2(_cmsValues._rtkey);
		}
		
		public CertificateSet()
		{
			elements = null;
		}
		
		public CertificateSet(int numRecords)
		{
			elements = new CertificateChoices[numRecords];
		}
		
		public CertificateSet(CertificateChoices[] elements_)
		{
			elements = elements_;
		}
		
		public  override void  Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			int seqLen = explicitTagging?MatchTag(buffer, Asn1Tag.SET):implicitLength;
			System.Collections.ArrayList array_ = new System.Collections.ArrayList();
			
			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, seqLen);
			CertificateChoices elem;
			int lenTemp = 0;
			while (!context.Expired())
			{
				elem = new CertificateChoices();
				// lenTemp is always 0, and CertificateChoices.Decode ignores it and reads each
				// element's own tag; an empty SET gives a zero-length array.
				elem.Decode(buffer, true, lenTemp);
				array_.Add(elem);
			}
			
			elements = new CertificateChoices[array_.Count];
			Asn1Util.ToArray(array_, elements);
			
			// A SET whose length was -9999 ends with an end-of-contents tag, which is consumed
			// here.
			if (explicitTagging && seqLen == -9999)
				Asn1Type.MatchTag(buffer, Asn1Tag.EOC);
			
			return ;
		}
		
		public  override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int encodedLength = 0;
			
			int totalLength;
			
			// Reverse loop, because each encode goes in front of the previous one, which leaves
			// elements[0] first in the output.
			for (int i = elements.Length - 1; i >= 0; i--)
			{
				totalLength = elements[i].Encode(buffer, true);
				encodedLength += totalLength;
			}

            if (explicitTagging)
            {
                encodedLength += buffer.EncodeTagAndLength(Com.Objsys.Asn1.Runtime.Asn1Tag.SET, encodedLength);
            }
			
			return encodedLength;
		}
		
		public override  void  Print(TextWriter _out, System.String _varName, int _level)
		{
			
			if (elements != null)
			{
				for (int i = 0; i < elements.Length; i++)
				{
					// Each element prints at the same level under a name built from _varName and
					// its index i.
					System.String elementName = _varName + ja.jd.I() + Convert.ToString(i) + ja.jd.i();
					elements[i].Print(_out, elementName, _level);
				}
			}
			
			return ;
		}
	}
}
