/*
 * Holds a BER SET OF SignerInfo in the elements array. Decode reads SignerInfo values until the
 * SET content is used up, then copies them into a new array. Encode writes them from last to first
 * so they come out in array order. Print hands each element a name built from the given name and
 * its index.
 */
using System.Collections;
namespace tr.gov.galrebex.renvevik.esya.asn.cms
{
	using System;
	using System.IO;
	using Com.Objsys.Asn1.Runtime;


	public class SignerInfos : Asn1Type
	{

		public SignerInfos()
		{
			elements = null;
		}



		public SignerInfos(int numRecords)
		{
			elements = new SignerInfo[numRecords];
		}


		public SignerInfos(SignerInfo[] elements_)
		{
			elements = elements_;
		}


		static SignerInfos()
		{
			Asn1Type.SetKey2(_cmsValues._rtkey);
		}


		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			// Elements go into an ArrayList first because their count is known only when the
			// content runs out. An empty SET yields an empty array, not null.
			int seqOflen = explicitTagging ? Asn1Type.MatchTag(buffer, Asn1Tag.SET) : implicitLength;
			ArrayList seqOf = new ArrayList();
			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, seqOflen);
			SignerInfo elem;
			while (!context.Expired())
			{
				elem = new SignerInfo();
				elem.Decode(buffer, true, 0);
				seqOf.Add(elem);
			}
            elements = new SignerInfo[seqOf.Count];
            ArrayList elemList = seqOf;
			object[] elemArray = elements;
			Asn1Util.ToArray(elemList, elemArray);
			if (explicitTagging)
			{
				if (seqOflen == - 9999)
				{
					Asn1Type.MatchTag(buffer, Asn1Tag.EOC);
				}
			}
		}  // decode


		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int seqOfLen = 0;
			int sublen;
			// Iterating backwards keeps the output in array order, since each element is placed in
			// front of the ones already written. elements must be non-null here.
			for (int i = elements.Length - 1; i >= 0; i--)
			{
						
				sublen = elements[i].Encode(buffer, true);
				seqOfLen += sublen;
			}

			if (explicitTagging)
			{
				seqOfLen += buffer.EncodeTagAndLength(Asn1Tag.SET, seqOfLen);
			}

			return seqOfLen;
		}
		// encode

		public SignerInfo[] elements;

		public override void Print(TextWriter _out, string _varName, int _level)
		{
			// A null array prints nothing, and this Print writes no enclosing braces of its own.
			if (elements != null)
			{
				for (int i_ = 0; i_ < elements.Length; i_++)
				{
					string _elemVarName = _varName + ja.jd.I() + Convert.ToString(i_) + ja.jd.i();
					elements[i_].Print(_out, _elemVarName, _level);
				}
			}
		}
		// print
	}

}
