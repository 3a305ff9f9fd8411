/*
 * Holds elliptic-curve domain parameters as an ASN.1 SEQUENCE of version, fieldID, curve, base
 * point, order and an optional cofactor, and converts it to and from BER with the Asn1Type
 * runtime. Decode reads the components in that order, each checked by its tag. Encode writes them
 * back to front because the buffer fills from its end. Equals, GetHashCode and Print go field by
 * field and skip null fields.
 */
using System.IO;
using System.Collections;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.algorithms
{
	/// <summary>
	/// ECParameters of RFC 3279; the base point (ECPoint) is an OCTET STRING.
	/// </summary>
	public class ECParameters : Asn1Type
	{
		public ECPVer version;
		public FieldID fieldID;
		public Curve curve;
		public Asn1OctetString base_;
		public Asn1BigInteger order;
		/// <summary>
		/// Null when absent: Decode leaves it null, and Encode then writes nothing for it.
		/// </summary>
		public Asn1BigInteger cofactor;  // optional

		static ECParameters()
		{
			// Registers the module key from _algorithmsValues with the runtime once, before the
			// type is first used.
			SetKey2(_algorithmsValues._rtkey);
		}

		public ECParameters()
		{
			Init();
		}

		public ECParameters(ECPVer version_, FieldID fieldID_, Curve curve_, Asn1OctetString base__, Asn1BigInteger order_, Asn1BigInteger cofactor_)
		{
			version = version_;
			fieldID = fieldID_;
			curve = curve_;
			base_ = base__;
			order = order_;
			cofactor = cofactor_;
		}

		/// <summary>
		/// Leaves cofactor null, so the encoding carries no cofactor.
		/// </summary>
		public ECParameters(ECPVer version_, FieldID fieldID_, Curve curve_, Asn1OctetString base__, Asn1BigInteger order_)
		{
			version = version_;
			fieldID = fieldID_;
			curve = curve_;
			base_ = base__;
			order = order_;
		}

		/// <summary>
		/// Decode calls this first, so no field from an earlier decode survives.
		/// </summary>
		public void Init()
		{
			version = null;
			fieldID = null;
			curve = null;
			base_ = null;
			order = null;
			cofactor = null;
		}

		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			// With explicit tagging, the SEQUENCE tag is read here and its length used; otherwise
			// the caller has read an implicit tag and passes the length in.
			int len = explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;

			Init();

			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, len);
			IntHolder lenHolder = new IntHolder();

			// Each required component must come next with its universal tag, or
			// Asn1MissingRequiredException is thrown. Version and order use 2 (INTEGER), fieldID
			// and curve use constructed 16 (SEQUENCE), and base uses 4 (OCTET STRING).
			if (context.MatchElemTag(0, 0, 2, lenHolder, false))
			{
				version = new ECPVer();
				version.Decode(buffer, true, lenHolder.mValue);
			}
			else
				throw new Asn1MissingRequiredException(buffer);

			if (context.MatchElemTag(0, 32, 16, lenHolder, false))
			{
				fieldID = new FieldID();
				fieldID.Decode(buffer, true, lenHolder.mValue);
			}
			else
				throw new Asn1MissingRequiredException(buffer);

			if (context.MatchElemTag(0, 32, 16, lenHolder, false))
			{
				curve = new Curve();
				curve.Decode(buffer, true, lenHolder.mValue);
			}
			else
				throw new Asn1MissingRequiredException(buffer);

			if (context.MatchElemTag(0, 0, 4, lenHolder, false))
			{
				base_ = new Asn1OctetString();
				base_.Decode(buffer, true, lenHolder.mValue);
			}
			else
				throw new Asn1MissingRequiredException(buffer);

			if (context.MatchElemTag(0, 0, 2, lenHolder, false))
			{
				order = new Asn1BigInteger();
				order.Decode(buffer, true, lenHolder.mValue);
			}
			else
				throw new Asn1MissingRequiredException(buffer);

			// When the next element is not an INTEGER, cofactor stays null and no exception is
			// raised.
			if (context.MatchElemTag(0, 0, 2, lenHolder, false))
			{
				cofactor = new Asn1BigInteger();
				cofactor.Decode(buffer, true, lenHolder.mValue);
			}

		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int totalSize = 0;
			int len;

			// The buffer fills from the end, so the components are written last to first.
			if (cofactor != null)
			{
				len = cofactor.Encode(buffer, true);
				totalSize += len;
			}

			// The required fields are used without null checks, so encoding with any of them null
			// throws NullReferenceException.
			len = order.Encode(buffer, true);
			totalSize += len;

			len = base_.Encode(buffer, true);
			totalSize += len;

			len = curve.Encode(buffer, true);
			totalSize += len;

			len = fieldID.Encode(buffer, true);
			totalSize += len;

			len = version.Encode(buffer, true);
			totalSize += len;

			if (explicitTagging)
				totalSize += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalSize);

			return totalSize;
		}

		public override bool Equals(object obj)
		{
			if (this == obj)
				return true;
			ECParameters other = obj as ECParameters;
			if (other == null)
				return false;
			if (version == null ? other.version != null : !version.Equals(other.version))
				return false;
			if (fieldID == null ? other.fieldID != null : !fieldID.Equals(other.fieldID))
				return false;
			if (curve == null ? other.curve != null : !curve.Equals(other.curve))
				return false;
			if (base_ == null ? other.base_ != null : !base_.Equals(other.base_))
				return false;
			if (order == null ? other.order != null : !order.Equals(other.order))
				return false;
			if (cofactor == null ? other.cofactor != null : !cofactor.Equals(other.cofactor))
				return false;
			return true;
		}

		public override int GetHashCode()
		{
			// Null fields are skipped, so with only version set (hash h) the result is 31 + h;
			// equal objects skip the same nulls and hash alike.
			int result = 1;
			if (version != null)
				result = 31 * result + version.GetHashCode();
			if (fieldID != null)
				result = 31 * result + fieldID.GetHashCode();
			if (curve != null)
				result = 31 * result + curve.GetHashCode();
			if (base_ != null)
				result = 31 * result + base_.GetHashCode();
			if (order != null)
				result = 31 * result + order.GetHashCode();
			if (cofactor != null)
				result = 31 * result + cofactor.GetHashCode();
			return result;
		}

		public override void Print(TextWriter _out, string _varName, int _level)
		{
			Indent(_out, _level); _out.WriteLine(_varName + " ::= {");
			if (version != null)
				version.Print(_out, nameof(version), _level + 1);
			if (fieldID != null)
				fieldID.Print(_out, nameof(fieldID), _level + 1);
			if (curve != null)
				curve.Print(_out, nameof(curve), _level + 1);
			if (base_ != null)
				base_.Print(_out, nameof(base_), _level + 1);
			if (order != null)
				order.Print(_out, nameof(order), _level + 1);
			if (cofactor != null)
				cofactor.Print(_out, nameof(cofactor), _level + 1);
			Indent(_out, _level); _out.WriteLine("}");
		}
	}
}
