/*
 * Represents a SEQUENCE with a required PKIStatusInfo and three optional parts: a certificate
 * under context tag [0], a caCerts list under [1] and a keyPairHist list under [2]. Decode checks
 * the parts in that fixed order, so an absent optional part is skipped and its field stays null
 * after Init. Encode runs in reverse, writing keyPairHist first and status last, so the
 * front-growing buffer ends up in field order. The two list types write their own context tags,
 * while this class adds the [0] wrapper around the certificate.
 */
using tr.gov.galrebex.renvevik.esya.asn.crmf;
using Com.Objsys.Asn1.Runtime;
using System.IO;

namespace tr.gov.galrebex.renvevik.esya.asn.cmp
{
	public class KeyRecRepContent : Asn1Type
	{
		public PKIStatusInfo status;

		public CMPCertificate newSigCert;

		public KeyRecRepContent_caCerts caCerts;

		public KeyRecRepContent_keyPairHist keyPairHist;

		static KeyRecRepContent()
		{
			Com.Objsys.Asn1.Runtime.Asn1Type.SetKey2(_cmpValues._rtkey);
		}

		public KeyRecRepContent()
			: base()
		{
			Init();
		}

		public KeyRecRepContent(PKIStatusInfo status_, CMPCertificate newSigCert_, KeyRecRepContent_caCerts
			 caCerts_, KeyRecRepContent_keyPairHist keyPairHist_)
			: base()
		{
			status = status_;
			newSigCert = newSigCert_;
			caCerts = caCerts_;
			keyPairHist = keyPairHist_;
		}

		/// <summary>
		/// Sets only the required status; the optional fields stay null and Encode leaves them out.
		/// </summary>
		public KeyRecRepContent(PKIStatusInfo status_)
			: base()
		{
			status = status_;
		}

		/// <summary>
		/// Decode calls this first so that optional parts missing from new input do not keep values
		/// from an earlier decode.
		/// </summary>
		public void Init()
		{
			status = null;
			newSigCert = null;
			caCerts = null;
			keyPairHist = null;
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
			// Tag (0, 32, 16) is the universal constructed SEQUENCE; status is mandatory, and any
			// other element here ends decoding with a missing-required exception.
			if (context.MatchElemTag(0, 32, 16, lenHolder, false))
			{
				status = new PKIStatusInfo();
				status.Decode(buffer, true, lenHolder.mValue);
			}
			else
			{
				throw new Asn1MissingRequiredException(buffer);
			}
			// Class 128 is context-specific and form 32 is constructed, making tag [0]; the
			// certificate sits inside this wrapper, so after decoding, the bytes consumed are
			// compared with the wrapper's length.
			if (context.MatchElemTag(128, 32, 0, lenHolder, true))
			{
				int startByteCnt_ = buffer.ByteCount;
				newSigCert = new CMPCertificate();
				newSigCert.Decode(buffer, true, lenHolder.mValue);
				// For example, a wrapper length of 300 with only 290 bytes consumed throws, unless
				// the length holder carries -9999.
				if (buffer.ByteCount - startByteCnt_ != lenHolder.mValue && lenHolder.mValue != -9999)
				{
					throw new Asn1InvalidLengthException();
				}
			}
			if (context.MatchElemTag(128, 32, 1, lenHolder, false))
			{
				caCerts = new KeyRecRepContent_caCerts();
				// Called with explicit tagging, so caCerts.Decode matches its own [1] _TAG and
				// then its inner SEQUENCE.
				caCerts.Decode(buffer, true, lenHolder.mValue);
			}
			if (context.MatchElemTag(128, 32, 2, lenHolder, false))
			{
				keyPairHist = new KeyRecRepContent_keyPairHist();
				keyPairHist.Decode(buffer, true, lenHolder.mValue);
			}
		}

		public override int Encode(Com.Objsys.Asn1.Runtime.Asn1BerEncodeBuffer buffer, bool
			 explicitTagging)
		{
			int encodeLength = 0;
			int encodedLength;
			// Optional parts are written only when non-null, in reverse field order.
			if (keyPairHist != null)
			{
				encodedLength = keyPairHist.Encode(buffer, true);
				encodeLength += encodedLength;
			}
			if (caCerts != null)
			{
				encodedLength = caCerts.Encode(buffer, true);
				encodeLength += encodedLength;
			}
			if (newSigCert != null)
			{
				encodedLength = newSigCert.Encode(buffer, true);
				// Wraps the certificate bytes in a constructed context [0] header whose length
				// equals the certificate's encoded size.
				encodedLength += buffer.EncodeTagAndLength(128, 32, 0, encodedLength);
				encodeLength += encodedLength;
			}
			// status is not null-checked, so it must be set before Encode.
			encodedLength = status.Encode(buffer, true);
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
			if (status != null)
			{
				status.Print(_out, "status", _level + 1);
			}
			if (newSigCert != null)
			{
				newSigCert.Print(_out, "newSigCert", _level + 1);
			}
			if (caCerts != null)
			{
				caCerts.Print(_out, "caCerts", _level + 1);
			}
			if (keyPairHist != null)
			{
				keyPairHist.Print(_out, "keyPairHist", _level + 1);
			}
			Indent(_out, _level);
			_out.WriteLine("}");
		}
	}
}
