/*
 * Represents a preferred signature algorithm as an ASN.1 SEQUENCE with a required signature
 * AlgorithmIdentifier and an optional certificate AlgorithmIdentifier. Neither member carries a
 * context tag, so Decode tells them apart only by position. The first universal SEQUENCE is
 * sigIdentifier, and a second one, if present, is certIdentifier. Encode writes certIdentifier
 * first and sigIdentifier after it, so the output keeps the declared order, and then adds the
 * outer SEQUENCE header.
 */
using tr.gov.galrebex.renvevik.esya.asn.ocsp;
using tr.gov.galrebex.renvevik.esya.asn.x509;
using Com.Objsys.Asn1.Runtime;
using System.IO;
namespace tr.gov.galrebex.renvevik.esya.asn.ocsp
{
	public class PreferredSignatureAlgorithm : Asn1Type
	{
		static PreferredSignatureAlgorithm()
		{
			Asn1Type.SetKey2(_ocspValues._rtkey);
		}

		/// <param name="sigIdentifier_">Required</param>
		/// <param name="certIdentifier_">Optional</param>
		public PreferredSignatureAlgorithm(AlgorithmIdentifier sigIdentifier_, AlgorithmIdentifier certIdentifier_)
		{
			sigIdentifier = sigIdentifier_;
			certIdentifier = certIdentifier_;
		}

		public PreferredSignatureAlgorithm(AlgorithmIdentifier sigIdentifier_) {
			sigIdentifier = sigIdentifier_;
			certIdentifier = null;
		}

		/// <summary>
		/// Required. Encode dereferences it without a check, and Decode throws
		/// Asn1MissingRequiredException when it is absent.
		/// </summary>
		public AlgorithmIdentifier sigIdentifier;
		/// <summary>
		/// Optional. When it is null, Encode writes nothing for it.
		/// </summary>
		public AlgorithmIdentifier certIdentifier;

		public PreferredSignatureAlgorithm()
		{
			Init();
		}

		public void Init()
		{
			sigIdentifier = null;
			certIdentifier = null;
		}


		/// <seealso cref="Asn1Type.Decode(Asn1BerDecodeBuffer,bool,int)"/>
		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			int decodedLength = explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;
			// Resetting both fields makes certIdentifier null again whenever the input holds only
			// a signature identifier.
			Init();

			Asn1BerDecodeContext context= new Asn1BerDecodeContext(buffer, decodedLength);
			IntHolder lenHolder = new IntHolder();

			// Tag class 0, constructed form 0x20, number 0x10 is a universal SEQUENCE, the
			// encoding of an AlgorithmIdentifier.
			if (! context.MatchElemTag(0,0x20,0x10,lenHolder,false))
				throw new Asn1MissingRequiredException(buffer);
			sigIdentifier = new AlgorithmIdentifier();
			sigIdentifier.Decode(buffer, true, lenHolder.mValue);

			// The same SEQUENCE tag is matched again. When this match fails, certIdentifier stays
			// null from Init.
			if (context.MatchElemTag(0,0x20,0x10,lenHolder,false))
			{
				certIdentifier = new AlgorithmIdentifier();
				certIdentifier.Decode(buffer, true, lenHolder.mValue);
			}

		} // end of method PreferredSignatureAlgorithm.Decode(Asn1BerDecodeBuffer,bool,int)

		/// <seealso cref="Asn1Type.Encode(Asn1BerEncodeBuffer,bool)"/>
		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int totalEncodedLength = 0;
			int encodedLength;

			if (certIdentifier!=null)
			{
				// Written without any wrapper tag, which fits the positional matching in Decode.
				encodedLength = certIdentifier.Encode(buffer, true);

				totalEncodedLength += encodedLength;
			}


			encodedLength = sigIdentifier.Encode(buffer, true);

			totalEncodedLength += encodedLength;

			if (explicitTagging)
			{
				// The header is added last, once the combined length of both identifiers is known.
				totalEncodedLength += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalEncodedLength);
			}

			return totalEncodedLength;

		} // end of method PreferredSignatureAlgorithm.Encode(Asn1BerEncodeBuffer,bool)

		/// <seealso cref="Asn1Type.Print(TextWriter,string,int)"/>
		public override void Print(TextWriter _out, string _varName, int _level)
		{
			Indent(_out, _level);
			_out.WriteLine(_varName + " ::= SEQUENCE {");

			if (sigIdentifier != null)
				sigIdentifier.Print(_out, "sigIdentifier", _level + 1);

			if (certIdentifier != null)
				certIdentifier.Print(_out, "certIdentifier", _level+1);

			Indent(_out, _level);
			_out.WriteLine("}");
		} // end of method PreferredSignatureAlgorithm.Print(TextWriter,string,int)

	} // end of class PreferredSignatureAlgorithm
}
