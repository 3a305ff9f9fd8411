/*
 * Holds a SEQUENCE OF Certificate and converts it to and from BER, using the runtime key from
 * _etsi101733Values. Decode gathers certificates until the sequence length is used up, Encode
 * writes them in array order under a SEQUENCE header, and Print lists them by index.
 */
using Com.Objsys.Asn1.Runtime;
namespace tr.gov.galrebex.renvevik.esya.asn.cms
{
	using System;
	using System.IO;
	using tr.gov.galrebex.renvevik.esya.asn.x509;
	
	public class CertificateValues : Asn1Type
	{
		
		public Certificate[] elements;
		static CertificateValues()
		{
			Asn1Type.SetKey2(_etsi101733Values._rtkey);
		}
		
		public CertificateValues()
		{
			elements = null;
		}
		
		public CertificateValues(int numRecords)
		{
			elements = new Certificate[numRecords];
		}
		
		public CertificateValues(Certificate[] elements_)
		{
			elements = elements_;
		}
		
		/// <summary>
		/// Throws NullReferenceException while elements is null, as on an instance made by the
		/// parameterless constructor.
		/// </summary>
		public int getLength()
		{
			return elements.Length;
		}
		
		public  override void  Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			int seqLen = explicitTagging?MatchTag(buffer, Asn1Tag.SEQUENCE):implicitLength;
			System.Collections.ArrayList array_ = new System.Collections.ArrayList();
			
			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, seqLen);
			Certificate elem;
			int lenTemp = 0;
			while (!context.Expired())
			{
				elem = new Certificate();
				// Each Certificate reads its own tag, so lenTemp stays 0; a zero-length sequence
				// yields an empty array.
				elem.Decode(buffer, true, lenTemp);
				array_.Add(elem);
			}
			
			// For a sequence of indefinite length (Asn1Status.INDEFLEN), the closing
			// end-of-contents tag is consumed after the last certificate.
			if (explicitTagging && seqLen == Asn1Status.INDEFLEN)
			{
				MatchTag(buffer, Asn1Tag.EOC);
			}
			
			elements = new Certificate[array_.Count];
			Asn1Util.ToArray(array_, elements);
			
			return ;
		}
		
		public  override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int encodedLength = 0;
			
			int totalLength;
			
			// Runs from the last certificate to the first because each result goes in front of
			// what is already in the buffer; with three certificates, elements[2] is written first
			// and ends up last.
			for (int i = elements.Length - 1; i >= 0; i--)
			{
				totalLength = elements[i].Encode(buffer, true);
				encodedLength += totalLength;
			}

            if (explicitTagging)
            {
                encodedLength += buffer.EncodeTagAndLength(Com.Objsys.Asn1.Runtime.Asn1Tag.SEQUENCE, encodedLength);
            }
			
			return encodedLength;
		}
		
		public override  void  Print(TextWriter _out, System.String _varName, int _level)
		{
			
			if (elements != null)
			{
				for (int i = 0; i < elements.Length; i++)
				{
					// Each certificate prints at the caller's level under a name built from
					// _varName and index i.
					System.String elementName = _varName + ja.jd.I() + Convert.ToString(i) + ja.jd.i();
					elements[i].Print(_out, elementName, _level);
				}
			}
			
			return ;
		}
	}
}
