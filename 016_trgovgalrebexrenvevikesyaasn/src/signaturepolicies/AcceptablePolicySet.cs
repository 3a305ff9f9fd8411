/*
 * Holds an ASN.1 SEQUENCE OF object identifiers and converts it to and from BER. Decode reads OIDs
 * until the enclosing length is used up and stores them in the public elements array. Encode
 * writes that array back, and Print lists each entry by index. Callers fill elements directly or
 * through a constructor before encoding.
 */
using Com.Objsys.Asn1.Runtime;
using System.Collections;
using System.IO;

namespace tr.gov.galrebex.renvevik.esya.asn.signaturepolicies
{

/// <summary>
/// Sequence of elements of AcceptablePolicySet.
/// </summary>
public class AcceptablePolicySet : Asn1Type
{

	public Asn1ObjectIdentifier[] elements;

	static AcceptablePolicySet()
	{
		SetKey2(_signaturepoliciesValues._rtkey);
	}

	public AcceptablePolicySet()
	{
		elements = null;
	}

	public AcceptablePolicySet(int numRecords)
	{
		// Slots start out null and must each be set before Encode, which calls Encode on every
		// entry.
		elements = new Asn1ObjectIdentifier[numRecords];
	}

	public AcceptablePolicySet(Asn1ObjectIdentifier[] elements_)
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
		// With explicit tagging the SEQUENCE tag and length are read here; otherwise the caller
		// has already read them and passes the content length.
		int content_length = explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;
		System.Collections.ArrayList cont_list = new ArrayList();
		Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, content_length);
		Asn1ObjectIdentifier element;
		// Runs until content_length bytes are consumed, so an empty sequence gives a zero-length
		// array rather than null.
		while (!context.Expired())
		{
			element = new Asn1ObjectIdentifier();
			element.Decode(buffer, true, 0);
			cont_list.Add(element);
		}
		this.elements = new Asn1ObjectIdentifier[cont_list.Count];
		ArrayList array_list = (System.Collections.ArrayList)cont_list;
		object[] target_array = this.elements;
		Asn1Util.ToArray(array_list, target_array);
	}

	public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
	{
		int totalBytesEncoded = 0;
		int encodedLength;
		// Elements go last to first, and the SEQUENCE header comes after them, because the buffer
		// fills from its end; with three OIDs, index 2 is written first and the header length is
		// the sum of all three.
		for (int i = elements.Length - 1; i >= 0; i--)
		{
			encodedLength = elements[i].Encode(buffer, true);
			totalBytesEncoded += encodedLength;
		}
		if (explicitTagging)
		{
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
				string varName_1 = _varName + "[" + i.ToString() + "]";
				elements[i].Print(_out, varName_1, _level);
			}
		}
	}
}
}
