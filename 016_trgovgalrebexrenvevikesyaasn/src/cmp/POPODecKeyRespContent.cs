/*
 * Holds an ASN.1 SEQUENCE OF INTEGER and converts it to and from BER. Decode reads INTEGERs until
 * the SEQUENCE contents end and then fixes them into an array. Encode returns the number of bytes
 * written. An empty SEQUENCE is accepted and gives a zero-length array.
 */
using System.Collections;
using System.IO;
using Com.Objsys.Asn1.Runtime;
using ja;

namespace tr.gov.galrebex.renvevik.esya.asn.cmp
{
	public class POPODecKeyRespContent : Asn1Type
	{
		public Asn1Integer[] elements;

		static POPODecKeyRespContent()
		{
			Asn1Type.SetKey2(_cmpValues._rtkey);
		}

		public POPODecKeyRespContent()
		{
			elements = null;
		}

		public POPODecKeyRespContent(int numRecords)
		{
			elements = new Asn1Integer[numRecords];
		}

		public POPODecKeyRespContent(Asn1Integer[] elements_)
		{
			elements = elements_;
		}

		/// <summary>
		/// Throws a NullReferenceException if elements was never set.
		/// </summary>
		public int getLength()
		{
			return elements.Length;
		}

		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			// In implicit mode the caller supplies the content length, and no SEQUENCE tag is
			// read.
			int num = ((!explicitTagging) ? implicitLength : MatchTag(buffer, Asn1Tag.SEQUENCE));
			ArrayList arrayList = new ArrayList();
			Asn1BerDecodeContext asn1BerDecodeContext = new Asn1BerDecodeContext(buffer, num);
			Asn1Integer element;
			int implicitLength2 = 0;
			while (!asn1BerDecodeContext.Expired())
			{
				element = new Asn1Integer();
				((Asn1Type)element).Decode(buffer, true, implicitLength2);
				arrayList.Add(element);
			}
			elements = new Asn1Integer[arrayList.Count];
			ArrayList list = arrayList;
			object[] a = elements;
			// The ArrayList is sized only after decoding, so the array length equals the number of
			// INTEGERs found.
			Asn1Util.ToArray(list, a);
		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int num = 0;
			// Elements are encoded last to first because the buffer grows backward, and the byte
			// counts are summed for the header length.
			for (int num2 = elements.Length - 1; num2 >= 0; num2--)
			{
				int num3 = ((Asn1Type)elements[num2]).Encode(buffer, true);
				num += num3;
			}
			if (explicitTagging)
			{
				num += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, num);
			}
			return num;
		}

		public override void Print(TextWriter _out, string _varName, int _level)
		{
			if (elements != null)
			{
				for (int i = 0; i < elements.Length; i++)
				{
					string name = _varName + jd.I() + i + jd.i();
					((Asn1Type)elements[i]).Print(_out, name, _level);
				}
			}
		}
	}
}
