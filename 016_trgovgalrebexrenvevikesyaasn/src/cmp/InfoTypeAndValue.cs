/*
 * Models a SEQUENCE made of an object identifier and an optional value of any type, with BER
 * decode, encode and text printing. Decode requires the identifier first and throws if the first
 * element is not a universal OBJECT IDENTIFIER. Whatever remains in the SEQUENCE after that is
 * decoded as the open-type value. Encode writes the value before the identifier because the buffer
 * grows toward its front, so the bytes come out as identifier then value.
 */
using Com.Objsys.Asn1.Runtime;
using System.IO;

namespace tr.gov.galrebex.renvevik.esya.asn.cmp
{
	public class InfoTypeAndValue : Asn1Type
	{
		public Asn1ObjectIdentifier infoType;

		public Asn1OpenType infoValue;

		static InfoTypeAndValue()
		{
			Com.Objsys.Asn1.Runtime.Asn1Type.SetKey2(_cmpValues._rtkey);
		}

		public InfoTypeAndValue()
			: base()
		{
			Init();
		}

		public InfoTypeAndValue(Asn1ObjectIdentifier infoType_, Asn1OpenType infoValue_)
			: base()
		{
			infoType = infoType_;
			infoValue = infoValue_;
		}

		public InfoTypeAndValue(Asn1ObjectIdentifier infoType_)
			: base()
		{
			infoType = infoType_;
		}

		/// <summary>
		/// Builds the identifier from its arc numbers, for example {1, 2, 3}.
		/// </summary>
		public InfoTypeAndValue(int[] infoType_, Asn1OpenType infoValue_)
			: base()
		{
			infoType = new Asn1ObjectIdentifier(infoType_);
			infoValue = infoValue_;
		}

		public InfoTypeAndValue(int[] infoType_)
			: base()
		{
			infoType = new Asn1ObjectIdentifier(infoType_);
		}

		/// <summary>
		/// Decode calls this so that a reused instance does not keep a value from an earlier decode
		/// when the new input has none.
		/// </summary>
		public void Init()
		{
			infoType = null;
			infoValue = null;
		}

		public override void Decode(Com.Objsys.Asn1.Runtime.Asn1BerDecodeBuffer buffer
			, bool explicitTagging, int implicitLength)
		{
			int decodeLength;
			decodeLength = explicitTagging ? MatchTag(buffer, Com.Objsys.Asn1.Runtime.Asn1Tag
				.SEQUENCE) : implicitLength;
			Init();
			Com.Objsys.Asn1.Runtime.Asn1BerDecodeContext context = new Com.Objsys.Asn1.Runtime.Asn1BerDecodeContext
				(buffer, decodeLength);
			Com.Objsys.Asn1.Runtime.IntHolder lenHolder = new Com.Objsys.Asn1.Runtime.IntHolder
				();
			// Class 0 (universal), form 0 (primitive) and tag number 6 make up the OBJECT
			// IDENTIFIER tag; on a match lenHolder holds its content length.
			if (context.MatchElemTag(0, 0, 6, lenHolder, false))
			{
				infoType = new Asn1ObjectIdentifier();
				infoType.Decode(buffer, true, lenHolder.mValue);
			}
			else
			{
				throw new Asn1MissingRequiredException(buffer);
			}
			// Bytes left in the SEQUENCE after the identifier are read as the open-type value;
			// with none left, infoValue stays null.
			if (!context.Expired())
			{
				infoValue = new Asn1OpenType();
				infoValue.Decode(buffer, true, 0);
			}
		}

		public override int Encode(Com.Objsys.Asn1.Runtime.Asn1BerEncodeBuffer buffer, bool
			 explicitTagging)
		{
			int encodeLength = 0;
			int encodedLength;
			if (infoValue != null)
			{
				encodedLength = infoValue.Encode(buffer, true);
				encodeLength += encodedLength;
			}
			// infoType has no null check, so it must be set before Encode is called.
			encodedLength = infoType.Encode(buffer, true);
			encodeLength += encodedLength;
			if (explicitTagging)
			{
				encodeLength += buffer.EncodeTagAndLength(Com.Objsys.Asn1.Runtime.Asn1Tag.SEQUENCE
					, encodeLength);
			}
			return encodeLength;
		}

		public override void Print(TextWriter _out, string _varName, int _level)
		{
			Indent(_out, _level);
			// Output has the form "name ::= {", followed by the set fields one level deeper, then
			// a closing brace.
			_out.WriteLine(_varName + " ::= {");
			if (infoType != null)
			{
				infoType.Print(_out, "infoType", _level + 1);
			}
			if (infoValue != null)
			{
				infoValue.Print(_out, "infoValue", _level + 1);
			}
			Indent(_out, _level);
			_out.WriteLine("}");
		}
	}
}
