/*
 * Represents an RFC 3125 CommitmentRule: one required SelectedCommitmentTypes followed by up to
 * six optional parts. Each optional part is wrapped in its own explicit context tag, [0] to [5].
 * Decode walks the content once in tag order and leaves any absent part null. Encode writes only
 * the non-null parts, from last to first, because the buffer fills from its end. Equals,
 * GetHashCode and Print treat a null part as absent.
 */
using System.IO;
using System.Collections;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.signaturepolicies
{
	/// <summary>
	/// CommitmentRule of RFC 3125: the selected commitment types and the rules that go with them.
	/// </summary>
	public class CommitmentRule : Asn1Type
	{
		public SelectedCommitmentTypes selCommitmentTypes;
		/// <summary>
		/// Every field after selCommitmentTypes is optional. A null value means the part is absent,
		/// and Encode and Print skip it.
		/// </summary>
		public SignerAndVerifierRules signerAndVeriferRules;  // optional
		public SigningCertTrustCondition signingCertTrustCondition;  // optional
		public TimestampTrustCondition timeStampTrustCondition;  // optional
		public AttributeTrustCondition attributeTrustCondition;  // optional
		public AlgorithmConstraintSet algorithmConstraintSet;  // optional
		public SignPolExtensions signPolExtensions;  // optional

		static CommitmentRule()
		{
			SetKey2(_signaturepoliciesValues._rtkey);
		}

		public CommitmentRule()
		{
			Init();
		}

		/// <summary>
		/// Stores the given references as they are. Pass null for any optional part to leave it out
		/// of the encoding.
		/// </summary>
		public CommitmentRule(SelectedCommitmentTypes selCommitmentTypes_, SignerAndVerifierRules signerAndVeriferRules_, SigningCertTrustCondition signingCertTrustCondition_, TimestampTrustCondition timeStampTrustCondition_, AttributeTrustCondition attributeTrustCondition_, AlgorithmConstraintSet algorithmConstraintSet_, SignPolExtensions signPolExtensions_)
		{
			selCommitmentTypes = selCommitmentTypes_;
			signerAndVeriferRules = signerAndVeriferRules_;
			signingCertTrustCondition = signingCertTrustCondition_;
			timeStampTrustCondition = timeStampTrustCondition_;
			attributeTrustCondition = attributeTrustCondition_;
			algorithmConstraintSet = algorithmConstraintSet_;
			signPolExtensions = signPolExtensions_;
		}

		/// <summary>
		/// Sets only the required part, so every optional field keeps its default null.
		/// </summary>
		public CommitmentRule(SelectedCommitmentTypes selCommitmentTypes_)
		{
			selCommitmentTypes = selCommitmentTypes_;
		}

		public void Init()
		{
			selCommitmentTypes = null;
			signerAndVeriferRules = null;
			signingCertTrustCondition = null;
			timeStampTrustCondition = null;
			attributeTrustCondition = null;
			algorithmConstraintSet = null;
			signPolExtensions = null;
		}

		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			int len = explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;

			Init();

			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, len);
			IntHolder lenHolder = new IntHolder();

			// The required first component is an untagged SEQUENCE. Without it, decoding stops
			// with Asn1MissingRequiredException.
			if (context.MatchElemTag(0, 32, 16, lenHolder, false))
			{
				selCommitmentTypes = new SelectedCommitmentTypes();
				selCommitmentTypes.Decode(buffer, true, lenHolder.mValue);
			}
			else
				throw new Asn1MissingRequiredException(buffer);

			// Each optional part sits inside a context-specific (0x80) constructed (0x20) wrapper.
			// Each tag is tried once, in ascending order, so once [2] has matched, a later [1] is
			// not looked for. An absent tag leaves its field null and raises no error.
			if (context.MatchElemTag(0x80, 0x20, 0, lenHolder, true))
			{
				signerAndVeriferRules = new SignerAndVerifierRules();
				signerAndVeriferRules.Decode(buffer, true, lenHolder.mValue);
				// When the wrapper length comes back as -9999, end-of-contents octets follow the
				// inner value. They belong to the wrapper and are consumed here, before the next
				// tag is matched.
				if (lenHolder.mValue == -9999)
					MatchTag(buffer, Asn1Tag.EOC);
			}

			if (context.MatchElemTag(0x80, 0x20, 1, lenHolder, true))
			{
				signingCertTrustCondition = new SigningCertTrustCondition();
				signingCertTrustCondition.Decode(buffer, true, lenHolder.mValue);
				if (lenHolder.mValue == -9999)
					MatchTag(buffer, Asn1Tag.EOC);
			}

			if (context.MatchElemTag(0x80, 0x20, 2, lenHolder, true))
			{
				timeStampTrustCondition = new TimestampTrustCondition();
				timeStampTrustCondition.Decode(buffer, true, lenHolder.mValue);
				if (lenHolder.mValue == -9999)
					MatchTag(buffer, Asn1Tag.EOC);
			}

			if (context.MatchElemTag(0x80, 0x20, 3, lenHolder, true))
			{
				attributeTrustCondition = new AttributeTrustCondition();
				attributeTrustCondition.Decode(buffer, true, lenHolder.mValue);
				if (lenHolder.mValue == -9999)
					MatchTag(buffer, Asn1Tag.EOC);
			}

			if (context.MatchElemTag(0x80, 0x20, 4, lenHolder, true))
			{
				algorithmConstraintSet = new AlgorithmConstraintSet();
				algorithmConstraintSet.Decode(buffer, true, lenHolder.mValue);
				if (lenHolder.mValue == -9999)
					MatchTag(buffer, Asn1Tag.EOC);
			}

			if (context.MatchElemTag(0x80, 0x20, 5, lenHolder, true))
			{
				signPolExtensions = new SignPolExtensions();
				signPolExtensions.Decode(buffer, true, lenHolder.mValue);
				if (lenHolder.mValue == -9999)
					MatchTag(buffer, Asn1Tag.EOC);
			}

		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			// selCommitmentTypes must be non-null, while each optional part is written only when
			// it is set.
			int totalSize = 0;
			int len;

			// The buffer fills from the end, so the components are written last to first.
			if (signPolExtensions != null)
			{
				// The inner value writes its own tag and length first, and the [5] wrapper is then
				// added in front. For an inner encoding of 10 bytes, the wrapper adds tag byte
				// 0xA5 and one length byte, for 12 in total.
				len = signPolExtensions.Encode(buffer, true);
				len += buffer.EncodeTagAndLength(0x80, 0x20, 5, len);
				totalSize += len;
			}

			if (algorithmConstraintSet != null)
			{
				len = algorithmConstraintSet.Encode(buffer, true);
				len += buffer.EncodeTagAndLength(0x80, 0x20, 4, len);
				totalSize += len;
			}

			if (attributeTrustCondition != null)
			{
				len = attributeTrustCondition.Encode(buffer, true);
				len += buffer.EncodeTagAndLength(0x80, 0x20, 3, len);
				totalSize += len;
			}

			if (timeStampTrustCondition != null)
			{
				len = timeStampTrustCondition.Encode(buffer, true);
				len += buffer.EncodeTagAndLength(0x80, 0x20, 2, len);
				totalSize += len;
			}

			if (signingCertTrustCondition != null)
			{
				len = signingCertTrustCondition.Encode(buffer, true);
				len += buffer.EncodeTagAndLength(0x80, 0x20, 1, len);
				totalSize += len;
			}

			if (signerAndVeriferRules != null)
			{
				len = signerAndVeriferRules.Encode(buffer, true);
				len += buffer.EncodeTagAndLength(0x80, 0x20, 0, len);
				totalSize += len;
			}

			// Written last so that it comes first in the output, which is where Decode expects it.
			len = selCommitmentTypes.Encode(buffer, true);
			totalSize += len;

			// The SEQUENCE header covers the sum of all components written above, wrappers
			// included.
			if (explicitTagging)
				totalSize += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalSize);

			return totalSize;
		}

		public override bool Equals(object obj)
		{
			if (this == obj)
				return true;
			CommitmentRule other = obj as CommitmentRule;
			if (other == null)
				return false;
			// Parts are compared in pairs, and two nulls count as equal. Two rules are therefore
			// equal only if the same optional parts are absent and every present part compares
			// equal.
			if (selCommitmentTypes == null ? other.selCommitmentTypes != null : !selCommitmentTypes.Equals(other.selCommitmentTypes))
				return false;
			if (signerAndVeriferRules == null ? other.signerAndVeriferRules != null : !signerAndVeriferRules.Equals(other.signerAndVeriferRules))
				return false;
			if (signingCertTrustCondition == null ? other.signingCertTrustCondition != null : !signingCertTrustCondition.Equals(other.signingCertTrustCondition))
				return false;
			if (timeStampTrustCondition == null ? other.timeStampTrustCondition != null : !timeStampTrustCondition.Equals(other.timeStampTrustCondition))
				return false;
			if (attributeTrustCondition == null ? other.attributeTrustCondition != null : !attributeTrustCondition.Equals(other.attributeTrustCondition))
				return false;
			if (algorithmConstraintSet == null ? other.algorithmConstraintSet != null : !algorithmConstraintSet.Equals(other.algorithmConstraintSet))
				return false;
			if (signPolExtensions == null ? other.signPolExtensions != null : !signPolExtensions.Equals(other.signPolExtensions))
				return false;
			return true;
		}

		public override int GetHashCode()
		{
			int result = 1;
			// Each present part folds in as result = 31*result + hash, and absent parts are
			// skipped. With only selCommitmentTypes (hash 4) and signPolExtensions (hash 9) set,
			// the result is 31*(31+4)+9 = 1094.
			if (selCommitmentTypes != null)
				result = 31 * result + selCommitmentTypes.GetHashCode();
			if (signerAndVeriferRules != null)
				result = 31 * result + signerAndVeriferRules.GetHashCode();
			if (signingCertTrustCondition != null)
				result = 31 * result + signingCertTrustCondition.GetHashCode();
			if (timeStampTrustCondition != null)
				result = 31 * result + timeStampTrustCondition.GetHashCode();
			if (attributeTrustCondition != null)
				result = 31 * result + attributeTrustCondition.GetHashCode();
			if (algorithmConstraintSet != null)
				result = 31 * result + algorithmConstraintSet.GetHashCode();
			if (signPolExtensions != null)
				result = 31 * result + signPolExtensions.GetHashCode();
			return result;
		}

		public override void Print(TextWriter _out, string _varName, int _level)
		{
			Indent(_out, _level); _out.WriteLine(_varName + " ::= {");
			// Each present part is printed one level deeper under its field name, so nested types
			// indent further.
			if (selCommitmentTypes != null)
				selCommitmentTypes.Print(_out, nameof(selCommitmentTypes), _level + 1);
			if (signerAndVeriferRules != null)
				signerAndVeriferRules.Print(_out, nameof(signerAndVeriferRules), _level + 1);
			if (signingCertTrustCondition != null)
				signingCertTrustCondition.Print(_out, nameof(signingCertTrustCondition), _level + 1);
			if (timeStampTrustCondition != null)
				timeStampTrustCondition.Print(_out, nameof(timeStampTrustCondition), _level + 1);
			if (attributeTrustCondition != null)
				attributeTrustCondition.Print(_out, nameof(attributeTrustCondition), _level + 1);
			if (algorithmConstraintSet != null)
				algorithmConstraintSet.Print(_out, nameof(algorithmConstraintSet), _level + 1);
			if (signPolExtensions != null)
				signPolExtensions.Print(_out, nameof(signPolExtensions), _level + 1);
			Indent(_out, _level); _out.WriteLine("}");
		}
	}
}
