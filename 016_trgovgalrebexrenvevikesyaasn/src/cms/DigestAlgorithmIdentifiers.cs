/*
 * Holds a SET OF AlgorithmIdentifier, read and written under the universal SET tag. Decode
 * collects as many identifiers as the enclosing length holds, with no minimum count. Encode writes
 * them last-to-first so they appear in array order. There is no Init and no count check, so an
 * empty set decodes to a zero-length array and encodes back as a SET with empty content.
 */
namespace tr.gov.galrebex.renvevik.esya.asn.cms
{
	using System.Collections;
	using System.IO;
	using Com.Objsys.Asn1.Runtime;
	using tr.gov.galrebex.renvevik.esya.asn.x509;

	public class DigestAlgorithmIdentifiers : Asn1Type
	{
		static DigestAlgorithmIdentifiers()
		{
			Asn1Type.SetKey2(_cmsValues._rtkey);
		}

		public AlgorithmIdentifier[] elements;

		public DigestAlgorithmIdentifiers()
		{
			elements = null;
		}

		public DigestAlgorithmIdentifiers(int numRecords)
		{
			elements = new AlgorithmIdentifier[numRecords];
		}

		public DigestAlgorithmIdentifiers(AlgorithmIdentifier[] elements_)
		{
			elements = elements_;
		}

		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			int implTag;
			if (explicitTagging)
			{
				implTag = MatchTag(buffer, Asn1Tag.SET);
			}
			else
			{
				implTag = implicitLength;
			}

			ArrayList _vElements = new ArrayList();
			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, implTag);
			AlgorithmIdentifier element;
			int i = 0;
			while (!context.Expired())
			{
				element = new AlgorithmIdentifier();
				element.Decode(buffer, true, i);
				_vElements.Add(element);
			}
			this.elements = new AlgorithmIdentifier[_vElements.Count];
			Asn1Util.ToArray((ICollection)_vElements, (object[])this.elements);
			// When the SET tag was matched here and the length it returned is -9999, an
			// end-of-contents tag follows the elements. That tag is consumed so the buffer is left
			// just past this value.
			if ((explicitTagging) && (implTag == -9999))
			{
				MatchTag(buffer, Asn1Tag.EOC);
			}
		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int totalLength = 0;
			int codeLength;

			// elements must be non-null but may be empty; an empty array encodes as a SET whose
			// content length is zero.
			for (int i = elements.Length - 1; i >= 0; i--)
			{
				codeLength = elements[i].Encode(buffer, true);
				totalLength += codeLength;
			}

			if (explicitTagging)
			{
				totalLength += buffer.EncodeTagAndLength(Asn1Tag.SET, totalLength);
			}
			return totalLength;
		}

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
