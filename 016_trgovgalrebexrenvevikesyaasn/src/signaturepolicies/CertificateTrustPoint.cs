/*
 * Holds and BER-encodes/decodes a SEQUENCE with a required certificate first, then up to four
 * optional elements wrapped in context tags [0] to [3]: a path length integer, an acceptable
 * policy set, name constraints and policy constraints. Decode reads the elements in tag order
 * within the length given by the outer tag or by the caller. Encode writes them in reverse, since
 * each wrapper's tag and length are written only after its content length is known. Init nulls
 * every field, and Decode calls it first so a reused instance keeps nothing from an earlier
 * decode.
 */
using System;

namespace tr.gov.galrebex.renvevik.esya.asn.signaturepolicies
{
	using x509 = tr.gov.galrebex.renvevik.esya.asn.x509;
	using Com.Objsys.Asn1.Runtime;

	public class CertificateTrustPoint : Asn1Type
	{
		/// <summary> Basic constructor.</summary>
		static CertificateTrustPoint()
		{
			Asn1Type.SetKey2(_signaturepoliciesValues._rtkey);
		}

		public x509.Certificate trustpoint;
		/// <summary>
		/// Null when the [0] element is absent; Decode and Encode both reject negative values.
		/// </summary>
		public Asn1Integer pathLenConstraint;
		public AcceptablePolicySet acceptablePolicySet;
		public NameConstraints nameConstraints;
		public PolicyConstraints policyConstraints;

		public CertificateTrustPoint()
		{
			Init();
		}

		/// <summary> Constructor that accepts initializer values for fields.</summary>
		/// <param name="trustpoint_">
		/// </param>
		/// <param name="pathLenConstraint_">
		/// </param>
		/// <param name="acceptablePolicySet_">
		/// </param>
		/// <param name="nameConstraints_">
		/// </param>
		/// <param name="policyConstraints_">
		/// </param>
		public CertificateTrustPoint(x509.Certificate trustpoint_, Asn1Integer pathLenConstraint_, AcceptablePolicySet acceptablePolicySet_, NameConstraints nameConstraints_, PolicyConstraints policyConstraints_)
		{
			trustpoint = trustpoint_;
			pathLenConstraint = pathLenConstraint_;
			acceptablePolicySet = acceptablePolicySet_;
			nameConstraints = nameConstraints_;
			policyConstraints = policyConstraints_;
		}

		/// <summary>
		/// Leaves the four optional fields null, so Encode omits them and Print skips them.
		/// </summary>
		public CertificateTrustPoint(x509.Certificate trustpoint_)
		{
			trustpoint = trustpoint_;
		}

		/// <summary>
		/// Wraps a plain long in an Asn1Integer; a negative value is accepted here but makes Encode
		/// throw.
		/// </summary>
		public CertificateTrustPoint(x509.Certificate trustpoint_, long pathLenConstraint_, AcceptablePolicySet acceptablePolicySet_, NameConstraints nameConstraints_, PolicyConstraints policyConstraints_)
		{
			trustpoint = trustpoint_;
			pathLenConstraint = new Asn1Integer(pathLenConstraint_);
			acceptablePolicySet = acceptablePolicySet_;
			nameConstraints = nameConstraints_;
			policyConstraints = policyConstraints_;
		}

		public void  Init()
		{
			trustpoint = null;
			pathLenConstraint = null;
			acceptablePolicySet = null;
			nameConstraints = null;
			policyConstraints = null;
		}


		/// <summary> Decodes a CertificateTrustPoint from the specified buffer.</summary>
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
			// With explicit tagging the outer SEQUENCE tag is matched and its content length read;
			// otherwise the caller passes the length it already read.
			int vlength = explicitTagging ? Asn1Type.MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;
			Init();
			Asn1BerDecodeContext _context = new Asn1BerDecodeContext(buffer, vlength);
			IntHolder l = new IntHolder();

			// Tag class 0, form 32 and id 16 mean a universal constructed SEQUENCE; without it the
			// required certificate is missing and decoding stops.
			if (_context.MatchElemTag((short) 0, 32, 16, l, false))
			{
				trustpoint = new x509.Certificate();
				trustpoint.Decode(buffer, true, l.mValue);
			}
			else
			{
				throw new Asn1MissingRequiredException(buffer);
			}

			// Class 128 with form 32 is a constructed context tag [0]; the integer inside keeps
			// its own tag, so it is decoded with explicit tagging. If the tag is not there the
			// field stays null.
			if (_context.MatchElemTag((short) 128, 32, 0, l, true))
			{
				pathLenConstraint = new Asn1Integer();
				pathLenConstraint.Decode(buffer, true, l.mValue);

				// Zero is allowed; for example a decoded -1 throws Asn1ConsVioException.
				if (pathLenConstraint.mValue < 0L)
				{
					throw new Asn1ConsVioException("tr.gov.galrebex.renvevik.esya.asn.x509.CertificateTrustPoint.pathLenConstraint", pathLenConstraint.mValue);
				}
			}

			if (_context.MatchElemTag((short) 128, 32, 1, l, true))
			{
				// Bytes consumed by the inner decode must equal the wrapper's length, unless that
				// length is -9999; e.g. a wrapper of 12 bytes whose content decodes in 10 throws
				// Asn1InvalidLengthException.
				int xLength = ((Asn1DecodeBuffer) buffer).ByteCount;
				acceptablePolicySet = new AcceptablePolicySet();
				acceptablePolicySet.Decode(buffer, true, l.mValue);

				if (((Asn1DecodeBuffer) buffer).ByteCount - xLength != l.mValue && l.mValue != -9999)
				{
					throw new Asn1InvalidLengthException();
				}
			}

			if (_context.MatchElemTag((short) 128, 32, 2, l, true))
			{
				int xLength = ((Asn1DecodeBuffer) buffer).ByteCount;
				nameConstraints = new NameConstraints();
				nameConstraints.Decode(buffer, true, l.mValue);

				if (((Asn1DecodeBuffer) buffer).ByteCount - xLength != l.mValue && l.mValue != -9999)
				{
					throw new Asn1InvalidLengthException();
				}
			}

			if (_context.MatchElemTag((short) 128, 32, 3, l, true))
			{
				int xLength = ((Asn1DecodeBuffer) buffer).ByteCount;
				policyConstraints = new PolicyConstraints();
				policyConstraints.Decode(buffer, true, l.mValue);

				if (((Asn1DecodeBuffer) buffer).ByteCount - xLength != l.mValue && l.mValue != -9999)
				{
					throw new Asn1InvalidLengthException();
				}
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
			int level = 0;
			// Fields are encoded last to first, policyConstraints first, so the finished bytes
			// read trustpoint, [0], [1], [2], [3].
			if (policyConstraints != null)
			{
				level = policyConstraints.Encode(buffer, true);
				// Wraps the content in tag [3]; e.g. 20 content bytes plus a one-byte tag and
				// one-byte length give level 22.
				level += buffer.EncodeTagAndLength((short) 128, 32, 3, level);
				ret += level;
			}
			if (nameConstraints != null)
			{
				level = nameConstraints.Encode(buffer, true);
				level += buffer.EncodeTagAndLength((short) 128, 32, 2, level);
				ret += level;
			}
			if (acceptablePolicySet != null)
			{
				level = acceptablePolicySet.Encode(buffer, true);
				level += buffer.EncodeTagAndLength((short) 128, 32, 1, level);
				ret += level;
			}
			if (pathLenConstraint != null)
			{
				// Same range rule as Decode, checked before any bytes of this element are written.
				if (pathLenConstraint.mValue < 0L)
				{
					throw new Asn1ConsVioException("tr.gov.galrebex.renvevik.esya.asn.x509.CertificateTrustPoint.pathLenConstraint", pathLenConstraint.mValue);
				}
				level = pathLenConstraint.Encode(buffer, true);
				level += buffer.EncodeTagAndLength((short) 128, 32, 0, level);
				ret += level;
			}
			// No null check here, so trustpoint must be set before Encode is called.
			level = trustpoint.Encode(buffer, true);
			ret += level;
			if (explicitTagging)
			{
				// ret now holds the total length of all elements, which becomes the SEQUENCE
				// length.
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
			// Prints only the fields that are set, one indent level deeper than the enclosing
			// braces.
			Indent(_out, _level);
			_out.WriteLine(_varName + " ::= {");
			if (trustpoint != null)
			{
				trustpoint.Print(_out, "trustpoint", _level + 1);
			}
			if (pathLenConstraint != null)
			{
				pathLenConstraint.Print(_out, "pathLenConstraint", _level + 1);
			}
			if (acceptablePolicySet != null)
			{
				acceptablePolicySet.Print(_out, "acceptablePolicySet", _level + 1);
			}
			if (nameConstraints != null)
			{
				nameConstraints.Print(_out, "nameConstraints", _level + 1);
			}
			if (policyConstraints != null)
			{
				policyConstraints.Print(_out, "policyConstraints", _level + 1);
			}
			Indent(_out, _level);
			_out.WriteLine("}");
		}
	}
}
