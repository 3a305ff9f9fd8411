/*
 * Represents a time-stamp accuracy as a SEQUENCE of three optional integers: seconds with its
 * universal tag, millis under implicit [0], and micros under implicit [1]. Decode takes each one
 * only if its tag comes next, so they must appear in that order. It checks that millis and micros
 * lie in 1..999 and used exactly their declared length. Encode repeats the range check before
 * writing and emits micros, millis and seconds in that order into the backward-filling buffer.
 */
using System.IO;
using System.Collections;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.pkixtsp
{
	/// <summary>
	/// Accuracy of RFC 3161: optional seconds, and millis and micros in 1..999 under implicit [0] and [1].
	/// </summary>
	public class Accuracy : Asn1Type
	{
		/// <summary>
		/// null means absent on the wire. All three may be null, which gives an empty SEQUENCE.
		/// </summary>
		public Asn1Integer seconds;  // optional
		public Asn1Integer millis;  // optional
		public Asn1Integer micros;  // optional

		static Accuracy()
		{
			SetKey2(_pkixtspValues._rtkey);
		}

		public Accuracy()
		{
			Init();
		}

		public Accuracy(Asn1Integer seconds_, Asn1Integer millis_, Asn1Integer micros_)
		{
			seconds = seconds_;
			millis = millis_;
			micros = micros_;
		}

		public void Init()
		{
			seconds = null;
			millis = null;
			micros = null;
		}

		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			int len = explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;

			Init();

			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, len);
			IntHolder lenHolder = new IntHolder();

			// There is no else branch: a missing seconds leaves the field null, and decoding moves
			// on to the context tags.
			if (context.MatchElemTag(0, 0, 2, lenHolder, false))
			{
				seconds = new Asn1Integer();
				seconds.Decode(buffer, true, lenHolder.mValue);
			}

			// Implicit [0] replaces the INTEGER tag, so millis decodes only its body, with
			// explicit tagging off.
			if (context.MatchElemTag(0x80, 0x00, 0, lenHolder, true))
			{
				int startBC = buffer.ByteCount;
				millis = new Asn1Integer();
				millis.Decode(buffer, false, lenHolder.mValue);
				// Compares the bytes consumed with the declared length, skipping the check when
				// that length is -9999.
				if (buffer.ByteCount - startBC != lenHolder.mValue && lenHolder.mValue != -9999)
					throw new Asn1InvalidLengthException();
				// Values 0 and 1000 are both rejected. For example, a value of 1000 throws a
				// constraint violation naming millis.
				if (millis.mValue < 1 || millis.mValue > 999)
					throw new Asn1ConsVioException(nameof(millis), millis.mValue);
			}

			if (context.MatchElemTag(0x80, 0x00, 1, lenHolder, true))
			{
				int startBC = buffer.ByteCount;
				micros = new Asn1Integer();
				micros.Decode(buffer, false, lenHolder.mValue);
				if (buffer.ByteCount - startBC != lenHolder.mValue && lenHolder.mValue != -9999)
					throw new Asn1InvalidLengthException();
				if (micros.mValue < 1 || micros.mValue > 999)
					throw new Asn1ConsVioException(nameof(micros), micros.mValue);
			}

		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int totalSize = 0;
			int len;

			// The buffer fills from the end, so the components are written last to first.
			if (micros != null)
			{
				// The same 1..999 range is enforced before writing, and only fields that are
				// present are checked.
				if (micros.mValue < 1 || micros.mValue > 999)
					throw new Asn1ConsVioException(nameof(micros), micros.mValue);
				len = micros.Encode(buffer, false);
				// For micros = 500, the body is 2 bytes (0x01F4) and the [1] header adds 2, so len
				// is 4.
				len += buffer.EncodeTagAndLength(0x80, 0x00, 1, len);
				totalSize += len;
			}

			if (millis != null)
			{
				if (millis.mValue < 1 || millis.mValue > 999)
					throw new Asn1ConsVioException(nameof(millis), millis.mValue);
				len = millis.Encode(buffer, false);
				len += buffer.EncodeTagAndLength(0x80, 0x00, 0, len);
				totalSize += len;
			}

			if (seconds != null)
			{
				len = seconds.Encode(buffer, true);
				totalSize += len;
			}

			// With all fields null, totalSize is 0, and the header alone encodes a 2-byte empty
			// SEQUENCE.
			if (explicitTagging)
				totalSize += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalSize);

			return totalSize;
		}

		public override bool Equals(object obj)
		{
			if (this == obj)
				return true;
			Accuracy other = obj as Accuracy;
			if (other == null)
				return false;
			if (seconds == null ? other.seconds != null : !seconds.Equals(other.seconds))
				return false;
			if (millis == null ? other.millis != null : !millis.Equals(other.millis))
				return false;
			if (micros == null ? other.micros != null : !micros.Equals(other.micros))
				return false;
			return true;
		}

		public override int GetHashCode()
		{
			// Only non-null fields are folded in, each as 31 times the running result plus its
			// hash.
			int result = 1;
			if (seconds != null)
				result = 31 * result + seconds.GetHashCode();
			if (millis != null)
				result = 31 * result + millis.GetHashCode();
			if (micros != null)
				result = 31 * result + micros.GetHashCode();
			return result;
		}

		public override void Print(TextWriter _out, string _varName, int _level)
		{
			Indent(_out, _level); _out.WriteLine(_varName + " ::= {");
			if (seconds != null)
				seconds.Print(_out, nameof(seconds), _level + 1);
			if (millis != null)
				millis.Print(_out, nameof(millis), _level + 1);
			if (micros != null)
				micros.Print(_out, nameof(micros), _level + 1);
			Indent(_out, _level); _out.WriteLine("}");
		}
	}
}
