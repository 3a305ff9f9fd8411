/*
 * Holds an ASN.1 SEQUENCE OF PollReqContent_element and converts it to and from BER. Decode
 * creates one element per nested SEQUENCE until the outer contents are used up. Encode writes them
 * in reverse index order. Empty lists are allowed in both directions.
 */
using System.Collections;
using System.IO;
using Com.Objsys.Asn1.Runtime;
using ja;

namespace tr.gov.galrebex.renvevik.esya.asn.cmp
{
	public class PollReqContent : Asn1Type
	{
		public PollReqContent_element[] elements;

		static PollReqContent()
		{
			Asn1Type.SetKey2(_cmpValues._rtkey);
		}

		public PollReqContent()
		{
			elements = null;
		}

		public PollReqContent(int numRecords)
		{
			elements = new PollReqContent_element[numRecords];
		}

		public PollReqContent(PollReqContent_element[] elements_)
		{
			elements = elements_;
		}

		/// <summary>
		/// Requires elements to be non-null, or a NullReferenceException is thrown.
		/// </summary>
		public int getLength()
		{
			return elements.Length;
		}

		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			// Explicit mode matches the SEQUENCE tag. Otherwise implicitLength from the caller
			// bounds the contents.
			int num = ((!explicitTagging) ? implicitLength : MatchTag(buffer, Asn1Tag.SEQUENCE));
			ArrayList arrayList = new ArrayList();
			Asn1BerDecodeContext asn1BerDecodeContext = new Asn1BerDecodeContext(buffer, num);
			PollReqContent_element element;
			int implicitLength2 = 0;
			while (!asn1BerDecodeContext.Expired())
			{
				element = new PollReqContent_element();
				// Each element reads its own SEQUENCE tag because explicitTagging is true.
				element.Decode(buffer, true, implicitLength2);
				arrayList.Add(element);
			}
			elements = new PollReqContent_element[arrayList.Count];
			ArrayList list = arrayList;
			object[] a = elements;
			Asn1Util.ToArray(list, a);
		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int num = 0;
			// Because the buffer fills from the end, the loop runs from the last element down to
			// index 0.
			for (int num2 = elements.Length - 1; num2 >= 0; num2--)
			{
				int num3 = elements[num2].Encode(buffer, true);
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
					elements[i].Print(_out, name, _level);
				}
			}
		}
	}
}
