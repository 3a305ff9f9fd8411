/*
 * Holds a pair of required PrintableStrings, type and value, and converts them to and from a BER
 * SEQUENCE. Type must be 1 to 8 characters long and value 1 to 128. Decode clears the fields,
 * expects the two strings in that order and checks each length right after reading it. Encode
 * checks and writes value first and type second because the buffer is filled from the end. Equals,
 * GetHashCode and Print handle null fields as absent.
 */
using System;
using Com.Objsys.Asn1.Runtime;
using System.IO;

namespace tr.gov.galrebex.renvevik.esya.asn.x509
{
	public class BuiltInDomainDefinedAttribute:Asn1Type
	{
		static BuiltInDomainDefinedAttribute() {
			Com.Objsys.Asn1.Runtime.Asn1Type.SetKey2(_ExplicitValues._rtkey);
		}
	
		/// <summary>
		/// Both fields are required in the encoding. They are null only before Decode or when null
		/// is passed in, and Encode needs both set.
		/// </summary>
		public Asn1PrintableString type;
		public Asn1PrintableString value_;


		
		public BuiltInDomainDefinedAttribute()
		{
			this.Init();
		}
		
		public BuiltInDomainDefinedAttribute(Asn1PrintableString type_, Asn1PrintableString value__)
		{
			this.type = type_;
			this.value_ = value__;
		}
		
		public BuiltInDomainDefinedAttribute(System.String type_, System.String value__)
		{
			this.type = new Asn1PrintableString(type_);
			this.value_ = new Asn1PrintableString(value__);
		}
		
		
		public void  Init()
		{
			this.type = null;
			this.value_ = null;
		}
		
		public override bool Equals(System.Object obj)
		{
			if (this == obj)
				return true;
			if (!(obj is BuiltInDomainDefinedAttribute))
				return false;
			BuiltInDomainDefinedAttribute other = (BuiltInDomainDefinedAttribute) obj;
			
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
		/// Combines the two string hashes with multiplier 31, skipping nulls, so two instances that
		/// Equals accepts hash alike.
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
			IntHolder lenHolder;
			int encodingLength = explicitTagging?MatchTag(buffer, Asn1Tag.SEQUENCE):implicitLength;
			
			this.Init();
			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, encodingLength);
			lenHolder = new IntHolder();
			// Universal tag 19 is PrintableString; a first element with any other tag means type
			// is missing.
			if (context.MatchElemTag(0, 0, 19, lenHolder, false))
			{
				this.type = new Asn1PrintableString();
				((Asn1Type) this.type).Decode(buffer, true, lenHolder.mValue);
				// A length outside 1..8 is rejected; for example, an empty string or one of 9
				// characters throws Asn1ConsVioException.
				if(this.type.Length < 1 || this.type.Length > 8)
					throw new Asn1ConsVioException("BuiltInDomainDefinedAttribute.type PrintableString(SIZE(1.." + 8 + "))", this.type.Length);
			}
			else
			{
				throw new Asn1MissingRequiredException(buffer);
			}
			// The second element must also carry tag 19; it is matched against what remains after
			// type.
			if (context.MatchElemTag(0, 0, 19, lenHolder, false))
			{
				this.value_ = new Asn1PrintableString();
				((Asn1Type) this.value_).Decode(buffer, true, lenHolder.mValue);
				// The value limit is 128, so 128 characters pass and 129 throw.
				if(this.value_.Length < 1 || this.value_.Length > 128)
					throw new Asn1ConsVioException("BuiltInDomainDefinedAttribute.value_ PrintableString(SIZE(1.." + 128 + "))", this.value_.Length);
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
			
			// The same size checks run on encode, so an instance built by hand with an
			// out-of-range string cannot be written.
			if(this.value_.Length < 1 || this.value_.Length > 128)
				throw new Asn1ConsVioException("BuiltInDomainDefinedAttribute.value_ PrintableString(SIZE(1.." + 128 + "))", this.value_.Length);
			encodedLength = ((Asn1Type) this.value_).Encode(buffer, true);
			encodedByteCount += encodedLength;
			if(this.type.Length < 1 || this.type.Length > 8)
				throw new Asn1ConsVioException("BuiltInDomainDefinedAttribute.type PrintableString(SIZE(1.." + 8 + "))", this.type.Length);
			encodedLength = ((Asn1Type) this.type).Encode(buffer, true);
			encodedByteCount += encodedLength;
			if (explicitTagging)
			{
				encodedByteCount += buffer.EncodeTagAndLength(Com.Objsys.Asn1.Runtime.Asn1Tag.SEQUENCE, encodedByteCount);
			}
			return encodedByteCount;
		}
		
		
		/// <summary>
		/// Prints each present field one level deeper inside braces; the value field is labelled
		/// "value".
		/// </summary>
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
