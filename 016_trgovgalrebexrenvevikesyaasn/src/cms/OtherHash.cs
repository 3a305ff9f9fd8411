/*
 * Represents a two-way CHOICE whose active alternative is recorded as a byte id: 1 for a bare
 * octet-string hash and 2 for an OtherHashAlgAndValue. Decode peeks at the next tag, rewinds, and
 * lets the matching alternative decode the whole element. Encode dispatches on the stored id and
 * writes the element with its own tag, adding nothing around it. Equals requires the same id and
 * equal elements, and ElemName supplies the label that Print uses.
 */
using System.IO;
using System.Collections;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.cms
{
	/// <summary>
	/// OtherHash CHOICE of RFC 5126: a SHA-1 hash or a hash with its algorithm.
	/// </summary>
	public class OtherHash : Asn1Choice
	{
		public const byte _SHA1HASH = 1;
		public const byte _OTHERHASH = 2;

		static OtherHash()
		{
			SetKey2(_cmsValues._rtkey);
		}

		public OtherHash()
		{
		}

		public OtherHash(byte choiceId_, Asn1Type element_)
		{
			SetElement(choiceId_, element_);
		}

		public void Set_sha1Hash(Asn1OctetString value)
		{
			SetElement(_SHA1HASH, value);
		}

		public void Set_otherHash(OtherHashAlgAndValue value)
		{
			SetElement(_OTHERHASH, value);
		}

		public override string ElemName
		{
			get
			{
				switch (choiceID)
				{
					case _SHA1HASH:
						return "sha1Hash";
					case _OTHERHASH:
						return "otherHash";
					default:
						return "_UNKNOWN";
				}
			}
		}

		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			// A CHOICE has no tag of its own: explicitTagging and implicitLength are not consulted,
			// and the tag read ahead here picks the alternative.
			Asn1Tag tag = new Asn1Tag();
			buffer.Mark();
			int len = buffer.DecodeTagAndLength(tag);

			// Universal primitive tag 4 (OCTET STRING) selects the first alternative. Reset
			// returns to the Mark so that the element's own Decode reads the tag again with
			// explicit tagging.
			if (tag.Equals(0, 0, 4))
			{
				buffer.Reset();
				Asn1OctetString obj = new Asn1OctetString();
				obj.Decode(buffer, true, len);
				SetElement(_SHA1HASH, obj);
				return;
			}

			// Here 32 is the constructed form and 16 is SEQUENCE, so any universal SEQUENCE is
			// taken as OtherHashAlgAndValue. A tag that matches neither branch falls through to
			// the throw.
			if (tag.Equals(0, 32, 16))
			{
				buffer.Reset();
				OtherHashAlgAndValue obj = new OtherHashAlgAndValue();
				obj.Decode(buffer, true, len);
				SetElement(_OTHERHASH, obj);
				return;
			}

			throw new Asn1InvalidChoiceOptionException(buffer, tag);
		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int len;
			// The default branch throws when no element has been set or when the id is neither 1
			// nor 2. The casts assume the stored element's type matches the id, which the generic
			// constructor does not check.
			switch (choiceID)
			{
				case _SHA1HASH:
					len = ((Asn1OctetString)GetElement()).Encode(buffer, true);
					return len;
				case _OTHERHASH:
					len = ((OtherHashAlgAndValue)GetElement()).Encode(buffer, true);
					return len;
				default:
					throw new Asn1InvalidChoiceOptionException();
			}
		}

		public override bool Equals(object obj)
		{
			if (this == obj)
				return true;
			OtherHash other = obj as OtherHash;
			if (other == null || choiceID != other.choiceID)
				return false;
			return element == null ? other.element == null : element.Equals(other.element);
		}

		public override int GetHashCode()
		{
			// Example: id 2 with a null element hashes to 31 * 2 = 62.
			return 31 * choiceID + (element == null ? 0 : element.GetHashCode());
		}

		public override void Print(TextWriter _out, string _varName, int _level)
		{
			Indent(_out, _level); _out.WriteLine(_varName + " ::= {");
			if (element != null)
				element.Print(_out, ElemName, _level + 1);
			Indent(_out, _level); _out.WriteLine("}");
		}
	}
}
