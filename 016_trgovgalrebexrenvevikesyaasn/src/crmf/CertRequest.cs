/*
 * Holds one certificate request as a BER SEQUENCE: a required integer id, a required certificate
 * template and optional controls. It converts the request to and from BER. Decode clears the
 * fields and then reads the three components in order inside the outer length. Encode writes them
 * back to front into the buffer. Print dumps the non-null fields as an indented tree.
 */
using Com.Objsys.Asn1.Runtime;
using System.IO;

namespace tr.gov.galrebex.renvevik.esya.asn.crmf
{
	/// <remarks>
	/// ASN.1 Specification:
	/// certReqId      INTEGER,                -- ID for matching request and reply
	/// certTemplate   CertTemplate,           -- Selected fields of cert to be issued
	/// controls       Controls OPTIONAL
	/// </remarks>
	public class CertRequest : Asn1Type
	{
		/// <summary>
		/// Runs once before the type is first used and passes the shared _crmfValues._rtkey to
		/// SetKey2, as the other types in these files do.
		/// </summary>
		static CertRequest()
		{
			SetKey2(_crmfValues._rtkey);
		}

		public Asn1Integer certReqId;

		public CertTemplate certTemplate;

		public Controls controls;

		/// <summary>
		/// Leaves all three fields null; Encode calls certReqId and certTemplate without a null
		/// check, so both must be set before encoding.
		/// </summary>
		public CertRequest()
		{
			Init();
		}

		public CertRequest(Asn1Integer certReqId_, CertTemplate certTemplate_, Controls controls_)
		{
			certReqId = certReqId_;
			certTemplate = certTemplate_;
			controls = controls_;
		}

		/// <summary>
		/// Leaves controls null, so Encode omits it.
		/// </summary>
		public CertRequest(Asn1Integer certReqId_, CertTemplate certTemplate_)
		{
			certReqId = certReqId_;
			certTemplate = certTemplate_;
		}

		/// <summary>
		/// Wraps the long id in an Asn1Integer; for example, 5 encodes as the three bytes 02 01 05.
		/// </summary>
		public CertRequest(long certReqId_, CertTemplate certTemplate_, Controls controls_)
		{
			certReqId = new Asn1Integer(certReqId_);
			certTemplate = certTemplate_;
			controls = controls_;
		}

		public CertRequest(long certReqId_, CertTemplate certTemplate_)
		{
			certReqId = new Asn1Integer(certReqId_);
			certTemplate = certTemplate_;
		}

		/// <summary>
		/// Decode calls this first so that values from an earlier decode do not survive when the
		/// optional controls are absent.
		/// </summary>
		public void Init()
		{
			certReqId = null;
			certTemplate = null;
			controls = null;
		}

		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			// With explicit tagging the outer SEQUENCE tag is read here and its length is used;
			// otherwise the caller has already read the tag and passes the content length in.
			int totalLength = explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;

			Init();
			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, totalLength);
			IntHolder lengthHolder = new IntHolder();
			// Universal primitive tag 2 is INTEGER; a missing id throws
			// Asn1MissingRequiredException.
			if (context.MatchElemTag(0, 0, 2, lengthHolder, false))
			{
				certReqId = new Asn1Integer();
				certReqId.Decode(buffer, true, lengthHolder.mValue);
			}
			else
			{
				throw new Asn1MissingRequiredException(buffer);
			}
			// Universal constructed tag 16 is SEQUENCE; the template is required, so anything else
			// here throws.
			if (context.MatchElemTag(0, 32, 16, lengthHolder, false))
			{
				certTemplate = new CertTemplate();
				certTemplate.Decode(buffer, true, lengthHolder.mValue);
			}
			else
			{
				throw new Asn1MissingRequiredException(buffer);
			}
			// Controls is also a SEQUENCE, so a second SEQUENCE after the template, within the
			// outer length, is taken as controls; if there is none, controls stays null.
			if (context.MatchElemTag(0, 32, 16, lengthHolder, false))
			{
				controls = new Controls();
				controls.Decode(buffer, true, lengthHolder.mValue);
			}
		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int totalLength = 0;
			int componentLength;

			// The buffer fills from its end toward its start, so components go in reverse order
			// and the SEQUENCE header goes last. Example: id 5 (3 bytes) plus an empty template
			// (30 00, 2 bytes) gives 5, and the explicit header 30 05 makes the total 7.
			if (controls != null)
			{
				componentLength = controls.Encode(buffer, true);
				totalLength = totalLength + componentLength;
			}

			componentLength = certTemplate.Encode(buffer, true);
			totalLength = totalLength + componentLength;

			componentLength = certReqId.Encode(buffer, true);
			totalLength = totalLength + componentLength;

			if (explicitTagging)
			{
				totalLength += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalLength);
			}

			return totalLength;
		}

		/// <summary>
		/// Writes a header line for _varName, then each non-null field one level deeper, then a
		/// closing line at the starting level.
		/// </summary>
		public override void Print(TextWriter _out, string _varName, int _level)
		{
			Indent(_out, _level);
			_out.WriteLine(_varName + ja.jd.A());
			if (certReqId != null)
			{
				certReqId.Print(_out, ja.jd.FX(), _level + 1);
			}
			if (certTemplate != null)
			{
				certTemplate.Print(_out, ja.jd.Fx(), _level + 1);
			}
			if (controls != null)
			{
				controls.Print(_out, ja.jd.FY(), _level + 1);
			}
			Indent(_out, _level);
			_out.WriteLine(ja.jd.b());
		}
	}
}
