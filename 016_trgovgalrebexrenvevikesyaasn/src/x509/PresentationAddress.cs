/*
 * Decodes and encodes a SEQUENCE whose parts are each wrapped in an explicit constructed context
 * tag: optional selectors under [0], [1] and [2], and a required address set under [3]. Decode
 * tries each tag once, in that order, so the parts must arrive sorted by tag, and a missing [3]
 * throws. Encode writes [3] first and then any present selectors from [2] down to [0], which puts
 * them in tag order in the output.
 */
using System.IO;
using System.Collections;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.x509
{
	/// <summary>
	/// PresentationAddress of X.520 (explicit tags): three optional selectors and a non-empty SET OF
	/// network addresses.
	/// </summary>
	public class PresentationAddress : Asn1Type
	{
		public Asn1OctetString pSelector;  // optional
		public Asn1OctetString sSelector;  // optional
		public Asn1OctetString tSelector;  // optional
		/// <summary>
		/// Required; Encode uses it without a check, so it must be set before encoding.
		/// </summary>
		public PresentationAddress_nAddresses nAddresses;

		static PresentationAddress()
		{
			SetKey2(_ExplicitValues._rtkey);
		}

		public PresentationAddress()
		{
			Init();
		}

		public PresentationAddress(Asn1OctetString pSelector_, Asn1OctetString sSelector_, Asn1OctetString tSelector_, PresentationAddress_nAddresses nAddresses_)
		{
			pSelector = pSelector_;
			sSelector = sSelector_;
			tSelector = tSelector_;
			nAddresses = nAddresses_;
		}

		/// <summary>
		/// Leaves all three selectors null, so Encode emits only the [3] part.
		/// </summary>
		public PresentationAddress(PresentationAddress_nAddresses nAddresses_)
		{
			nAddresses = nAddresses_;
		}

		public void Init()
		{
			pSelector = null;
			sSelector = null;
			tSelector = null;
			nAddresses = null;
		}

		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			int len = explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;

			// Clears all four fields first, so selectors absent from the input stay null even on a
			// reused instance.
			Init();

			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, len);
			IntHolder lenHolder = new IntHolder();

			// 0x80 | 0x20 is a context-specific constructed tag; if [0] is not next, the selector
			// stays null and the next tag is tried. The inner value reads its own OCTET STRING tag
			// because the tagging is explicit.
			if (context.MatchElemTag(0x80, 0x20, 0, lenHolder, true))
			{
				pSelector = new Asn1OctetString();
				pSelector.Decode(buffer, true, lenHolder.mValue);
				// When the matcher leaves -9999 in lenHolder, an EOC tag is matched after the
				// inner value to end the wrapper.
				if (lenHolder.mValue == -9999)
					MatchTag(buffer, Asn1Tag.EOC);
			}

			if (context.MatchElemTag(0x80, 0x20, 1, lenHolder, true))
			{
				sSelector = new Asn1OctetString();
				sSelector.Decode(buffer, true, lenHolder.mValue);
				if (lenHolder.mValue == -9999)
					MatchTag(buffer, Asn1Tag.EOC);
			}

			if (context.MatchElemTag(0x80, 0x20, 2, lenHolder, true))
			{
				tSelector = new Asn1OctetString();
				tSelector.Decode(buffer, true, lenHolder.mValue);
				if (lenHolder.mValue == -9999)
					MatchTag(buffer, Asn1Tag.EOC);
			}

			// The [3] part is required: if the selectors are followed by anything else, or by
			// nothing, Decode throws.
			if (context.MatchElemTag(0x80, 0x20, 3, lenHolder, true))
			{
				nAddresses = new PresentationAddress_nAddresses();
				nAddresses.Decode(buffer, true, lenHolder.mValue);
				if (lenHolder.mValue == -9999)
					MatchTag(buffer, Asn1Tag.EOC);
			}
			else
				throw new Asn1MissingRequiredException(buffer);

		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int totalSize = 0;
			int len;

			// The buffer fills from the end, so the components are written last to first.
			len = nAddresses.Encode(buffer, true);
			// The wrapper takes the inner size as its length; for example, a 10-byte address set
			// gets a 2-byte [3] header, so 12 is added in total.
			len += buffer.EncodeTagAndLength(0x80, 0x20, 3, len);
			totalSize += len;

			if (tSelector != null)
			{
				len = tSelector.Encode(buffer, true);
				len += buffer.EncodeTagAndLength(0x80, 0x20, 2, len);
				totalSize += len;
			}

			if (sSelector != null)
			{
				len = sSelector.Encode(buffer, true);
				len += buffer.EncodeTagAndLength(0x80, 0x20, 1, len);
				totalSize += len;
			}

			if (pSelector != null)
			{
				len = pSelector.Encode(buffer, true);
				len += buffer.EncodeTagAndLength(0x80, 0x20, 0, len);
				totalSize += len;
			}

			// The SEQUENCE header is added only with explicit tagging, around the summed size of
			// all parts.
			if (explicitTagging)
				totalSize += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalSize);

			return totalSize;
		}

		/// <summary>
		/// Compares the four fields in order, where null matches only null.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (this == obj)
				return true;
			PresentationAddress other = obj as PresentationAddress;
			if (other == null)
				return false;
			if (pSelector == null ? other.pSelector != null : !pSelector.Equals(other.pSelector))
				return false;
			if (sSelector == null ? other.sSelector != null : !sSelector.Equals(other.sSelector))
				return false;
			if (tSelector == null ? other.tSelector != null : !tSelector.Equals(other.tSelector))
				return false;
			if (nAddresses == null ? other.nAddresses != null : !nAddresses.Equals(other.nAddresses))
				return false;
			return true;
		}

		public override int GetHashCode()
		{
			// Null fields are skipped, so absent selectors do not change the hash.
			int result = 1;
			if (pSelector != null)
				result = 31 * result + pSelector.GetHashCode();
			if (sSelector != null)
				result = 31 * result + sSelector.GetHashCode();
			if (tSelector != null)
				result = 31 * result + tSelector.GetHashCode();
			if (nAddresses != null)
				result = 31 * result + nAddresses.GetHashCode();
			return result;
		}

		/// <summary>
		/// Prints each present part one level deeper, between braces at the caller's level.
		/// </summary>
		public override void Print(TextWriter _out, string _varName, int _level)
		{
			Indent(_out, _level); _out.WriteLine(_varName + " ::= {");
			if (pSelector != null)
				pSelector.Print(_out, nameof(pSelector), _level + 1);
			if (sSelector != null)
				sSelector.Print(_out, nameof(sSelector), _level + 1);
			if (tSelector != null)
				tSelector.Print(_out, nameof(tSelector), _level + 1);
			if (nAddresses != null)
				nAddresses.Print(_out, nameof(nAddresses), _level + 1);
			Indent(_out, _level); _out.WriteLine("}");
		}
	}
}
