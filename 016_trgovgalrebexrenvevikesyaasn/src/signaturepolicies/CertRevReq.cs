using System;

namespace tr.gov.galrebex.renvevik.esya.asn.signaturepolicies
{

	using Com.Objsys.Asn1.Runtime;

	/// <summary>
	/// Revocation requirements for the end certificate and for CA certificates. Both are required:
	/// Decode throws when either is missing, and Encode needs both to be non-null.
	/// </summary>
	public class CertRevReq : Asn1Type
	{
		/// <summary> Basic constructor.</summary>
		static CertRevReq()
		{
			Asn1Type.SetKey2(_signaturepoliciesValues._rtkey);
		}

		public RevReq endCertRevReq;
		public RevReq caCerts;

		public CertRevReq()
		{
			Init();
		}

		/// <summary> Constructor that accepts initializer values for fields.</summary>
		/// <param name="endCertRevReq_">
		/// </param>
		/// <param name="caCerts_">
		/// </param>
		public CertRevReq(RevReq endCertRevReq_, RevReq caCerts_)
		{
			endCertRevReq = endCertRevReq_;
			caCerts = caCerts_;
		}

		public void  Init()
		{
			endCertRevReq = null;
			caCerts = null;
		}

		/// <summary> Decodes a CertRevReq from the specified buffer.</summary>
		/// <param name="buffer">Buffer containing encoded data.
		/// </param>
		/// <param name="explicitTagging">true if called from a generated class.
		/// </param>
		/// <param name="implicitLength">number of octets used by the enclosing
		/// object. This parameter is ignored when explicitTagging
		/// is true.
		/// </param>
		public override void  Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			int vlength = explicitTagging ? Asn1Type.MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;
			// Clearing first ensures that no field keeps a value from an earlier decode on this
			// object.
			Init();
			Asn1BerDecodeContext _context = new Asn1BerDecodeContext(buffer, vlength);
			IntHolder l = new IntHolder();

			// endCertRevReq is untagged and matched by its universal SEQUENCE tag. caCerts follows
			// under context tag [0].
			if (_context.MatchElemTag((short) 0, 32, 16, l, false))
			{
				endCertRevReq = new RevReq();
				endCertRevReq.Decode(buffer, true, l.mValue);
			}
			else
			{
				throw new Asn1MissingRequiredException(buffer);
			}

			if (_context.MatchElemTag((short) 128, 32, 0, l, true))
			{
				// Counting bytes before and after confirms that caCerts used exactly the octets
				// declared by its [0] tag. A mismatch throws.
				int xLength = ((Asn1DecodeBuffer) buffer).ByteCount;
				caCerts = new RevReq();
				caCerts.Decode(buffer, true, l.mValue);

				if (((Asn1DecodeBuffer) buffer).ByteCount - xLength != l.mValue && l.mValue != -9999)
				{
					throw new Asn1InvalidLengthException();
				}
			}
			else
			{
				throw new Asn1MissingRequiredException(buffer);
			}

		}

		/// <summary> Encodes value using the specified buffer.
		/// 
		/// </summary>
		/// <param name="buffer">Buffer for encoded data.
		/// </param>
		/// <param name="explicitTagging">true if called from a generated class.
		/// </param>
		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int ret = 0;
			// caCerts is written first because the buffer fills back to front. The output still
			// places endCertRevReq before [0].
			int level = caCerts.Encode(buffer, true);
			level += buffer.EncodeTagAndLength((short) 128, 32, 0, level);
			ret += level;
			level = endCertRevReq.Encode(buffer, true);
			ret += level;
			if (explicitTagging)
			{
				ret += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, ret);
			}
			return ret;
		}

		/// <summary> Prints the value.</summary>
		/// <param name="out">Writer used for printing.
		/// </param>
		/// <param name="_varName">Name of value.
		/// </param>
		/// <param name="_level">Indentation level.
		/// </param>
		public override void  Print(System.IO.TextWriter _out, System.String _varName, int _level)
		{
			Indent(_out, _level);
			_out.WriteLine(_varName + " ::= {");
			// Print skips null fields, so an unfilled value prints only the braces.
			if (endCertRevReq != null)
			{
				endCertRevReq.Print(_out, "endCertRevReq", _level + 1);
			}
			if (caCerts != null)
			{
				caCerts.Print(_out, "caCerts", _level + 1);
			}
			Indent(_out, _level);
			_out.WriteLine("}");
		}
	}
}
