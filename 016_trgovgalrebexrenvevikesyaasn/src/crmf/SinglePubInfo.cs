/*
 * Holds one publication entry, a required INTEGER method and an optional general name for the
 * location, and converts it to and from BER as a SEQUENCE. Decode reads the integer, then takes
 * the name only if any octets of the sequence remain. Encode writes the name only when it is set
 * and then puts the integer before it, since the buffer fills from its end.
 */
using System.IO;
using System.Collections;
using Com.Objsys.Asn1.Runtime;
using tr.gov.galrebex.renvevik.esya.asn.x509;

namespace tr.gov.galrebex.renvevik.esya.asn.crmf
{
	/// <summary>
	/// SinglePubInfo of RFC 4211.
	/// </summary>
	public class SinglePubInfo : Asn1Type
	{
		public Asn1Integer pubMethod;
		/// <summary>
		/// Null means absent: Encode then leaves it out, and Decode leaves it null when the
		/// sequence ends after the method.
		/// </summary>
		public GeneralName pubLocation;  // optional

		static SinglePubInfo()
		{
			SetKey2(_crmfValues._rtkey);
		}

		public SinglePubInfo()
		{
			Init();
		}

		public SinglePubInfo(Asn1Integer pubMethod_, GeneralName pubLocation_)
		{
			pubMethod = pubMethod_;
			pubLocation = pubLocation_;
		}

		/// <summary>
		/// Leaves pubLocation null, so the entry encodes without a location.
		/// </summary>
		public SinglePubInfo(Asn1Integer pubMethod_)
		{
			pubMethod = pubMethod_;
		}

		public void Init()
		{
			pubMethod = null;
			pubLocation = null;
		}

		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			int len = explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;

			Init();

			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, len);
			IntHolder lenHolder = new IntHolder();

			// The method must come first and carry the universal INTEGER tag; otherwise the
			// required field is missing and decoding fails.
			if (context.MatchElemTag(0, 0, 2, lenHolder, false))
			{
				pubMethod = new Asn1Integer();
				pubMethod.Decode(buffer, true, lenHolder.mValue);
			}
			else
				throw new Asn1MissingRequiredException(buffer);

			// pubLocation is untagged, so its tag is peeked and it reads the tag itself.
			if (!context.Expired())
			{
				pubLocation = new GeneralName();
				pubLocation.Decode(buffer, true, 0);
			}

		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int totalSize = 0;
			int len;

			// The buffer fills from the end, so the components are written last to first.
			if (pubLocation != null)
			{
				len = pubLocation.Encode(buffer, true);
				totalSize += len;
			}

			// pubMethod is required here; it is called without a null check.
			len = pubMethod.Encode(buffer, true);
			totalSize += len;

			if (explicitTagging)
				totalSize += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalSize);

			return totalSize;
		}

		public override bool Equals(object obj)
		{
			if (this == obj)
				return true;
			SinglePubInfo other = obj as SinglePubInfo;
			if (other == null)
				return false;
			if (pubMethod == null ? other.pubMethod != null : !pubMethod.Equals(other.pubMethod))
				return false;
			if (pubLocation == null ? other.pubLocation != null : !pubLocation.Equals(other.pubLocation))
				return false;
			return true;
		}

		public override int GetHashCode()
		{
			int result = 1;
			// With only pubMethod set, hashing to 9, the result is 31*1+9 = 40; an absent location
			// adds nothing.
			if (pubMethod != null)
				result = 31 * result + pubMethod.GetHashCode();
			if (pubLocation != null)
				result = 31 * result + pubLocation.GetHashCode();
			return result;
		}

		public override void Print(TextWriter _out, string _varName, int _level)
		{
			Indent(_out, _level); _out.WriteLine(_varName + " ::= {");
			if (pubMethod != null)
				pubMethod.Print(_out, nameof(pubMethod), _level + 1);
			if (pubLocation != null)
				pubLocation.Print(_out, nameof(pubLocation), _level + 1);
			Indent(_out, _level); _out.WriteLine("}");
		}
	}
}
