/*
 * Represents one bag of a PKCS #12 store: an object identifier naming the bag kind, the bag's
 * value kept as an undecoded open type under context tag [0], and an optional attribute set.
 * Decode reads these in order and throws if the identifier or the value is missing. It leaves the
 * attributes null when no SET follows. Encode writes the attributes, then the wrapped value, then
 * the identifier, because the buffer fills from the end.
 */
using System.IO;
using System.Collections;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.pkcs12
{
	/// <summary>
	/// SafeBag of RFC 7292; bagValue is kept as an open type.
	/// </summary>
	public class SafeBag : Asn1Type
	{
		public Asn1ObjectIdentifier bagId;
		/// <summary>
		/// Holds the raw inner encoding, whose meaning depends on bagId. This class does not
		/// interpret it.
		/// </summary>
		public Asn1OpenType bagValue;
		public _SetOfPKCS12Attribute bagAttributes;  // optional

		static SafeBag()
		{
			SetKey2(_pkcs12Values._rtkey);
		}

		public SafeBag()
		{
			Init();
		}

		public SafeBag(Asn1ObjectIdentifier bagId_, Asn1OpenType bagValue_, _SetOfPKCS12Attribute bagAttributes_)
		{
			bagId = bagId_;
			bagValue = bagValue_;
			bagAttributes = bagAttributes_;
		}

		public SafeBag(Asn1ObjectIdentifier bagId_, Asn1OpenType bagValue_)
		{
			bagId = bagId_;
			bagValue = bagValue_;
		}

		public void Init()
		{
			bagId = null;
			bagValue = null;
			bagAttributes = null;
		}

		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			int len = explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;

			Init();

			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, len);
			IntHolder lenHolder = new IntHolder();

			// Universal tag 6 is OBJECT IDENTIFIER.
			if (context.MatchElemTag(0, 0, 6, lenHolder, false))
			{
				bagId = new Asn1ObjectIdentifier();
				bagId.Decode(buffer, true, lenHolder.mValue);
			}
			else
				throw new Asn1MissingRequiredException(buffer);

			// The value sits inside a constructed [0] wrapper, and the open type is decoded from
			// the wrapper's content.
			if (context.MatchElemTag(0x80, 0x20, 0, lenHolder, true))
			{
				bagValue = new Asn1OpenType();
				bagValue.Decode(buffer, true, lenHolder.mValue);
				// When the length is -9999, the wrapper ends with an end-of-contents tag, which
				// must be read off before the attributes.
				if (lenHolder.mValue == -9999)
					MatchTag(buffer, Asn1Tag.EOC);
			}
			else
				throw new Asn1MissingRequiredException(buffer);

			// Universal constructed tag 17 is SET. If anything else or nothing follows,
			// bagAttributes stays null with no error.
			if (context.MatchElemTag(0, 32, 17, lenHolder, false))
			{
				bagAttributes = new _SetOfPKCS12Attribute();
				bagAttributes.Decode(buffer, true, lenHolder.mValue);
			}

		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int totalSize = 0;
			int len;

			// The buffer fills from the end, so the components are written last to first.
			if (bagAttributes != null)
			{
				len = bagAttributes.Encode(buffer, true);
				totalSize += len;
			}

			len = bagValue.Encode(buffer, true);
			// The [0] wrapper header is added here, so bagValue must hold only the bare inner
			// encoding.
			len += buffer.EncodeTagAndLength(0x80, 0x20, 0, len);
			totalSize += len;

			len = bagId.Encode(buffer, true);
			totalSize += len;

			// With explicitTagging false, only the component bytes are returned, and the caller
			// supplies the tag.
			if (explicitTagging)
				totalSize += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalSize);

			return totalSize;
		}

		public override bool Equals(object obj)
		{
			if (this == obj)
				return true;
			SafeBag other = obj as SafeBag;
			if (other == null)
				return false;
			if (bagId == null ? other.bagId != null : !bagId.Equals(other.bagId))
				return false;
			if (bagValue == null ? other.bagValue != null : !bagValue.Equals(other.bagValue))
				return false;
			if (bagAttributes == null ? other.bagAttributes != null : !bagAttributes.Equals(other.bagAttributes))
				return false;
			return true;
		}

		public override int GetHashCode()
		{
			int result = 1;
			if (bagId != null)
				result = 31 * result + bagId.GetHashCode();
			if (bagValue != null)
				result = 31 * result + bagValue.GetHashCode();
			if (bagAttributes != null)
				result = 31 * result + bagAttributes.GetHashCode();
			return result;
		}

		public override void Print(TextWriter _out, string _varName, int _level)
		{
			Indent(_out, _level); _out.WriteLine(_varName + " ::= {");
			if (bagId != null)
				bagId.Print(_out, nameof(bagId), _level + 1);
			if (bagValue != null)
				bagValue.Print(_out, nameof(bagValue), _level + 1);
			if (bagAttributes != null)
				bagAttributes.Print(_out, nameof(bagAttributes), _level + 1);
			Indent(_out, _level); _out.WriteLine("}");
		}
	}
}
