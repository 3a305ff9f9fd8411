/*
 * Holds a status SEQUENCE of three required ENUMERATED components: initialization, certification
 * service and CRL service status. Decode reads them in that order and throws
 * Asn1MissingRequiredException as soon as one is missing, so a successfully decoded instance has
 * all three set. Encode writes them in reverse, then adds the outer SEQUENCE tag and length when
 * tagging is explicit, and it dereferences each field without checking it. Print lists whichever
 * fields are non-null.
 */
using System;

using System.IO;

using Com.Objsys.Asn1.Runtime;

using tr.gov.galrebex.renvevik.esya.asn.esya;

namespace tr.gov.galrebex.renvevik.esya.asn.esya
{
	public class ESYACAStatus : Asn1Type
	{
		public ESYACAStatus_initializationStatus initializationStatus;
		public ESYACAStatus_certificationServiceStatus certificationServiceStatus;
		public ESYACAStatus_crlServiceStatus crlServiceStatus;
		
		static ESYACAStatus()
		{
			SetKey2(_esyaValues._rtkey);
		}

		public ESYACAStatus()
		{
			Init();
		}

		/// <summary>
		/// Passing null for any argument makes a later Encode throw, since all three fields are
		/// encoded unconditionally.
		/// </summary>
		public ESYACAStatus(ESYACAStatus_initializationStatus initializationStatus_, ESYACAStatus_certificationServiceStatus certificationServiceStatus_, ESYACAStatus_crlServiceStatus crlServiceStatus_)
		{
			initializationStatus = initializationStatus_;
			certificationServiceStatus = certificationServiceStatus_;
			crlServiceStatus = crlServiceStatus_;
		}

		public void  Init()
		{
			initializationStatus = null;
			certificationServiceStatus = null;
			crlServiceStatus = null;
		}

		public  override void  Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			// In the explicit case, MatchTag consumes the outer SEQUENCE tag and returns its
			// content length.
			int explicitLength = (explicitTagging)?MatchTag(buffer, Asn1Tag.SEQUENCE):implicitLength;
			// Init runs before any component is read, so after a failed decode the components
			// already read stay set and the rest are null.
			Init();
			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, explicitLength);
			IntHolder tmpLen = new IntHolder();
			// Each component is ENUMERATED (universal primitive tag 10) and required, so the order
			// is fixed: initializationStatus, certificationServiceStatus, crlServiceStatus.
			if (context.MatchElemTag(Asn1Tag.UNIV, Asn1Tag.PRIM, 10, tmpLen, false))
			{
				int tmpValue = buffer.DecodeEnumValue(Asn1Enumerated._TAG, true, tmpLen.mValue);
				initializationStatus = ESYACAStatus_initializationStatus.ValueOf(tmpValue);
			}
			else
			{
				throw new Asn1MissingRequiredException(buffer);
			}
			if (context.MatchElemTag(Asn1Tag.UNIV, Asn1Tag.PRIM, 10, tmpLen, false))
			{
				int tmpValue = buffer.DecodeEnumValue(Asn1Enumerated._TAG, true, tmpLen.mValue);
				certificationServiceStatus = ESYACAStatus_certificationServiceStatus.ValueOf(tmpValue);
			}
			else
			{
				throw new Asn1MissingRequiredException(buffer);
			}
			if (context.MatchElemTag(Asn1Tag.UNIV, Asn1Tag.PRIM, 10, tmpLen, false))
			{
				int tmpValue = buffer.DecodeEnumValue(Asn1Enumerated._TAG, true, tmpLen.mValue);
				crlServiceStatus = ESYACAStatus_crlServiceStatus.ValueOf(tmpValue);
			}
			else
			{
				throw new Asn1MissingRequiredException(buffer);
			}
		}

		/// <summary>
		/// The result is the sum of the three element lengths plus, with explicit tagging, the
		/// outer tag and length bytes. For example, three single-byte enumerations take 3 bytes
		/// each (tag, length, value), giving 9, and the outer tag and length add 2, for 11.
		/// </summary>
		public  override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int encodeLength = 0;
			int totalEncodeLength = encodeLength;
			// The last component is encoded first, matching the reverse write order used for the
			// outer tag.
			encodeLength = crlServiceStatus.Encode(buffer, true);
			totalEncodeLength += encodeLength;
			encodeLength = certificationServiceStatus.Encode(buffer, true);
			totalEncodeLength += encodeLength;
			encodeLength = initializationStatus.Encode(buffer, true);
			totalEncodeLength += encodeLength;
			if (explicitTagging)
			{
				totalEncodeLength += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalEncodeLength);
			}
			return totalEncodeLength;
		}

		public  override void  Print(System.IO.TextWriter _out, System.String _varName, int _level)
		{
			Indent(_out, _level);
			_out.WriteLine(_varName + " ::= {");
			if (initializationStatus != null)
			{
				initializationStatus.Print(_out, "initializationStatus", _level + 1);
			}
			if (certificationServiceStatus != null)
			{
				certificationServiceStatus.Print(_out, "certificationServiceStatus", _level + 1);
			}
			if (crlServiceStatus != null)
			{
				crlServiceStatus.Print(_out, "crlServiceStatus", _level + 1);
			}
			Indent(_out, _level);
			_out.WriteLine("}");
		}
	}
}
