/*
 * Represents an RFC 3125 DeltaTime as a SEQUENCE of four required INTEGERs: seconds, minutes,
 * hours and days. All four share the same universal tag, so Decode and Encode map values to fields
 * by position alone. Decode fills the fields in order and throws if any is missing. Encode writes
 * them in reverse into the buffer, which fills from its end, so the output order matches Decode.
 */
using System.IO;
using System.Collections;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.signaturepolicies
{
	/// <summary>
	/// DeltaTime of RFC 3125.
	/// </summary>
	public class DeltaTime : Asn1Type
	{
		public Asn1Integer deltaSeconds;
		public Asn1Integer deltaMinutes;
		public Asn1Integer deltaHours;
		public Asn1Integer deltaDays;

		static DeltaTime()
		{
			SetKey2(_signaturepoliciesValues._rtkey);
		}

		public DeltaTime()
		{
			Init();
		}

		public DeltaTime(Asn1Integer deltaSeconds_, Asn1Integer deltaMinutes_, Asn1Integer deltaHours_, Asn1Integer deltaDays_)
		{
			deltaSeconds = deltaSeconds_;
			deltaMinutes = deltaMinutes_;
			deltaHours = deltaHours_;
			deltaDays = deltaDays_;
		}

		public void Init()
		{
			deltaSeconds = null;
			deltaMinutes = null;
			deltaHours = null;
			deltaDays = null;
		}

		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			int len = explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;

			Init();

			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, len);
			IntHolder lenHolder = new IntHolder();

			// Every component has the universal INTEGER tag (class 0, primitive, number 2). The
			// first match therefore goes to deltaSeconds, the second to deltaMinutes, and so on. A
			// missing one throws.
			if (context.MatchElemTag(0, 0, 2, lenHolder, false))
			{
				deltaSeconds = new Asn1Integer();
				deltaSeconds.Decode(buffer, true, lenHolder.mValue);
			}
			else
				throw new Asn1MissingRequiredException(buffer);

			if (context.MatchElemTag(0, 0, 2, lenHolder, false))
			{
				deltaMinutes = new Asn1Integer();
				deltaMinutes.Decode(buffer, true, lenHolder.mValue);
			}
			else
				throw new Asn1MissingRequiredException(buffer);

			if (context.MatchElemTag(0, 0, 2, lenHolder, false))
			{
				deltaHours = new Asn1Integer();
				deltaHours.Decode(buffer, true, lenHolder.mValue);
			}
			else
				throw new Asn1MissingRequiredException(buffer);

			if (context.MatchElemTag(0, 0, 2, lenHolder, false))
			{
				deltaDays = new Asn1Integer();
				deltaDays.Decode(buffer, true, lenHolder.mValue);
			}
			else
				throw new Asn1MissingRequiredException(buffer);

		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			// All four fields must be set, because a null one throws on its Encode call. Days is
			// written first so that seconds ends up first in the output. Swapping two of these
			// calls would swap those fields on the next decode.
			int totalSize = 0;
			int len;

			// The buffer fills from the end, so the components are written last to first.
			len = deltaDays.Encode(buffer, true);
			totalSize += len;

			len = deltaHours.Encode(buffer, true);
			totalSize += len;

			len = deltaMinutes.Encode(buffer, true);
			totalSize += len;

			len = deltaSeconds.Encode(buffer, true);
			totalSize += len;

			if (explicitTagging)
				totalSize += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalSize);

			return totalSize;
		}

		public override bool Equals(object obj)
		{
			if (this == obj)
				return true;
			DeltaTime other = obj as DeltaTime;
			if (other == null)
				return false;
			// Each pair is compared null-safely, and all four must match for equality.
			if (deltaSeconds == null ? other.deltaSeconds != null : !deltaSeconds.Equals(other.deltaSeconds))
				return false;
			if (deltaMinutes == null ? other.deltaMinutes != null : !deltaMinutes.Equals(other.deltaMinutes))
				return false;
			if (deltaHours == null ? other.deltaHours != null : !deltaHours.Equals(other.deltaHours))
				return false;
			if (deltaDays == null ? other.deltaDays != null : !deltaDays.Equals(other.deltaDays))
				return false;
			return true;
		}

		public override int GetHashCode()
		{
			int result = 1;
			// Null fields add nothing to the hash. With hashes 1, 2, 3 and 4 the result is
			// ((((31+1)*31+2)*31+3)*31+4) = 955,825.
			if (deltaSeconds != null)
				result = 31 * result + deltaSeconds.GetHashCode();
			if (deltaMinutes != null)
				result = 31 * result + deltaMinutes.GetHashCode();
			if (deltaHours != null)
				result = 31 * result + deltaHours.GetHashCode();
			if (deltaDays != null)
				result = 31 * result + deltaDays.GetHashCode();
			return result;
		}

		public override void Print(TextWriter _out, string _varName, int _level)
		{
			Indent(_out, _level); _out.WriteLine(_varName + " ::= {");
			// Null fields are left out of the printed block.
			if (deltaSeconds != null)
				deltaSeconds.Print(_out, nameof(deltaSeconds), _level + 1);
			if (deltaMinutes != null)
				deltaMinutes.Print(_out, nameof(deltaMinutes), _level + 1);
			if (deltaHours != null)
				deltaHours.Print(_out, nameof(deltaHours), _level + 1);
			if (deltaDays != null)
				deltaDays.Print(_out, nameof(deltaDays), _level + 1);
			Indent(_out, _level); _out.WriteLine("}");
		}
	}
}
