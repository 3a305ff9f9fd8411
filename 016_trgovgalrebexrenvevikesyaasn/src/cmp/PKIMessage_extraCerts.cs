/*
 * Holds an ASN.1 SEQUENCE OF CMPCertificate wrapped in a context-specific constructed tag [1], and
 * converts it to and from BER. Decode reads elements until the SEQUENCE contents run out. Encode
 * writes them back and returns the byte count. Both reject a list with no elements.
 */
using System.Collections;
using System.IO;
using Com.Objsys.Asn1.Runtime;
using ja;

namespace tr.gov.galrebex.renvevik.esya.asn.cmp
{
	public class PKIMessage_extraCerts : Asn1Type
	{
		/// <summary>
		/// Class 128 and form 32 make this a context-specific, constructed tag numbered 1. Encode
		/// adds it only when explicitTagging is set.
		/// </summary>
		public static readonly Asn1Tag _TAG;

		public CMPCertificate[] elements;

		static PKIMessage_extraCerts()
		{
			_TAG = new Asn1Tag(128, 32, 1);
			Asn1Type.SetKey2(_cmpValues._rtkey);
		}

		public PKIMessage_extraCerts()
		{
			elements = null;
		}

		public PKIMessage_extraCerts(int numRecords)
		{
			elements = new CMPCertificate[numRecords];
		}

		public PKIMessage_extraCerts(CMPCertificate[] elements_)
		{
			elements = elements_;
		}

		/// <summary>
		/// Throws a NullReferenceException if elements is still null from the parameterless
		/// constructor.
		/// </summary>
		public int getLength()
		{
			return elements.Length;
		}

		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			int num = ((!explicitTagging) ? implicitLength : MatchTag(buffer, _TAG));
			// The SEQUENCE tag is matched whether or not the outer tag was. Its length replaces
			// num, so the loop below is bounded by the SEQUENCE contents.
			num = MatchTag(buffer, Asn1Tag.SEQUENCE);
			ArrayList arrayList = new ArrayList();
			Asn1BerDecodeContext asn1BerDecodeContext = new Asn1BerDecodeContext(buffer, num);
			CMPCertificate element;
			int implicitLength2 = 0;
			while (!asn1BerDecodeContext.Expired())
			{
				element = new CMPCertificate();
				((Asn1Type)element).Decode(buffer, true, implicitLength2);
				arrayList.Add(element);
			}
			elements = new CMPCertificate[arrayList.Count];
			ArrayList list = arrayList;
			object[] a = elements;
			Asn1Util.ToArray(list, a);
			// A SEQUENCE with no certificates is decoded fully and then rejected here with a
			// constraint-violation error.
			if (elements.Length < 1)
			{
				throw new Asn1ConsVioException(jd.h(), elements.Length);
			}
		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int num = 0;
			if (elements.Length < 1)
			{
				throw new Asn1ConsVioException(jd.h(), elements.Length);
			}
			// The encode buffer fills back to front. Elements therefore go in from last to first,
			// and the SEQUENCE header is written after them using the summed content length.
			for (int num2 = elements.Length - 1; num2 >= 0; num2--)
			{
				int num3 = elements[num2].Encode(buffer, true);
				num += num3;
			}
			num += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, num);
			if (explicitTagging)
			{
				num += buffer.EncodeTagAndLength(_TAG, num);
			}
			return num;
		}

		public override void Print(TextWriter _out, string _varName, int _level)
		{
			// A null list prints nothing, and no header line is written for the list itself.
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
