/*
 * Represents a SEQUENCE of four required parts in fixed order: an OCTET STRING salt, an algorithm
 * identifier named owf, an INTEGER iteration count and a second algorithm identifier named mac.
 * Decode matches each tag in turn and throws a missing-required exception at the first one that
 * does not match. Encode writes the parts in reverse, starting with mac, because the buffer grows
 * toward its front. It needs all four fields set. Print shows whichever fields are non-null.
 */
using tr.gov.galrebex.renvevik.esya.asn.x509;
using Com.Objsys.Asn1.Runtime;
using System.IO;

namespace tr.gov.galrebex.renvevik.esya.asn.cmp
{
	public class PBMParameter : Asn1Type
	{
		public Asn1OctetString salt;

		public AlgorithmIdentifier owf;

		public Asn1Integer iterationCount;

		public AlgorithmIdentifier mac;

		static PBMParameter()
		{
			Com.Objsys.Asn1.Runtime.Asn1Type.SetKey2(_cmpValues._rtkey);
		}

		public PBMParameter()
			: base()
		{
			Init();
		}

		public PBMParameter(Asn1OctetString salt_, AlgorithmIdentifier owf_, Asn1Integer iterationCount_
			, AlgorithmIdentifier mac_)
			: base()
		{
			salt = salt_;
			owf = owf_;
			iterationCount = iterationCount_;
			mac = mac_;
		}

		/// <summary>
		/// Wraps raw salt bytes and a long count, for example 1000, in their ASN.1 types; the
		/// algorithm identifiers are stored as given.
		/// </summary>
		public PBMParameter(byte[] salt_, AlgorithmIdentifier owf_, long iterationCount_, 
			AlgorithmIdentifier mac_)
			: base()
		{
			salt = new Asn1OctetString(salt_);
			owf = owf_;
			iterationCount = new Asn1Integer(iterationCount_);
			mac = mac_;
		}

		/// <summary>
		/// Decode calls this first, so a failed decode leaves later fields null rather than holding
		/// values from earlier input.
		/// </summary>
		public void Init()
		{
			salt = null;
			owf = null;
			iterationCount = null;
			mac = null;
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
			// Universal primitive tag 4 is OCTET STRING.
			if (context.MatchElemTag(0, 0, 4, lenHolder, false))
			{
				salt = new Asn1OctetString();
				salt.Decode(buffer, true, lenHolder.mValue);
			}
			else
			{
				throw new Asn1MissingRequiredException(buffer);
			}
			// owf and mac both carry the universal constructed SEQUENCE tag (0, 32, 16), so only
			// their position tells them apart.
			if (context.MatchElemTag(0, 32, 16, lenHolder, false))
			{
				owf = new AlgorithmIdentifier();
				owf.Decode(buffer, true, lenHolder.mValue);
			}
			else
			{
				throw new Asn1MissingRequiredException(buffer);
			}
			// Universal primitive tag 2 is INTEGER; this method applies no range check to the
			// count.
			if (context.MatchElemTag(0, 0, 2, lenHolder, false))
			{
				iterationCount = new Asn1Integer();
				iterationCount.Decode(buffer, true, lenHolder.mValue);
			}
			else
			{
				throw new Asn1MissingRequiredException(buffer);
			}
			if (context.MatchElemTag(0, 32, 16, lenHolder, false))
			{
				mac = new AlgorithmIdentifier();
				mac.Decode(buffer, true, lenHolder.mValue);
			}
			else
			{
				throw new Asn1MissingRequiredException(buffer);
			}
		}

		public override int Encode(Com.Objsys.Asn1.Runtime.Asn1BerEncodeBuffer buffer, bool
			 explicitTagging)
		{
			int encodeLength = 0;
			int encodedLength;
			// No field is null-checked, so all four must be set; they are written mac,
			// iterationCount, owf, salt so the output reads salt first.
			encodedLength = mac.Encode(buffer, true);
			encodeLength += encodedLength;
			encodedLength = iterationCount.Encode(buffer, true);
			encodeLength += encodedLength;
			encodedLength = owf.Encode(buffer, true);
			encodeLength += encodedLength;
			encodedLength = salt.Encode(buffer, true);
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
			_out.WriteLine(_varName + " ::= {");
			if (salt != null)
			{
				salt.Print(_out, "salt", _level + 1);
			}
			if (owf != null)
			{
				owf.Print(_out, "owf", _level + 1);
			}
			if (iterationCount != null)
			{
				iterationCount.Print(_out, "iterationCount", _level + 1);
			}
			if (mac != null)
			{
				mac.Print(_out, "mac", _level + 1);
			}
			Indent(_out, _level);
			_out.WriteLine("}");
		}
	}
}
