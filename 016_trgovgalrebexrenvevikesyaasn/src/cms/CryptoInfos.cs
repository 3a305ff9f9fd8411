/*
 * Holds a SEQUENCE OF Attribute that must contain at least one element. Decode keeps reading
 * Attribute values until the enclosing length is used up, collects them in an ArrayList and copies
 * them into the elements array. Encode writes the elements last-to-first inside a SEQUENCE header.
 * Both directions throw Asn1ConsVioException when the count is below one.
 */
namespace tr.gov.galrebex.renvevik.esya.asn.cms
{
	using System.Collections;
	using System.IO;
	using Com.Objsys.Asn1.Runtime;
	using tr.gov.galrebex.renvevik.esya.asn.x509;

	public class CryptoInfos : Asn1Type
	{
		static CryptoInfos()
		{
			Asn1Type.SetKey2(_etsi101733Values._rtkey);
		}

		public Attribute[] elements;

		public CryptoInfos()
		{
			elements = null;
		}

		/// <summary>
		/// Every slot starts null and must be filled before Encode, which calls Encode on each
		/// element.
		/// </summary>
		public CryptoInfos(int numRecords)
		{
			elements = new Attribute[numRecords];
		}

		public CryptoInfos(Attribute[] elements_)
		{
			elements = elements_;
		}

		/// <summary>
		/// Requires elements to be set; the parameterless constructor leaves it null.
		/// </summary>
		public int getLength()
		{
			return elements.Length;
		}

		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			int implTag;
			if (explicitTagging)
			{
				implTag = MatchTag(buffer, Asn1Tag.SEQUENCE);
			}
			else
			{
				implTag = implicitLength;
			}

			ArrayList _vElements = new ArrayList();
			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, implTag);
			Attribute element;
			int i = 0;
			// Each Attribute decodes its own tag, so the loop runs until the context reports its
			// length exhausted. An empty SEQUENCE yields zero elements, and the check below then
			// throws.
			while (!context.Expired())
			{
				element = new Attribute();
				element.Decode(buffer, true, i);
				_vElements.Add(element);
			}
			this.elements = new Attribute[_vElements.Count];
			Asn1Util.ToArray((ICollection)_vElements, (object[])this.elements);
			if (this.elements.Length < 1)
			{
				throw new Asn1ConsVioException(ja.jd.h(), (long)this.elements.Length);
			}
		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int totalLength = 0;
			int codeLength;

			if (this.elements.Length < 1)
			{
				throw new Asn1ConsVioException(ja.jd.h(), (long)this.elements.Length);
			}

			// Writing from the last index down makes element 0 appear first in the output.
			for (int i = elements.Length - 1; i >= 0; i--)
			{
				codeLength = elements[i].Encode(buffer, true);
				totalLength += codeLength;
			}

			if (explicitTagging)
			{
				totalLength += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalLength);
			}
			return totalLength;
		}

		/// <summary>
		/// Prints each element at the same level under a name built from _varName and its index;
		/// nothing is written when elements is null.
		/// </summary>
		public override void Print(TextWriter _out, string _varName, int _level)
		{
			if (elements != null)
			{
				string lastVarName;

				for (int i = 0; i < elements.Length; ++i)
				{
					lastVarName = _varName + ja.jd.I() + i.ToString() + ja.jd.i();
					elements[i].Print(_out, lastVarName, _level);
				}
			}
		}
	}
}
