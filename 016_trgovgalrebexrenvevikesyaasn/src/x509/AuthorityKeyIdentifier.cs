/*
 * Holds three optional fields: a key identifier octet string, issuer GeneralNames and a serial
 * number. Each is carried under its own context-specific tag, [0], [1] and [2], inside a BER
 * SEQUENCE. Decode resets all fields through Init, then tries the tags in order and leaves
 * unmatched fields null. Encode writes the present fields in reverse order, each with its own tag
 * and length, and then the SEQUENCE header. Equals, GetHashCode and Print compare or skip nulls
 * field by field.
 */
using System;
using Com.Objsys.Asn1.Runtime;
using System.IO;

namespace tr.gov.galrebex.renvevik.esya.asn.x509
{
	public class AuthorityKeyIdentifier:Asn1Type
	{
		static AuthorityKeyIdentifier() {
			Com.Objsys.Asn1.Runtime.Asn1Type.SetKey2(_ImplicitValues._rtkey);
		}
	
		/// <summary>
		/// Each field is null when absent from the encoding. Any combination, including all three
		/// absent, decodes and encodes.
		/// </summary>
		public Asn1OctetString keyIdentifier;
		public GeneralNames authorityCertIssuer;
		public Asn1BigInteger authorityCertSerialNumber;


		
		public AuthorityKeyIdentifier()
		{
			this.Init();
		}
		
		public AuthorityKeyIdentifier(Asn1OctetString keyIdentifier_, GeneralNames authorityCertIssuer_, Asn1BigInteger authorityCertSerialNumber_)
		{
			this.keyIdentifier = keyIdentifier_;
			this.authorityCertIssuer = authorityCertIssuer_;
			this.authorityCertSerialNumber = authorityCertSerialNumber_;
		}
		
		public AuthorityKeyIdentifier(byte[] keyIdentifier_, GeneralNames authorityCertIssuer_, Asn1BigInteger authorityCertSerialNumber_)
		{
			this.keyIdentifier = new Asn1OctetString(keyIdentifier_);
			this.authorityCertIssuer = authorityCertIssuer_;
			this.authorityCertSerialNumber = authorityCertSerialNumber_;
		}
		
		
		public void  Init()
		{
			this.keyIdentifier = null;
			this.authorityCertIssuer = null;
			this.authorityCertSerialNumber = null;
		}
		
		/// <summary>
		/// Fields compare pairwise. A field that is null here must also be null in obj; otherwise
		/// the non-null side's Equals decides.
		/// </summary>
		public override bool Equals(System.Object obj)
		{
			if (this == obj)
				return true;
			if (!(obj is AuthorityKeyIdentifier))
				return false;
			AuthorityKeyIdentifier other = (AuthorityKeyIdentifier) obj;
			
			if (this.keyIdentifier == null)
			{
				if (other.keyIdentifier != null)
					return false;
			}
			else if (!((Asn1Type) this.keyIdentifier).Equals((Asn1Type) other.keyIdentifier))
				return false;
				
			
			if (this.authorityCertIssuer == null)
			{
				if (other.authorityCertIssuer != null)
					return false;
			}
			else if (!(this.authorityCertIssuer.Equals((Asn1Type) other.authorityCertIssuer)))
				return false;

			
			if (this.authorityCertSerialNumber == null)
			{
				if (other.authorityCertSerialNumber != null)
					return false;
			}
			else if (!((Asn1Type) this.authorityCertSerialNumber).Equals((Asn1Type) other.authorityCertSerialNumber))
				return false;
			return true;
		}
		
		
		/// <summary>
		/// Uses the same 31-multiplier combination as the other types. Absent fields add nothing,
		/// so an instance with no fields hashes to 1.
		/// </summary>
		public override int GetHashCode()
		{
			int result = 1;
			if (this.keyIdentifier != null)
				result = 31 * result + this.keyIdentifier.GetHashCode();
			if (this.authorityCertIssuer != null)
				result = 31 * result + this.authorityCertIssuer.GetHashCode();
			if (this.authorityCertSerialNumber != null)
				result = 31 * result + this.authorityCertSerialNumber.GetHashCode();
			return result;
		}
		
		
		public override void  Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			IntHolder lenHolder;
			int encodingLength = explicitTagging?MatchTag(buffer, Asn1Tag.SEQUENCE):implicitLength;
			this.Init();
			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, encodingLength);
			lenHolder = new IntHolder();
			// Class 128 is context-specific and form 0 is primitive, so this matches [0]. The
			// octet string is decoded with explicitTagging false because the [0] tag stands in
			// place of its own tag.
			if (context.MatchElemTag(128, 0, 0, lenHolder, true))
			{
				this.keyIdentifier = new Asn1OctetString();
				((Asn1Type) this.keyIdentifier).Decode(buffer, false, lenHolder.mValue);
			}
			// Form 32 marks a constructed encoding, as GeneralNames is itself a sequence; the [1]
			// tag likewise replaces its own tag.
			if (context.MatchElemTag(128, 32, 1, lenHolder, true))
			{
				// Records the byte position before decoding. This is used to check that
				// GeneralNames consumed exactly the length stated by the [1] header, unless that
				// length is reported as -9999.
				int tmpOffset = ((Asn1DecodeBuffer) buffer).ByteCount;
				this.authorityCertIssuer = new GeneralNames();
				this.authorityCertIssuer.Decode(buffer, false, lenHolder.mValue);
				if ((((Asn1DecodeBuffer) buffer).ByteCount - tmpOffset != lenHolder.mValue)
					&& (lenHolder.mValue != -9999))
				{
					throw new Asn1InvalidLengthException();
				}
			}
			// [2] in primitive form carries the serial number, with its INTEGER tag replaced.
			if (context.MatchElemTag(128, 0, 2, lenHolder,
				true))
			{
				this.authorityCertSerialNumber = new Asn1BigInteger();
				((Asn1Type) this.authorityCertSerialNumber).Decode(buffer, false, lenHolder.mValue);
			}
		}
		
		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int encodedByteCount = 0;
			int encodedLength;
			
			// Fields are written in reverse of their output order because the buffer is filled
			// from the end.
			if (this.authorityCertSerialNumber != null)
			{
				encodedLength = ((Asn1Type) this.authorityCertSerialNumber).Encode(buffer, false);
				// The context tag and length written here replace the INTEGER tag that was left
				// out by encoding with explicitTagging false.
				encodedLength += buffer.EncodeTagAndLength(128, 0, 2, encodedLength);
				encodedByteCount += encodedLength;
			}
			if (this.authorityCertIssuer != null)
			{
				encodedLength = this.authorityCertIssuer.Encode(buffer, false);
				encodedLength += buffer.EncodeTagAndLength(128, 32, 1, encodedLength);
				encodedByteCount += encodedLength;
			}
			if (this.keyIdentifier != null)
			{
				encodedLength = ((Asn1Type) this.keyIdentifier).Encode(buffer, false);
				// Adds tag and length in front of the content. For a 20-byte key identifier the
				// content is 20 bytes, and the tag plus a short-form length add 2, giving 22.
				encodedLength += buffer.EncodeTagAndLength(128, 0, 0, encodedLength);
				encodedByteCount += encodedLength;
			}
			if (explicitTagging)
			{
				encodedByteCount += buffer.EncodeTagAndLength(Com.Objsys.Asn1.Runtime.Asn1Tag.SEQUENCE, encodedByteCount);
			}
			return encodedByteCount;
		}
		
		
		public override void  Print(TextWriter _out, System.String _varName, int _level)
		{
			Indent(_out, _level);
			_out.WriteLine(_varName + " ::= {" );
			if (this.keyIdentifier != null)
			{
				((Asn1Type) this.keyIdentifier).Print(_out, "keyIdentifier", _level + 1);
			}
			if (this.authorityCertIssuer != null)
			{
				this.authorityCertIssuer.Print(_out, "authorityCertIssuer", _level + 1);
			}
			if (this.authorityCertSerialNumber != null)
			{
				((Asn1Type) this.authorityCertSerialNumber).Print(_out, "authorityCertSerialNumber", _level + 1);
			}
			Indent(_out, _level);
			_out.WriteLine("}");
		}
	}
}
