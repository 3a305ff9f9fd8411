using System;

namespace tr.gov.galrebex.renvevik.esya.asn.signaturepolicies
{

	using Com.Objsys.Asn1.Runtime;

	/// <summary>
	/// A sequence of trust points. elements is null after the default constructor, and getLength
	/// and Encode need it to be non-null.
	/// </summary>
	public class CertificateTrustTrees : Asn1Type
	{
		/// <summary> Basic constructor.</summary>
		static CertificateTrustTrees()
		{
			Asn1Type.SetKey2(_signaturepoliciesValues._rtkey);
		}

		public CertificateTrustPoint[] elements;

		/// <summary> Default constructor</summary>
		public CertificateTrustTrees()
		{
			elements = null;
		}

		/// <summary> Constructor that accepts number of records to allocate.
		/// 
		/// </summary>
		/// <param name="numRecords">Initial number of records to allocate.
		/// </param>
		public CertificateTrustTrees(int numRecords)
		{
			elements = new CertificateTrustPoint[numRecords];
		}

		/// <summary> Constructor that accepts an array of values.</summary>
		/// <param name="elements_">Array of values.
		/// </param>
		public CertificateTrustTrees(CertificateTrustPoint[] elements_)
		{
			elements = elements_;
		}

		/// <summary> Returns the number of values contained in this type.
		/// 
		/// </summary>
		/// <returns> Number of values.
		/// </returns>
		public int getLength()
		{
			return elements.Length;
		}

		/// <summary> Decodes CertificateTrustTrees from the specified buffer.
		/// 
		/// </summary>
		/// <param name="buffer">Buffer containing encoded data.
		/// </param>
		/// <param name="explicitTagging">true if called from a generated class.
		/// </param>
		/// <param name="implicitLength">number of octets used by the enclosing
		/// object. This parameter is ignored when explicitTagging
		/// is true.
		/// </param>
		public override void  Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			int vlength = explicitTagging ? Asn1Type.MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;
			System.Collections.ArrayList reference = new System.Collections.ArrayList();
			Asn1BerDecodeContext _context = new Asn1BerDecodeContext(buffer, vlength);
			CertificateTrustPoint val_Renamed;

			int count = 0;
			// Reads trust points until the enclosing length is used up. An empty sequence gives an
			// empty array, never null.
			while (!_context.Expired())
			{

				val_Renamed = new CertificateTrustPoint();
				// Because explicitTagging is true, the count argument is ignored and each element
				// reads its own SEQUENCE tag and length.
				val_Renamed.Decode(buffer, true, count);
				reference.Add(val_Renamed);
			}
			elements = new CertificateTrustPoint[reference.Count];
			object[] tempObject = elements;
			Asn1Util.ToArray(reference, tempObject);
		}

		/// <summary> Encodes value using the specified buffer.
		/// 
		/// </summary>
		/// <param name="buffer">Buffer for encoded data.
		/// </param>
		/// <param name="explicitTagging">true if called from a generated class.
		/// </param>
		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int ret = 0;
			{
				int i;
				// Elements are encoded last to first because the buffer fills back to front, so
				// the output keeps array order. Every entry must be non-null.
				for (i = elements.Length - 1; i >= 0; i--)
				{
					int _length_temp = elements[i].Encode(buffer, true);
					ret += _length_temp;
				}
			}
			if (explicitTagging)
			{
				ret += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, ret);
			}
			return ret;
		}

		/// <summary> Prints the value.</summary>
		/// <param name="out">Writer used for printing.
		/// </param>
		/// <param name="_varName">Name of value.
		/// </param>
		/// <param name="_level">Indentation level.
		/// </param>
		public override void  Print(System.IO.TextWriter _out, System.String _varName, int _level)
		{
			if (elements != null)
			{
				int i;
				for (i = 0; i < elements.Length; i++)
				{
					System.String _name_temp = _varName + "[" + System.Convert.ToString(i) + "]";
					// Each element prints at the caller's level under a name such as trees[0] or
					// trees[1]. A null array prints nothing.
					elements[i].Print(_out, _name_temp, _level);
				}
			}
		}
	}
}
