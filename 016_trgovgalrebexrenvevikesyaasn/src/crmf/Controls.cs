/*
 * Holds a SEQUENCE OF AttributeTypeAndValue that must contain at least one element. It checks that
 * size rule both after decoding and before encoding. Decode collects elements until the outer
 * length is used up. Encode writes them in reverse, because the buffer fills back to front.
 */
using Com.Objsys.Asn1.Runtime;
using System;
using System.Collections;
using System.IO;

namespace tr.gov.galrebex.renvevik.esya.asn.crmf
{
	/// <remarks>
	/// ASN.1 Specification:
	/// Controls  ::= SEQUENCE SIZE(1..MAX) OF AttributeTypeAndValue
	/// </remarks>
	public class Controls : Asn1Type
	{
		static Controls()
		{
			SetKey2(_crmfValues._rtkey);
		}

		public tr.gov.galrebex.renvevik.esya.asn.x509.AttributeTypeAndValue[] elements;

		/// <summary>
		/// elements stays null here, so getLength and Encode throw NullReferenceException until an
		/// array is assigned.
		/// </summary>
		public Controls()
		{
			elements = null;
		}

		/// <summary>
		/// The slots start out null and must each be filled before Encode, which calls every
		/// element.
		/// </summary>
		public Controls(int numRecords)
		{
			elements = new tr.gov.galrebex.renvevik.esya.asn.x509.AttributeTypeAndValue[numRecords];
		}

		public Controls(tr.gov.galrebex.renvevik.esya.asn.x509.AttributeTypeAndValue[] elements_)
		{
			elements = elements_;
		}

		public int getLength()
		{
			return(elements.Length);
		}

		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			int totalLength = explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;

			ArrayList listOfData = new ArrayList();
			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, totalLength);
			tr.gov.galrebex.renvevik.esya.asn.x509.AttributeTypeAndValue tempData;
			int lengthHolder = 0;

			// Each element reads its own tag and length (explicitTagging true); the loop ends once
			// the consumed bytes reach the outer length.
			while (!context.Expired())
			{
				tempData = new tr.gov.galrebex.renvevik.esya.asn.x509.AttributeTypeAndValue();
				tempData.Decode(buffer, true, lengthHolder);
				listOfData.Add(tempData);
			};

			elements = new tr.gov.galrebex.renvevik.esya.asn.x509.AttributeTypeAndValue[listOfData.Count];
			Asn1Util.ToArray(listOfData, (Object[])elements);
			// An empty SEQUENCE decodes to zero elements and is rejected with Asn1ConsVioException
			// carrying the count 0.
			if (elements.Length < 1)
			{
				throw new Asn1ConsVioException(ja.jd.h(), (long)elements.Length);
			}
		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int totalLength = 0;

			if (elements.Length < 1)
			{
				throw new Asn1ConsVioException(ja.jd.h(), (long)elements.Length);
			}
			// Last element first, so after back-to-front filling the elements appear in array
			// order.
			for (int i = elements.Length - 1; i >= 0; i--)
			{
				int componentLength = elements[i].Encode(buffer, true);
				totalLength = totalLength + componentLength;
			}
			if (explicitTagging)
			{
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
					// Each element is printed at the caller's level, under a name that combines
					// _varName with its index i.
					string elementName = _varName + ja.jd.I() + i.ToString() + ja.jd.i();
					elements[i].Print(_out, elementName, _level);
				}
			}
		}
	}
}
