/*
 * Represents a SEQUENCE of a required object identifier followed by an optional value of any type,
 * and converts it to and from BER. Decode clears both fields, requires the identifier as the first
 * element, and takes anything left in the content as the optional open-type value. Encode writes
 * the optional part first and the identifier after it, since the buffer fills backwards, then adds
 * the SEQUENCE header when tagging is explicit. Print writes an opening line, each present field
 * one level deeper, and a closing line.
 */
using Com.Objsys.Asn1.Runtime;
using System.IO;

namespace tr.gov.galrebex.renvevik.esya.asn.PKIXqualified
{
	public class QCStatement:Asn1Type
	{
		public Asn1ObjectIdentifier statementId;
      public Asn1OpenType statementInfo;
      static QCStatement()
		{
			Asn1Type.SetKey2(_PKIXqualifiedValues._rtkey);
		}
		public QCStatement()
		{
			Init();
		}
		public QCStatement(Asn1ObjectIdentifier statementId_, Asn1OpenType statementInfo_)
		{
			statementId = statementId_;
			statementInfo = statementInfo_;
		}
		public QCStatement(Asn1ObjectIdentifier statementId_)
		{
			statementId = statementId_;
			statementInfo = null;
		}
		public QCStatement(int[] statementId_, Asn1OpenType statementInfo_)
		{
			statementId = new Asn1ObjectIdentifier(statementId_);
			statementInfo = statementInfo_;
		}
		public QCStatement(int[] statementId_)
		{
			statementId = new Asn1ObjectIdentifier(statementId_);
			statementInfo = null;
		}
		public void Init()
		{
			statementId = null;
			statementInfo = null;
		}

      public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			int content_length = explicitTagging ? Asn1Type.MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;
			// Clearing first keeps a reused instance from holding an old statementInfo when the
			// new input has none.
			Init();
			Asn1BerDecodeContext asn1BerDecodeContext = new Asn1BerDecodeContext(buffer, content_length);
            IntHolder intHolder = new IntHolder();
			// Universal class, primitive form, tag 6 (OBJECT IDENTIFIER); any other first element
			// raises Asn1MissingRequiredException.
			if (asn1BerDecodeContext.MatchElemTag((short)0, 0, 6, intHolder, false))
			{
				statementId = new Asn1ObjectIdentifier();
				statementId.Decode(buffer, true, intHolder.mValue);
			}
			else
			{
				throw new Asn1MissingRequiredException(buffer);
			}
			// Only one further element is read here, whatever its tag.
			if (!asn1BerDecodeContext.Expired())
			{
				statementInfo = new Asn1OpenType();
				statementInfo.Decode(buffer, true, 0);
			}
		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int num = 0;
			if (statementInfo != null)
			{
				int num2 = statementInfo.Encode(buffer, true);
				num += num2;
			}
			// statementId has no null check, so it must be set before Encode is called.
			int num3 = statementId.Encode(buffer, true);
			num += num3;
			if (explicitTagging)
			{
				num += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, num);
			}
			return num;
		}

		public override void Print(TextWriter textWriter_out, string text_varName, int _level)
		{
			base.Indent(textWriter_out, _level);
            textWriter_out.WriteLine(text_varName + ja.jd.A());
			if (statementId != null)
			{
				statementId.Print(textWriter_out, ja.jd.DZ(), _level + 1);
			}
			if (statementInfo != null)
			{
				statementInfo.Print(textWriter_out, ja.jd.Dz(), _level + 1);
			}
         base.Indent(textWriter_out, _level);
         textWriter_out.WriteLine(ja.jd.b());
		}
	}
}
