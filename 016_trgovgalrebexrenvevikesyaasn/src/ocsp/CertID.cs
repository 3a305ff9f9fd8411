/*
 * Represents the identifier of a certificate in OCSP as a SEQUENCE of four required parts: a hash
 * algorithm, two octet-string hashes and a big-integer serial number. Decode matches each
 * component's universal tag in order and throws on the first one that is missing. Encode writes
 * the parts last to first and prefixes the SEQUENCE header when explicitTagging is set. The two
 * hashes share tag 4, so only their order tells them apart.
 */
using System.IO;
using System.Collections;
using Com.Objsys.Asn1.Runtime;
using tr.gov.galrebex.renvevik.esya.asn.x509;

namespace tr.gov.galrebex.renvevik.esya.asn.ocsp
{
	/// <summary>
	/// CertID of RFC 6960: the hash algorithm, the hashes of the issuer's name and key, and the serial number.
	/// </summary>
	public class CertID : Asn1Type
	{
		/// <summary>
		/// All four fields are required on the wire. Encode calls each one without a null check, so
		/// all must be set before encoding.
		/// </summary>
		public AlgorithmIdentifier hashAlgorithm;
		public Asn1OctetString issuerNameHash;
		public Asn1OctetString issuerKeyHash;
		public Asn1BigInteger serialNumber;

		static CertID()
		{
			SetKey2(_ocspValues._rtkey);
		}

		public CertID()
		{
			Init();
		}

		public CertID(AlgorithmIdentifier hashAlgorithm_, Asn1OctetString issuerNameHash_, Asn1OctetString issuerKeyHash_, Asn1BigInteger serialNumber_)
		{
			hashAlgorithm = hashAlgorithm_;
			issuerNameHash = issuerNameHash_;
			issuerKeyHash = issuerKeyHash_;
			serialNumber = serialNumber_;
		}

		public void Init()
		{
			hashAlgorithm = null;
			issuerNameHash = null;
			issuerKeyHash = null;
			serialNumber = null;
		}

		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			// This is the content length, either from the SEQUENCE header read here or passed by a
			// caller that has already read an implicit tag.
			int len = explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;

			Init();

			// The context is built with this SEQUENCE's length. The MatchElemTag calls below read
			// its components one after another and fill lenHolder with each content length.
			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, len);
			IntHolder lenHolder = new IntHolder();

			if (context.MatchElemTag(0, 32, 16, lenHolder, false))
			{
				hashAlgorithm = new AlgorithmIdentifier();
				hashAlgorithm.Decode(buffer, true, lenHolder.mValue);
			}
			else
				throw new Asn1MissingRequiredException(buffer);

			// Universal tag 4 is OCTET STRING, and the first one found is taken as the issuer name
			// hash.
			if (context.MatchElemTag(0, 0, 4, lenHolder, false))
			{
				issuerNameHash = new Asn1OctetString();
				issuerNameHash.Decode(buffer, true, lenHolder.mValue);
			}
			else
				throw new Asn1MissingRequiredException(buffer);

			// The second OCTET STRING is taken as the key hash. Because both tags match, swapping
			// these two blocks would silently swap the hashes.
			if (context.MatchElemTag(0, 0, 4, lenHolder, false))
			{
				issuerKeyHash = new Asn1OctetString();
				issuerKeyHash.Decode(buffer, true, lenHolder.mValue);
			}
			else
				throw new Asn1MissingRequiredException(buffer);

			// Universal tag 2 (INTEGER) is read into an Asn1BigInteger.
			if (context.MatchElemTag(0, 0, 2, lenHolder, false))
			{
				serialNumber = new Asn1BigInteger();
				serialNumber.Decode(buffer, true, lenHolder.mValue);
			}
			else
				throw new Asn1MissingRequiredException(buffer);

		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int totalSize = 0;
			int len;

			// The buffer fills from the end, so the components are written last to first.
			len = serialNumber.Encode(buffer, true);
			totalSize += len;

			len = issuerKeyHash.Encode(buffer, true);
			totalSize += len;

			len = issuerNameHash.Encode(buffer, true);
			totalSize += len;

			// hashAlgorithm is written last, so it ends up first in the output.
			len = hashAlgorithm.Encode(buffer, true);
			totalSize += len;

			if (explicitTagging)
				totalSize += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalSize);

			return totalSize;
		}

		public override bool Equals(object obj)
		{
			if (this == obj)
				return true;
			CertID other = obj as CertID;
			if (other == null)
				return false;
			if (hashAlgorithm == null ? other.hashAlgorithm != null : !hashAlgorithm.Equals(other.hashAlgorithm))
				return false;
			if (issuerNameHash == null ? other.issuerNameHash != null : !issuerNameHash.Equals(other.issuerNameHash))
				return false;
			if (issuerKeyHash == null ? other.issuerKeyHash != null : !issuerKeyHash.Equals(other.issuerKeyHash))
				return false;
			if (serialNumber == null ? other.serialNumber != null : !serialNumber.Equals(other.serialNumber))
				return false;
			return true;
		}

		public override int GetHashCode()
		{
			// Each non-null field is folded in as 31 times the running result plus its hash. For
			// example, with only hashAlgorithm set to hash h, the result is 31 + h.
			int result = 1;
			if (hashAlgorithm != null)
				result = 31 * result + hashAlgorithm.GetHashCode();
			if (issuerNameHash != null)
				result = 31 * result + issuerNameHash.GetHashCode();
			if (issuerKeyHash != null)
				result = 31 * result + issuerKeyHash.GetHashCode();
			if (serialNumber != null)
				result = 31 * result + serialNumber.GetHashCode();
			return result;
		}

		public override void Print(TextWriter _out, string _varName, int _level)
		{
			// Prints a `name ::= {` line, each non-null field one level deeper, then a closing
			// brace.
			Indent(_out, _level); _out.WriteLine(_varName + " ::= {");
			if (hashAlgorithm != null)
				hashAlgorithm.Print(_out, nameof(hashAlgorithm), _level + 1);
			if (issuerNameHash != null)
				issuerNameHash.Print(_out, nameof(issuerNameHash), _level + 1);
			if (issuerKeyHash != null)
				issuerKeyHash.Print(_out, nameof(issuerKeyHash), _level + 1);
			if (serialNumber != null)
				serialNumber.Print(_out, nameof(serialNumber), _level + 1);
			Indent(_out, _level); _out.WriteLine("}");
		}
	}
}
