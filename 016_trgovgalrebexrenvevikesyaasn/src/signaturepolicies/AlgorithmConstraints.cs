/*
 * Holds an ASN.1 SEQUENCE OF AlgAndLength entries and handles their BER decoding, encoding and
 * printing. Decode creates one AlgAndLength per inner SEQUENCE until the outer length is
 * exhausted, then stores them in the public elements array. Encode walks that array backward and
 * then prefixes the SEQUENCE header.
 */
using Com.Objsys.Asn1.Runtime;
using System.Collections;
using System.IO;

namespace tr.gov.galrebex.renvevik.esya.asn.signaturepolicies
{

/// <summary>
/// Sequence of elements of AlgorithmConstraints.
/// </summary>
public class AlgorithmConstraints : Asn1Type
{

	public AlgAndLength[] elements;

	static AlgorithmConstraints()
	{
		SetKey2(_signaturepoliciesValues._rtkey);
	}

	public AlgorithmConstraints()
	{
		// getLength and Encode both read elements.Length, so a null array must be replaced before
		// either is called.
		elements = null;
	}

	public AlgorithmConstraints(int numRecords)
	{
		elements = new AlgAndLength[numRecords];
	}

	public AlgorithmConstraints(AlgAndLength[] elements_)
	{
		elements = elements_;
	}

	/// <summary>
	/// Returns the length of the referenced array.</summary>
	/// <returns>The length of the array.</returns>
	public int getLength()
	{
		return elements.Length;
	}

	public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
	{
		int content_length = explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;
		System.Collections.ArrayList cont_list = new ArrayList();
		Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, content_length);
		AlgAndLength element;
		// Each entry is decoded with explicit tagging, so every AlgAndLength must carry its own
		// SEQUENCE tag.
		while (!context.Expired())
		{
			element = new AlgAndLength();
			element.Decode(buffer, true, 0);
			cont_list.Add(element);
		}
		// The list is copied into an array sized to the number of decoded entries, which is zero
		// for empty content.
		this.elements = new AlgAndLength[cont_list.Count];
		ArrayList array_list = cont_list;
		object[] target_array = this.elements;
		Asn1Util.ToArray(array_list, target_array);
	}

	public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
	{
		int totalBytesEncoded = 0;
		int encodedLength;
		// Reverse order keeps the entries in their original order in the output, since the buffer
		// fills from its end.
		for (int i = elements.Length - 1; i >= 0; i--)
		{
			encodedLength = elements[i].Encode(buffer, true);
			totalBytesEncoded += encodedLength;
		}
		if (explicitTagging)
		{
			// The header length covers only the content bytes already counted; its own bytes are
			// added to the total afterward.
			totalBytesEncoded += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalBytesEncoded);
		}
		return totalBytesEncoded;
	}

	public override void Print(System.IO.TextWriter _out, string _varName, int _level)
	{
		if (null != elements)
		{
			for (int i = 0; i < elements.Length; i++)
			{
				// Entries print at the caller's level with their index appended, for example
				// policies[0].
				string varName_1 = _varName + "[" + i.ToString() + "]";
				elements[i].Print(_out, varName_1, _level);
			}
		}
	}
}
}
