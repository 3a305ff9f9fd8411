/*
 * Represents an RFC 3125 SignerAndVerifierRules as a SEQUENCE of two required parts, SignerRules
 * followed by VerifierRules. Decode reads them in that order and throws if either is missing.
 * Encode writes them in reverse because the buffer fills from its end. Equals, GetHashCode and
 * Print handle null fields without failing.
 */
using System.IO;
using System.Collections;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.signaturepolicies
{
	/// <summary>
	/// SignerAndVerifierRules of RFC 3125.
	/// </summary>
	public class SignerAndVerifierRules : Asn1Type
	{
		public SignerRules signerRules;
		public VerifierRules verifierRules;

		static SignerAndVerifierRules()
		{
			SetKey2(_signaturepoliciesValues._rtkey);
		}

		public SignerAndVerifierRules()
		{
			Init();
		}

		public SignerAndVerifierRules(SignerRules signerRules_, VerifierRules verifierRules_)
		{
			signerRules = signerRules_;
			verifierRules = verifierRules_;
		}

		public void Init()
		{
			signerRules = null;
			verifierRules = null;
		}

		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			int len = explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;

			Init();

			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, len);
			IntHolder lenHolder = new IntHolder();

			// Both parts carry the same universal SEQUENCE tag, so position decides which is
			// which. The first SEQUENCE becomes signerRules and the second becomes verifierRules.
			if (context.MatchElemTag(0, 32, 16, lenHolder, false))
			{
				signerRules = new SignerRules();
				signerRules.Decode(buffer, true, lenHolder.mValue);
			}
			else
				throw new Asn1MissingRequiredException(buffer);

			if (context.MatchElemTag(0, 32, 16, lenHolder, false))
			{
				verifierRules = new VerifierRules();
				verifierRules.Decode(buffer, true, lenHolder.mValue);
			}
			else
				throw new Asn1MissingRequiredException(buffer);

		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			// Both fields must be set before encoding, because a null one throws.
			int totalSize = 0;
			int len;

			// The buffer fills from the end, so the components are written last to first.
			len = verifierRules.Encode(buffer, true);
			totalSize += len;

			len = signerRules.Encode(buffer, true);
			totalSize += len;

			if (explicitTagging)
				totalSize += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalSize);

			return totalSize;
		}

		public override bool Equals(object obj)
		{
			if (this == obj)
				return true;
			SignerAndVerifierRules other = obj as SignerAndVerifierRules;
			if (other == null)
				return false;
			if (signerRules == null ? other.signerRules != null : !signerRules.Equals(other.signerRules))
				return false;
			if (verifierRules == null ? other.verifierRules != null : !verifierRules.Equals(other.verifierRules))
				return false;
			return true;
		}

		public override int GetHashCode()
		{
			int result = 1;
			// A null field contributes nothing, so an instance with neither field set hashes to 1.
			if (signerRules != null)
				result = 31 * result + signerRules.GetHashCode();
			if (verifierRules != null)
				result = 31 * result + verifierRules.GetHashCode();
			return result;
		}

		public override void Print(TextWriter _out, string _varName, int _level)
		{
			Indent(_out, _level); _out.WriteLine(_varName + " ::= {");
			if (signerRules != null)
				signerRules.Print(_out, nameof(signerRules), _level + 1);
			if (verifierRules != null)
				verifierRules.Print(_out, nameof(verifierRules), _level + 1);
			Indent(_out, _level); _out.WriteLine("}");
		}
	}
}
