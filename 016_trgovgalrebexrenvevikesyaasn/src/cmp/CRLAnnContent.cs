/*
 * Holds a SEQUENCE OF CertificateList and converts it to and from BER. Decode reads certificate
 * lists one after another until the enclosing length is used up. Encode writes them from last to
 * first into a buffer that is filled back to front, then adds the SEQUENCE header if asked.
 */
using tr.gov.galrebex.renvevik.esya.asn.x509;
using Com.Objsys.Asn1.Runtime;
using System.Collections;
using System.IO;

namespace tr.gov.galrebex.renvevik.esya.asn.cmp
{


	public class CRLAnnContent : Asn1Type
	{
		static CRLAnnContent()
		{
			SetKey2(_cmpValues._rtkey);
		}

		public CertificateList[] elements;

		public CRLAnnContent()
		{
			elements = null;
		}

		public CRLAnnContent(int numRecords)
		{
			// Slots start null, and each one must be set before Encode, which calls Encode on
			// every element.
			elements = new CertificateList[numRecords];
		}

		public CRLAnnContent(CertificateList[] elements_)
		{
			elements = elements_;
		}

		public int getLength()
		{
			return elements.Length;
		}

		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			int totalLength = explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;

		  ArrayList array = new ArrayList();

		  Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, totalLength);
		  CertificateList element;
		  // Passed as zero because each element is decoded with its own tag, so its length comes
		  // from the data.
		  int nestedLength = 0;


		  // Stops once totalLength bytes are consumed; empty content yields a zero-length array.
		  while (!context.Expired())
		  {
			 element = new CertificateList();
			 element.Decode(buffer, true, nestedLength);
			 array.Add(element);
		  }


		  elements = new CertificateList[array.Count];
		  Asn1Util.ToArray(array, elements);

		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int totalLength = 0;
			{
				int encodedLength;
				for (int i = elements.Length - 1; i >= 0; i--)
				{
					encodedLength = elements[i].Encode(buffer, true);
					totalLength += encodedLength;
				}
			}


			if (explicitTagging) {
				totalLength += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalLength);
			}
			return totalLength;
		}

		public override void Print(TextWriter _out, string _varName, int _level)
		{
			if (elements != null)
			{
				for (int i = 0; i < elements.Length; i++)
				{
					string varName = _varName + "[" + i + "]";
					elements[i].Print(_out, varName, _level);

				}
			}
		}
	}

}
