/*
 * Converts a BER SEQUENCE of two required integers, r then s, to and from a buffer and prints them
 * as indented text. Decode resets both fields, reads r and s in order, and throws
 * Asn1MissingRequiredException if either INTEGER is absent. Encode writes s before r, because the
 * encode buffer is filled from its end, then prepends the SEQUENCE header when explicitly tagged.
 */
using Com.Objsys.Asn1.Runtime;
using System.IO;

namespace tr.gov.galrebex.renvevik.esya.asn.algorithms
{
	public class Dss_Sig_Value : Asn1Type
	{
		public Asn1Integer r;

		public Asn1Integer s;

		static Dss_Sig_Value()
		{
			SetKey2(_algorithmsValues._rtkey);
		}

		public Dss_Sig_Value()
		{
			Init();
		}

		public Dss_Sig_Value(Asn1Integer r_, Asn1Integer s_)
		{
			r = r_;
			s = s_;
		}

		public Dss_Sig_Value(long r_, long s_)
		{
			r = new Asn1Integer(r_);
			s = new Asn1Integer(s_);
		}

		public void Init()
		{
			r = null;
			s = null;
		}

		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			int len = explicitTagging ? Asn1Type.MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;
			Init();
			Asn1BerDecodeContext asn1BerDecodeContext = new Asn1BerDecodeContext(buffer, len);
			IntHolder intHolder = new IntHolder();
			// The tag arguments 0, 0, 2 mean universal, primitive, number 2, which is INTEGER.
			if (asn1BerDecodeContext.MatchElemTag(0, 0, 2, intHolder, false))
			{
				r = new Asn1Integer();
				((Asn1Type)r).Decode(buffer, true, intHolder.mValue);
			}
			else
			{
				throw new Asn1MissingRequiredException(buffer);
			}
			if (asn1BerDecodeContext.MatchElemTag(0, 0, 2, intHolder, false))
			{
				s = new Asn1Integer();
				((Asn1Type)s).Decode(buffer, true, intHolder.mValue);
				return;
			}
			// Reached only when the second element is not an INTEGER.
			throw new Asn1MissingRequiredException(buffer);
		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int totalLen = 0;
			int elemLen = ((Asn1Type)s).Encode(buffer, true);
			totalLen += elemLen;
			elemLen = ((Asn1Type)r).Encode(buffer, true);
			totalLen += elemLen;
			if (explicitTagging)
			{
				// Without explicit tagging only the content is written, and the caller supplies
				// the tag.
				totalLen += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalLen);
			}
			return totalLen;
		}

		public override void Print(TextWriter _out, string _varName, int _level)
		{
			Indent(_out, _level);
			_out.WriteLine(_varName + ja.jd.A());
			if (r != null)
			{
				((Asn1Type)r).Print(_out, ja.jd.IA(), _level + 1);
			}
			if (s != null)
			{
				((Asn1Type)s).Print(_out, ja.jd.Ia(), _level + 1);
			}
			Indent(_out, _level);
			_out.WriteLine(ja.jd.b());
		}
	}
}
