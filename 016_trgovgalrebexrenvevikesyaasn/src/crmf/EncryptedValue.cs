/*
 * Holds an encrypted value: five optional context-tagged fields describing algorithms, a key and a
 * hint, then a required BIT STRING holding the encrypted bytes. Decode clears all fields and tries
 * the tags [0] to [4] in order. It then requires the untagged BIT STRING. Encode writes encValue
 * first and intendedAlg last, because the buffer fills back to front, and adds the SEQUENCE header
 * only with explicit tagging.
 */
using Com.Objsys.Asn1.Runtime;
using System.IO;
using tr.gov.galrebex.renvevik.esya.asn.x509;

namespace tr.gov.galrebex.renvevik.esya.asn.crmf
{
	/// <remarks>
	/// ASN.1 Specification:
	/// intendedAlg   [0] AlgorithmIdentifier  OPTIONAL,
	/// symmAlg       [1] AlgorithmIdentifier  OPTIONAL,
	/// encSymmKey    [2] BIT STRING           OPTIONAL,
	/// keyAlg        [3] AlgorithmIdentifier  OPTIONAL,
	/// valueHint     [4] OCTET STRING         OPTIONAL,
	/// encValue       BIT STRING
	/// </remarks>
	public class EncryptedValue : Asn1Type
	{
		static EncryptedValue()
		{
			SetKey2(_crmfValues._rtkey);
		}

		public AlgorithmIdentifier intendedAlg;

		public AlgorithmIdentifier symmAlg;

		public Asn1BitString encSymmKey;

		public AlgorithmIdentifier keyAlg;

		public Asn1OctetString valueHint;

		/// <summary>
		/// The only required field; both Encode and the Decode check depend on it, and Encode calls
		/// it without a null check.
		/// </summary>
		public Asn1BitString encValue;

		public EncryptedValue()
		{
			Init();
		}

		public EncryptedValue(AlgorithmIdentifier intendedAlg_,  AlgorithmIdentifier symmAlg_,  Asn1BitString encSymmKey_,  AlgorithmIdentifier keyAlg_,  Asn1OctetString valueHint_,  Asn1BitString encValue_)
		{
			intendedAlg = intendedAlg_;
			symmAlg = symmAlg_;
			encSymmKey = encSymmKey_;
			keyAlg = keyAlg_;
			valueHint = valueHint_;
			encValue = encValue_;
		}

		/// <summary>
		/// The other five fields keep their default null, so only encValue is encoded.
		/// </summary>
		public EncryptedValue(Asn1BitString encValue_)
		{
			encValue = encValue_;
		}

		/// <summary>
		/// Wraps the raw hint bytes in a new Asn1OctetString; the other arguments are stored as
		/// given.
		/// </summary>
		public EncryptedValue(AlgorithmIdentifier intendedAlg_,  AlgorithmIdentifier symmAlg_,  Asn1BitString encSymmKey_,  AlgorithmIdentifier keyAlg_,  byte[] valueHint_,  Asn1BitString encValue_)
		{
			intendedAlg = intendedAlg_;
			symmAlg = symmAlg_;
			encSymmKey = encSymmKey_;
			keyAlg = keyAlg_;
			valueHint = new Asn1OctetString(valueHint_);
			encValue = encValue_;
		}

		/// <summary>
		/// Decode calls this first so that optional fields from an earlier decode are not left
		/// behind.
		/// </summary>
		public void Init()
		{
			intendedAlg = null;
			symmAlg = null;
			encSymmKey = null;
			keyAlg = null;
			valueHint = null;
			encValue = null;
		}

		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			// Explicit tagging reads the SEQUENCE header here; otherwise the caller passes the
			// content length in.
			int totalLength = explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;

			Init();
			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, totalLength);
			IntHolder lengthHolder = new IntHolder();
			// [0] with constructed form 32; the algorithm is read without its own tag, and its
			// consumed bytes must match the header length unless that length is -9999.
			if (context.MatchElemTag(128, 32, 0, lengthHolder, true))
			{
				int startLength = buffer.ByteCount;
				intendedAlg = new AlgorithmIdentifier();
				intendedAlg.Decode(buffer, false, lengthHolder.mValue);
				if (((buffer.ByteCount - startLength) != lengthHolder.mValue) && (lengthHolder.mValue !=  -9999))
				{
					throw new Asn1InvalidLengthException();
				}
			}
			if (context.MatchElemTag(128, 32, 1, lengthHolder, true))
			{
				int startLength = buffer.ByteCount;
				symmAlg = new AlgorithmIdentifier();
				symmAlg.Decode(buffer, false, lengthHolder.mValue);
				if (((buffer.ByteCount - startLength) != lengthHolder.mValue) && (lengthHolder.mValue !=  -9999))
				{
					throw new Asn1InvalidLengthException();
				}
			}
			// encSymmKey is primitive [2]; unlike the bit strings in CertTemplate, it gets the
			// consumed-length check.
			if (context.MatchElemTag(128, 0, 2, lengthHolder, true))
			{
				int startLength = buffer.ByteCount;
				encSymmKey = new Asn1BitString();
				encSymmKey.Decode(buffer, false, lengthHolder.mValue);
				if (((buffer.ByteCount - startLength) != lengthHolder.mValue) && (lengthHolder.mValue !=  -9999))
				{
					throw new Asn1InvalidLengthException();
				}
			}
			if (context.MatchElemTag(128, 32, 3, lengthHolder, true))
			{
				int startLength = buffer.ByteCount;
				keyAlg = new AlgorithmIdentifier();
				keyAlg.Decode(buffer, false, lengthHolder.mValue);
				if (((buffer.ByteCount - startLength) != lengthHolder.mValue) && (lengthHolder.mValue !=  -9999))
				{
					throw new Asn1InvalidLengthException();
				}
			}
			// valueHint is primitive [4] OCTET STRING content.
			if (context.MatchElemTag(128, 0, 4, lengthHolder, true))
			{
				int startLength = buffer.ByteCount;
				valueHint = new Asn1OctetString();
				valueHint.Decode(buffer, false, lengthHolder.mValue);
				if (((buffer.ByteCount - startLength) != lengthHolder.mValue) && (lengthHolder.mValue !=  -9999))
				{
					throw new Asn1InvalidLengthException();
				}
			}
			// encValue carries no context tag: universal primitive tag 3 is BIT STRING, read with
			// its own tag (explicitTagging true), and its absence throws
			// Asn1MissingRequiredException.
			if (context.MatchElemTag(0, 0, 3, lengthHolder, false))
			{
				encValue = new Asn1BitString();
				encValue.Decode(buffer, true, lengthHolder.mValue);
			}
			else
			{
				throw new Asn1MissingRequiredException(buffer);
			}
		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int totalLength = 0;
			int componentLength;

			// As the last component, encValue is encoded first. Example: one content byte with 0
			// unused bits gives 03 02 00 plus that byte, 4 bytes; the explicit header 30 04 brings
			// the total to 6.
			componentLength = encValue.Encode(buffer, true);
			totalLength = totalLength + componentLength;

			// Each optional field writes its content, then its context tag and length, in
			// descending tag order, so the output reads [0] to [4].
			if (valueHint != null)
			{
				componentLength = valueHint.Encode(buffer, false);
				componentLength += buffer.EncodeTagAndLength(128, 0, 4, componentLength);
				totalLength = totalLength + componentLength;
			};

			if (keyAlg != null)
			{
				componentLength = keyAlg.Encode(buffer, false);
				componentLength += buffer.EncodeTagAndLength(128, 32, 3, componentLength);
				totalLength = totalLength + componentLength;
			}

			if (encSymmKey != null)
			{
				componentLength = encSymmKey.Encode(buffer, false);
				componentLength += buffer.EncodeTagAndLength(128, 0, 2, componentLength);
				totalLength = totalLength + componentLength;
			};
			if (symmAlg != null)
			{
				componentLength = symmAlg.Encode(buffer, false);
				componentLength += buffer.EncodeTagAndLength(128, 32, 1, componentLength);
				totalLength = totalLength + componentLength;
			}
			if (intendedAlg != null)
			{
				componentLength = intendedAlg.Encode(buffer, false);
				componentLength += buffer.EncodeTagAndLength(128, 32, 0, componentLength);
				totalLength = totalLength + componentLength;
			}

			if (explicitTagging)
			{
				totalLength += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalLength);
			}

			return totalLength;
		}

		/// <summary>
		/// Writes a header line, each set field one level deeper, then a closing line at the
		/// starting level.
		/// </summary>
		public override void Print(TextWriter _out, string _varName, int _level)
		{
			Indent(_out, _level);
			_out.WriteLine(_varName + ja.jd.A());
			if (intendedAlg != null)
			{
				intendedAlg.Print(_out, ja.jd.fA(), _level + 1);
			}
			if (symmAlg != null)
			{
				symmAlg.Print(_out, ja.jd.fa(), _level + 1);
			}
			if (encSymmKey != null)
			{
				encSymmKey.Print(_out, ja.jd.fB(), _level + 1);
			}
			if (keyAlg != null)
			{
				keyAlg.Print(_out, ja.jd.fb(), _level + 1);
			}
			if (valueHint != null)
			{
				valueHint.Print(_out, ja.jd.fC(), _level + 1);
			}
			if (encValue != null)
			{
				encValue.Print(_out, ja.jd.fc(), _level + 1);
			}
			Indent(_out, _level);
			_out.WriteLine(ja.jd.b());
		}
	}
}
