/*
 * Holds a SEQUENCE of GeneralName values and converts it to and from BER, rejecting an empty list
 * in both directions. Decode gathers elements in an ArrayList until the content length is used up,
 * then copies them into the array; Encode walks the array backwards because the buffer fills from
 * the end.
 */
using Com.Objsys.Asn1.Runtime;
using System.Collections;
using System.IO;
using tr.gov.galrebex.renvevik.esya.asn.x509;

namespace tr.gov.galrebex.renvevik.esya.asn.PKIXqualified
{
	public class NameRegistrationAuthorities:Asn1Type
	{
		public GeneralName[] elements;
		public NameRegistrationAuthorities()
		{
			elements = null;
		}
		public NameRegistrationAuthorities(int numRecords)
		{
			elements = new GeneralName[numRecords];
		}
		public NameRegistrationAuthorities(GeneralName[] elements_)
		{
			elements = elements_;
		}
		public int getLength()
		{
			return this.elements.Length;
		}

		static NameRegistrationAuthorities()
		{
			Asn1Type.SetKey2(_PKIXqualifiedValues._rtkey);
		}

      public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			// With explicit tagging the outer SEQUENCE tag is matched here and its length bounds
			// the loop; otherwise the caller's implicitLength is used.
			int implicitLength2 = explicitTagging ? Asn1Type.MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;
			ArrayList arrayList = new ArrayList();
			Asn1BerDecodeContext asn1BerDecodeContext = new Asn1BerDecodeContext(buffer, implicitLength2);
			int count = 0;
			while (!asn1BerDecodeContext.Expired())
			{
				GeneralName generalName = new GeneralName();
				generalName.Decode(buffer, true, count);
				arrayList.Add(generalName);
			}
			this.elements = new GeneralName[arrayList.Count];
			object[] array = this.elements;
			Asn1Util.ToArray(arrayList, array);
         // The check runs after the whole list is read, so elements already holds the empty array
         // when the exception is raised.
         if (this.elements.Length < 1)
         {
            throw new Asn1ConsVioException(ja.jd.h(), (long)this.elements.Length);
         }
      }

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int num = 0;
         if (this.elements.Length < 1)
         {
            throw new Asn1ConsVioException(ja.jd.h(), (long)this.elements.Length);
         }
         // Example: for [A, B], B is written first, then A, and num is their byte sum, which the
         // SEQUENCE header then uses as its length.
         for (int i = this.elements.Length - 1; i >= 0; i--)
			{
				int num2 = this.elements[i].Encode(buffer, true);
				num += num2;
			}
			if (explicitTagging)
			{
				num += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, num);
			}
			return num;
		}

		public override void Print(TextWriter textWriter_out, string text_varName, int _level)
		{
			if (this.elements != null)
			{
				for (int i = 0; i < this.elements.Length; i++)
				{
                    string varName = text_varName + ja.jd.I() + i.ToString() + ja.jd.i();
					this.elements[i].Print(textWriter_out, varName, _level);
				}
			}
		}
	}
}
