/*
 * Holds an ASN.1 SEQUENCE OF PollRepContent_element and converts it to and from BER. Decode builds
 * one element per nested SEQUENCE until the outer contents end. Encode writes them back in reverse
 * index order because the buffer fills from the end. No minimum count is enforced.
 */
using System.Collections;
using System.IO;
using Com.Objsys.Asn1.Runtime;
using ja;

namespace tr.gov.galrebex.renvevik.esya.asn.cmp
{
	public class PollRepContent : Asn1Type
	{
		public PollRepContent_element[] elements;

		static PollRepContent()
		{
			Asn1Type.SetKey2(_cmpValues._rtkey);
		}

		public PollRepContent()
		{
			elements = null;
		}

		public PollRepContent(int numRecords)
		{
			elements = new PollRepContent_element[numRecords];
		}

		public PollRepContent(PollRepContent_element[] elements_)
		{
			elements = elements_;
		}

		/// <summary>
		/// Throws a NullReferenceException when elements is null, as after the parameterless
		/// constructor.
		/// </summary>
		public int getLength()
		{
			return elements.Length;
		}

		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			// Explicit mode reads the SEQUENCE tag and its length. Implicit mode trusts
			// implicitLength from the caller.
			int num = ((!explicitTagging) ? implicitLength : MatchTag(buffer, Asn1Tag.SEQUENCE));
			ArrayList arrayList = new ArrayList();
			Asn1BerDecodeContext asn1BerDecodeContext = new Asn1BerDecodeContext(buffer, num);
			PollRepContent_element element;
			int implicitLength2 = 0;
			while (!asn1BerDecodeContext.Expired())
			{
				element = new PollRepContent_element();
				((Asn1Type)element).Decode(buffer, true, implicitLength2);
				arrayList.Add(element);
			}
			// The temporary list is copied into an array of exactly its size, so an empty SEQUENCE
			// yields a zero-length array.
			elements = new PollRepContent_element[arrayList.Count];
			ArrayList list = arrayList;
			object[] a = elements;
			Asn1Util.ToArray(list, a);
		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int num = 0;
			// With three elements, the loop encodes indexes 2, 1 and 0. The bytes then read in
			// order 0, 1, 2.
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
