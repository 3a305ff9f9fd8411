/*
 * Identifies a certificate by a required OtherHash and an optional IssuerSerial, encoded as a
 * SEQUENCE. Decode peeks at the first tag to accept the hash in either its OCTET STRING or its
 * SEQUENCE form. It then reads the IssuerSerial only if a SEQUENCE tag follows. Encode writes
 * IssuerSerial first, when set, because the buffer fills back to front.
 */
using System;
using System.IO;

using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.cms
{
	public class OtherCertID : Asn1Type
	{
		public OtherHash otherCertHash;
		public IssuerSerial issuerSerial;
		
		static OtherCertID()
		{
			SetKey2(_etsi101733Values._rtkey);
		}
		
		public OtherCertID()
		{
			Init();
		}
		
		public OtherCertID(OtherHash otherCertHash_, IssuerSerial issuerSerial_)
		{
			otherCertHash = otherCertHash_;
			issuerSerial = issuerSerial_;
		}
		
		/// <summary>
		/// Leaves issuerSerial null, so the encoding omits it.
		/// </summary>
		public OtherCertID(OtherHash otherCertHash_)
		{
			otherCertHash = otherCertHash_;
		}

		public void  Init()
		{
			otherCertHash = null;
			issuerSerial = null;
		}
		
		public override void  Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			int totalLength = (explicitTagging)?MatchTag(buffer, Asn1Tag.SEQUENCE):implicitLength;
			Init();

			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, totalLength);
			IntHolder lenHolder = new IntHolder();
			
			if (!context.Expired())
			{
	 			Asn1Tag tag = buffer.PeekTag();
	 		
				// The hash is required: an empty sequence, or a first tag other than OCTET STRING
				// (universal 4) or constructed SEQUENCE (universal 16), throws
				// Asn1MissingRequiredException.
				if (tag.Equals((short) 0, (short) 0, (int) 4) || tag.Equals((short) 0, (short) 32, (int) 16))
				{
					otherCertHash = new OtherHash();
					otherCertHash.Decode(buffer, true, lenHolder.mValue);
				}
				else
				{
					throw new Asn1MissingRequiredException(buffer);
				}
			}
			else
			{
				throw new Asn1MissingRequiredException(buffer);
			}

			// With no matching SEQUENCE tag, issuerSerial stays null rather than failing, because
			// the field is optional.
			if (context.MatchElemTag((short) 0, (short) 32, (int) 16, lenHolder, false))
			{
				issuerSerial = new IssuerSerial();
				issuerSerial.Decode(buffer, true, lenHolder.mValue);
			}

			// An outer SEQUENCE of indefinite length ends with an end-of-contents tag, which is
			// read here.
			if (explicitTagging && totalLength == Asn1Status.INDEFLEN)
			{
				MatchTag(buffer, Asn1Tag.EOC);
			}
		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int _bytes = 0;
			int encodedLength = 0;
			
			if (issuerSerial != null)
			{
				_bytes = issuerSerial.Encode(buffer, true);
				encodedLength += _bytes;
			}
			
			// otherCertHash is required and must be non-null.
			_bytes = otherCertHash.Encode(buffer, true);
			encodedLength += _bytes;
			
			if (explicitTagging)
			{
				encodedLength += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, encodedLength);
			}
			
			return encodedLength;
		}

		public override void  Print(TextWriter _out, string _varName, int _level)
		{
			Indent(_out, _level);
			_out.WriteLine(_varName + " ::= {");
			
			if (otherCertHash != null)
			{
				otherCertHash.Print(_out, "otherCertHash", _level + 1);
			}
			
			if (issuerSerial != null)
			{
				issuerSerial.Print(_out, "issuerSerial", _level + 1);
			}
			Indent(_out, _level);
			_out.WriteLine("}");
		}
	}
}
