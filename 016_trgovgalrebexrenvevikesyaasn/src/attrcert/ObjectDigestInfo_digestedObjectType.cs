/*
 * Models a three-valued ASN.1 ENUMERATED (0, 1, 2) and hands out one shared, lazily created
 * instance per value. ValueOf maps an integer to that instance, Decode and Encode reject any other
 * value, and ToString and Print render the value's name.
 */
using System.IO;
using System.Collections;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.attrcert
{
	/// <summary>
	/// The digestedObjectType of ObjectDigestInfo (RFC 5755).
	/// </summary>
	public class ObjectDigestInfo_digestedObjectType : Asn1Enumerated
	{
		static ObjectDigestInfo_digestedObjectType()
		{
			SetKey2(_attrcertValues._rtkey);
		}

		/// <summary>
		/// Protected, so code outside the class hierarchy obtains values through the three
		/// accessors or ValueOf rather than by construction.
		/// </summary>
		protected ObjectDigestInfo_digestedObjectType(int value_)
			: base(value_)
		{
		}

		public static ObjectDigestInfo_digestedObjectType publicKey()
		{
			// The first call creates the instance and later calls return the same one; the other
			// two accessors follow the same pattern.
			if ((object)_publicKey == null)
				_publicKey = new ObjectDigestInfo_digestedObjectType(0);
			return _publicKey;
		}

		public static ObjectDigestInfo_digestedObjectType publicKeyCert()
		{
			if ((object)_publicKeyCert == null)
				_publicKeyCert = new ObjectDigestInfo_digestedObjectType(1);
			return _publicKeyCert;
		}

		public static ObjectDigestInfo_digestedObjectType otherObjectTypes()
		{
			if ((object)_otherObjectTypes == null)
				_otherObjectTypes = new ObjectDigestInfo_digestedObjectType(2);
			return _otherObjectTypes;
		}

		public static ObjectDigestInfo_digestedObjectType ValueOf(int _value)
		{
			switch (_value)
			{
				case 0:
					return publicKey();
				case 1:
					return publicKeyCert();
				case 2:
					return otherObjectTypes();
				default:
					// Any integer outside 0 to 2, such as 3 or -1, has no instance and is reported
					// as an invalid enumeration.
					throw new Asn1InvalidEnumException((long)_value);
			}
		}

		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			// The base reads the integer first; this check then rejects a value that the encoding
			// allows but this type does not define.
			base.Decode(buffer, explicitTagging, implicitLength);
			if (mValue != 0 && mValue != 1 && mValue != 2)
				throw new Asn1InvalidEnumException((long)mValue);
		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			// Checked before writing, so an out-of-range value never reaches the buffer.
			if (mValue != 0 && mValue != 1 && mValue != 2)
				throw new Asn1InvalidEnumException((long)mValue);
			return base.Encode(buffer, explicitTagging);
		}

		public override string ToString()
		{
			switch (mValue)
			{
				case 0:
					return nameof(publicKey);
				case 1:
					return nameof(publicKeyCert);
				case 2:
					return nameof(otherObjectTypes);
				default:
					// Values outside 0 to 2 print as Unknown instead of throwing, unlike Encode.
					return "Unknown";
			}
		}

		public override void Print(TextWriter _out, string _varName, int _level)
		{
			Indent(_out, _level);
			_out.WriteLine(_varName + " ::= " + ToString());
		}

		private static ObjectDigestInfo_digestedObjectType _publicKey;
		private static ObjectDigestInfo_digestedObjectType _publicKeyCert;
		private static ObjectDigestInfo_digestedObjectType _otherObjectTypes;
	}
}
