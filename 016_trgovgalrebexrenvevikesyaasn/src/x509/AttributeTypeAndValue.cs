/*
 * Holds one attribute as an object identifier paired with an open-type value, and converts it to
 * and from a BER SEQUENCE. Decode clears both fields through Init. It then requires the identifier
 * first and some further element after it, and throws when either is missing. Encode writes the
 * two fields in reverse because the buffer is filled from the end, then adds the SEQUENCE header.
 * Equals, GetHashCode and Print all treat a null field as absent.
 */
using System;
using Com.Objsys.Asn1.Runtime;
using System.IO;

namespace tr.gov.galrebex.renvevik.esya.asn.x509
{
	public class AttributeTypeAndValue : Asn1Type
	{
		static AttributeTypeAndValue() {
			Com.Objsys.Asn1.Runtime.Asn1Type.SetKey2(_ExplicitValues._rtkey);
		}
	
		public Asn1ObjectIdentifier type;
		public Asn1OpenType value_;


		
		public AttributeTypeAndValue()
		{
			this.Init();
		}
		
		public AttributeTypeAndValue(Asn1ObjectIdentifier type_, Asn1OpenType value__)
		{
			this.type = type_;
			this.value_ = value__;
		}
		
		public AttributeTypeAndValue(int[] type_, Asn1OpenType value__)
		{
			this.type = new Asn1ObjectIdentifier(type_);
			this.value_ = value__;
		}
		
		
		public void  Init()
		{
			this.type = null;
			this.value_ = null;
		}
		
		/// <summary>
		/// Two instances are equal when each field is null on both sides or equal by that field's
		/// own Equals; a field that is null on only one side gives false.
		/// </summary>
		public override bool Equals(System.Object obj)
		{
			if (this == obj)
				return true;
			if (!(obj is AttributeTypeAndValue))
				return false;
			AttributeTypeAndValue other = (AttributeTypeAndValue) obj;
			
			if (this.type == null)
			{
				if (other.type != null)
					return false;
			}
			else if (!((Asn1Type) this.type).Equals((Asn1Type) other.type))
				return false;
			
			if (this.value_ == null)
			{
				if (other.value_ != null)
					return false;
			}
			else if (!((Asn1Type) this.value_).Equals((Asn1Type) other.value_))
				return false;
			return true;
		}
		
		/// <summary>
		/// Combines the field hashes with the multiplier 31 and skips null fields. With both fields
		/// null the result stays 1, which agrees with Equals treating two such instances as equal.
		/// </summary>
		public override int GetHashCode()
		{
			int result = 1;
			if (this.type != null)
				result = 31 * result + this.type.GetHashCode();
			if (this.value_ != null)
				result = 31 * result + this.value_.GetHashCode();
			return result;
		}
		
		public override void  Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			// With explicit tagging the SEQUENCE tag is read here and its length is used;
			// otherwise the caller has already consumed the tag and supplies the length.
			int tlvByteCount = explicitTagging?MatchTag(buffer, Asn1Tag.SEQUENCE):implicitLength;
			this.Init();
			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, tlvByteCount);
			IntHolder lenHolder = new IntHolder();
			// Universal class, primitive form, tag number 6 is OBJECT IDENTIFIER. The identifier
			// is mandatory, so a different first element aborts with Asn1MissingRequiredException.
			if (context.MatchElemTag(0, 0, 6, lenHolder, false))
			{
				this.type = new Asn1ObjectIdentifier();
				((Asn1Type) this.type).Decode(buffer, true, lenHolder.mValue);
			}
			else
			{
				throw new Asn1MissingRequiredException(buffer);
			}
			// Whatever element follows the identifier inside the sequence is taken as the value
			// and decoded as an open type, without a tag check here; an empty remainder means the
			// value is missing.
			if(!context.Expired())
			{
				this.value_ = new Asn1OpenType();
				((Asn1Type) this.value_).Decode(buffer, true, 0);
			}
			else
			{
				throw new Asn1MissingRequiredException(buffer);
			}
		}
		
		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int encodedByteCount = 0;
			int encodedLength;
			
			// Both fields must be set before encoding. The value is encoded before the type
			// because the buffer grows from the end, so type appears first in the output.
			encodedLength = ((Asn1Type) this.value_).Encode(buffer, true);
			encodedByteCount += encodedLength;
			encodedLength = ((Asn1Type) this.type).Encode(buffer, true);
			encodedByteCount += encodedLength;
			if (explicitTagging)
			{
				// The header covers the summed length of both fields. For example, 5 bytes of
				// identifier plus 7 of value gives a header for 12 content bytes, so 14 bytes are
				// written in total.
				encodedByteCount += buffer.EncodeTagAndLength(Com.Objsys.Asn1.Runtime.Asn1Tag.SEQUENCE, encodedByteCount);
			}
			return encodedByteCount;
		}
		
		
		public override void  Print(TextWriter _out, System.String _varName, int _level)
		{
			Indent(_out, _level);
			_out.WriteLine(_varName + " ::= {" );
			if (this.type != null)
			{
				((Asn1Type) this.type).Print(_out, "type", _level + 1);
			}
			if (this.value_ != null)
			{
				((Asn1Type) this.value_).Print(_out, "value", _level + 1);
			}
			Indent(_out, _level);
			_out.WriteLine("}");
		}
	}
}
