/*
 * Models a certificate template whose ten fields are all optional and converts it to and from BER.
 * Each field travels under its own context tag [0] to [9], with the field's own tag left out.
 * Decode clears every field and then tries each tag in declaration order; fields that are not
 * found stay null. Encode walks the fields in reverse, because the buffer fills back to front, and
 * wraps each present field in its context tag and length. Print writes only the fields that are
 * set.
 */
using Com.Objsys.Asn1.Runtime;
using System;
using System.IO;
using tr.gov.galrebex.renvevik.esya.asn.x509;

namespace tr.gov.galrebex.renvevik.esya.asn.crmf
{
	/// <remarks>
	/// ASN.1 Specification:
	/// -- All fields are optional in a cert template
	/// version      [0] Version               OPTIONAL,
	/// serialNumber [1] INTEGER               OPTIONAL,
	/// signingAlg   [2] AlgorithmIdentifier   OPTIONAL,
	/// issuer       [3] Name                  OPTIONAL,
	/// validity     [4] OptionalValidity      OPTIONAL,
	/// subject      [5] Name                  OPTIONAL,
	/// publicKey    [6] SubjectPublicKeyInfo  OPTIONAL,
	/// issuerUID    [7] BIT STRING            OPTIONAL,
	/// subjectUID   [8] BIT STRING            OPTIONAL,
	/// extensions   [9] Extensions            OPTIONAL
	/// </remarks>
	public class CertTemplate : Asn1Type
	{
		static CertTemplate()
		{
			SetKey2(_crmfValues._rtkey);
		}

		/// <summary>
		/// A null field means the field is absent; version, serialNumber and the two UIDs use
		/// primitive tags, and the other fields use constructed tags.
		/// </summary>
		public tr.gov.galrebex.renvevik.esya.asn.x509.Version version;
		
		public Asn1BigInteger serialNumber;
		
		public tr.gov.galrebex.renvevik.esya.asn.x509.AlgorithmIdentifier signingAlg;
		
		public tr.gov.galrebex.renvevik.esya.asn.x509.Name issuer;
		
		public OptionalValidity validity;
		
		public tr.gov.galrebex.renvevik.esya.asn.x509.Name subject;
		
		public tr.gov.galrebex.renvevik.esya.asn.x509.SubjectPublicKeyInfo publicKey;
		
		public Asn1BitString issuerUID;

		public Asn1BitString subjectUID;

		public tr.gov.galrebex.renvevik.esya.asn.x509.Extensions extensions;

		public CertTemplate()
		{
			Init();
		}

		/// <summary>
		/// Takes every field as given; pass null for any field that should be left out of the
		/// encoding.
		/// </summary>
		public CertTemplate(tr.gov.galrebex.renvevik.esya.asn.x509.Version version_,  Asn1BigInteger serialNumber_,  tr.gov.galrebex.renvevik.esya.asn.x509.AlgorithmIdentifier signingAlg_,  tr.gov.galrebex.renvevik.esya.asn.x509.Name issuer_,  OptionalValidity validity_,  tr.gov.galrebex.renvevik.esya.asn.x509.Name subject_,  tr.gov.galrebex.renvevik.esya.asn.x509.SubjectPublicKeyInfo publicKey_,  Asn1BitString issuerUID_,  Asn1BitString subjectUID_,  tr.gov.galrebex.renvevik.esya.asn.x509.Extensions extensions_)
		{
			version = version_;
			serialNumber = serialNumber_;
			signingAlg = signingAlg_;
			issuer = issuer_;
			validity = validity_;
			subject = subject_;
			publicKey = publicKey_;
			issuerUID = issuerUID_;
			subjectUID = subjectUID_;
			extensions = extensions_;
		}

		/// <summary>
		/// Same as the constructor above, except that the long version is wrapped in a new Version
		/// object.
		/// </summary>
		public CertTemplate(long version_,  Asn1BigInteger serialNumber_,  tr.gov.galrebex.renvevik.esya.asn.x509.AlgorithmIdentifier signingAlg_,  tr.gov.galrebex.renvevik.esya.asn.x509.Name issuer_,  OptionalValidity validity_,  tr.gov.galrebex.renvevik.esya.asn.x509.Name subject_,  tr.gov.galrebex.renvevik.esya.asn.x509.SubjectPublicKeyInfo publicKey_,  Asn1BitString issuerUID_,  Asn1BitString subjectUID_,  tr.gov.galrebex.renvevik.esya.asn.x509.Extensions extensions_)
		{
			version = new tr.gov.galrebex.renvevik.esya.asn.x509.Version(version_);
			serialNumber = serialNumber_;
			signingAlg = signingAlg_;
			issuer = issuer_;
			validity = validity_;
			subject = subject_;
			publicKey = publicKey_;
			issuerUID = issuerUID_;
			subjectUID = subjectUID_;
			extensions = extensions_;
		}

		/// <summary>
		/// Decode relies on this to clear fields that are absent from the input being decoded.
		/// </summary>
		public void Init()
		{
			version = null;
			serialNumber = null;
			signingAlg = null;
			issuer = null;
			validity = null;
			subject = null;
			publicKey = null;
			issuerUID = null;
			subjectUID = null;
			extensions = null;
		}

		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			// Explicit tagging reads the outer SEQUENCE header here; otherwise the caller supplies
			// the content length.
			int totalLength = explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;

			Init();
			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, totalLength);
			IntHolder lengthHolder = new IntHolder();
			// Class 128 is context-specific and form 0 is primitive, so this matches [0]; the
			// version is decoded with explicitTagging false because the context tag takes the
			// place of its own tag.
			if (context.MatchElemTag(128, 0, 0, lengthHolder, true))
			{
				int startLength = buffer.ByteCount;
				version = new tr.gov.galrebex.renvevik.esya.asn.x509.Version();
				version.Decode(buffer, false, lengthHolder.mValue);
				// Compares the bytes the nested decode consumed with the length from the [0]
				// header and throws Asn1InvalidLengthException on a mismatch, unless the header
				// length is -9999. Example: header 80 01 gives length 1, so exactly one byte must
				// be consumed.
				if (((buffer.ByteCount - startLength) != lengthHolder.mValue) && (lengthHolder.mValue !=  -9999))
				{
					throw new Asn1InvalidLengthException();
				}
			}
			// serialNumber, issuerUID and subjectUID are decoded without the consumed-length check
			// that the other fields get.
			if (context.MatchElemTag(128, 0, 1, lengthHolder, true))
			{
				serialNumber = new Asn1BigInteger();
				serialNumber.Decode(buffer, false, lengthHolder.mValue);
			}
			// Form flag 32 marks constructed encoding, used for the [2] to [6] and [9] fields that
			// hold structured types.
			if (context.MatchElemTag(128, 32, 2, lengthHolder, true))
			{
				int startLength = buffer.ByteCount;
				signingAlg = new tr.gov.galrebex.renvevik.esya.asn.x509.AlgorithmIdentifier();
				signingAlg.Decode(buffer, false, lengthHolder.mValue);
				if (((buffer.ByteCount - startLength) != lengthHolder.mValue) && (lengthHolder.mValue !=  -9999))
				{
					throw new Asn1InvalidLengthException();
				}
			}
			if (context.MatchElemTag(128, 32, 3, lengthHolder, true))
			{
				int startLength = buffer.ByteCount;
				issuer = new tr.gov.galrebex.renvevik.esya.asn.x509.Name();
				issuer.Decode(buffer, false, lengthHolder.mValue);
				if (((buffer.ByteCount - startLength) != lengthHolder.mValue) && (lengthHolder.mValue !=  -9999))
				{
					throw new Asn1InvalidLengthException();
				}
			}
			if (context.MatchElemTag(128, 32, 4, lengthHolder, true))
			{
				int startLength = buffer.ByteCount;
				validity = new OptionalValidity();
				validity.Decode(buffer, false, lengthHolder.mValue);
				if (((buffer.ByteCount - startLength) != lengthHolder.mValue) && (lengthHolder.mValue !=  -9999))
				{
					throw new Asn1InvalidLengthException();
				}
			}
			if (context.MatchElemTag(128, 32, 5, lengthHolder, true))
			{
				int startLength = buffer.ByteCount;
				subject = new tr.gov.galrebex.renvevik.esya.asn.x509.Name();
				subject.Decode(buffer, false, lengthHolder.mValue);
				if (((buffer.ByteCount - startLength) != lengthHolder.mValue) && (lengthHolder.mValue !=  -9999))
				{
					throw new Asn1InvalidLengthException();
				}
			}
			if (context.MatchElemTag(128, 32, 6, lengthHolder, true))
			{
				int startLength = buffer.ByteCount;
				publicKey = new tr.gov.galrebex.renvevik.esya.asn.x509.SubjectPublicKeyInfo();
				publicKey.Decode(buffer, false, lengthHolder.mValue);
				if (((buffer.ByteCount - startLength) != lengthHolder.mValue) && (lengthHolder.mValue !=  -9999))
				{
					throw new Asn1InvalidLengthException();
				}
			}
			// Both UIDs are primitive BIT STRING content under [7] and [8].
			if (context.MatchElemTag(128, 0, 7, lengthHolder, true))
			{
				issuerUID = new Asn1BitString();
				issuerUID.Decode(buffer, false, lengthHolder.mValue);
			}
			if (context.MatchElemTag(128, 0, 8, lengthHolder, true))
			{
				subjectUID = new Asn1BitString();
				subjectUID.Decode(buffer, false, lengthHolder.mValue);
			}
			// Extensions are last in tag order, so this is the final element the template can
			// hold.
			if (context.MatchElemTag(128, 32, 9, lengthHolder, true))
			{
				int startLength = buffer.ByteCount;
				extensions = new tr.gov.galrebex.renvevik.esya.asn.x509.Extensions();
				extensions.Decode(buffer, false, lengthHolder.mValue);
				if (((buffer.ByteCount - startLength) != lengthHolder.mValue) && (lengthHolder.mValue !=  -9999))
				{
					throw new Asn1InvalidLengthException();
				}
			}
		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int totalLength = 0;
			int componentLength;

			// Extensions [9] are encoded first and version [0] last, so the finished bytes read in
			// tag order. Each field writes only its content (explicitTagging false), and the
			// context tag and length are then written in front of it.
			if (extensions != null)
			{
				componentLength = extensions.Encode(buffer, false);
				componentLength += buffer.EncodeTagAndLength(128, 32, 9, componentLength);
				totalLength = totalLength + componentLength;
			}

			if (subjectUID != null)
			{
				componentLength = subjectUID.Encode(buffer, false);
				componentLength += buffer.EncodeTagAndLength(128, 0, 8, componentLength);
				totalLength = totalLength + componentLength;
			};

			if (issuerUID != null)
			{
				componentLength = issuerUID.Encode(buffer, false);
				componentLength += buffer.EncodeTagAndLength(128, 0, 7, componentLength);
				totalLength = totalLength + componentLength;
			};

			if (publicKey != null)
			{
				componentLength = publicKey.Encode(buffer, false);
				componentLength += buffer.EncodeTagAndLength(128, 32, 6, componentLength);
				totalLength = totalLength + componentLength;
			}

			if (subject != null)
			{
				componentLength = subject.Encode(buffer, false);
				componentLength += buffer.EncodeTagAndLength(128, 32, 5, componentLength);
				totalLength = totalLength + componentLength;
			}

			if (validity != null)
			{
				componentLength = validity.Encode(buffer, false);
				componentLength += buffer.EncodeTagAndLength(128, 32, 4, componentLength);
				totalLength = totalLength + componentLength;
			}

			if (issuer != null)
			{
				componentLength = issuer.Encode(buffer, false);
				componentLength += buffer.EncodeTagAndLength(128, 32, 3, componentLength);
				totalLength = totalLength + componentLength;
			}

			if (signingAlg != null)
			{
				componentLength = signingAlg.Encode(buffer, false);
				componentLength += buffer.EncodeTagAndLength(128, 32, 2, componentLength);
				totalLength = totalLength + componentLength;
			}

			if (serialNumber != null)
			{
				// Example: a serial number of 1 writes content 01, then the header 81 01, so
				// componentLength is 3.
				componentLength = serialNumber.Encode(buffer, false);
				componentLength += buffer.EncodeTagAndLength(128, 0, 1, componentLength);
				totalLength = totalLength + componentLength;
			}

			if (version != null)
			{
				componentLength = version.Encode(buffer, false);
				componentLength += buffer.EncodeTagAndLength(128, 0, 0, componentLength);
				totalLength = totalLength + componentLength;
			}

			// With every field null the content length is 0, and the explicit result is 30 00, two
			// bytes.
			if (explicitTagging)
			{
				totalLength += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalLength);
			}

			return totalLength;
		}

		/// <summary>
		/// Writes a header line, each set field one level deeper in declaration order, then a
		/// closing line.
		/// </summary>
		public override void Print(TextWriter _out, string _varName, int _level)
		{
			Indent(_out, _level);
			_out.WriteLine(_varName + ja.jd.A());
			if (version != null)
			{
				version.Print(_out, ja.jd.bc(), _level + 1);
			}
			if (serialNumber != null)
			{
				serialNumber.Print(_out, ja.jd.bD(), _level + 1);
			}
			if (signingAlg != null)
			{
				signingAlg.Print(_out, ja.jd.Fy(), _level + 1);
			}
			if (issuer != null)
			{
				issuer.Print(_out, ja.jd.bd(), _level + 1);
			}
			if (validity != null)
			{
				validity.Print(_out, ja.jd.bE(), _level + 1);
			}
			if (subject != null)
			{
				subject.Print(_out, ja.jd.be(), _level + 1);
			}
			if (publicKey != null)
			{
				publicKey.Print(_out, ja.jd.dc(), _level + 1);
			}
			if (issuerUID != null)
			{
				issuerUID.Print(_out, ja.jd.FZ(), _level + 1);
			}
			if (subjectUID != null)
			{
				subjectUID.Print(_out, ja.jd.Fz(), _level + 1);
			}
			if (extensions != null)
			{
				extensions.Print(_out, ja.jd.bg(), _level + 1);
			}
			Indent(_out, _level);
			_out.WriteLine(ja.jd.b());
		}
	}
}
