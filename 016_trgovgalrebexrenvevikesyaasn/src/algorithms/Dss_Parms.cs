/*
 * Converts a BER SEQUENCE of three required integers, in the order p, q, g, to and from a buffer,
 * and prints it as indented text. Unlike DomainParameters, the second member here is q, not g.
 * Decode throws if any of the three integers is missing. Encode writes g, q and p in reverse order
 * and then adds the SEQUENCE header.
 */
using Com.Objsys.Asn1.Runtime;
using System.IO;

namespace tr.gov.galrebex.renvevik.esya.asn.algorithms
{
	public class Dss_Parms : Asn1Type
	{
		public Asn1Integer p;

		public Asn1Integer q;

		public Asn1Integer g;

		static Dss_Parms()
		{
			SetKey2(_algorithmsValues._rtkey);
		}

		public Dss_Parms()
		{
			Init();
		}

		public Dss_Parms(Asn1Integer p_, Asn1Integer q_, Asn1Integer g_)
		{
			p = p_;
			q = q_;
			g = g_;
		}

		/// <summary>
		/// Only for values within the range of a long.
		/// </summary>
		public Dss_Parms(long p_, long q_, long g_)
		{
			p = new Asn1Integer(p_);
			q = new Asn1Integer(q_);
			g = new Asn1Integer(g_);
		}

		public void Init()
		{
			p = null;
			q = null;
			g = null;
		}

		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			// Explicit tagging reads the SEQUENCE tag here; implicit tagging takes the length from
			// the caller.
			int len = explicitTagging ? Asn1Type.MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;
			// Clears the fields so that values from an earlier decode are not mixed with this one.
			Init();
			Asn1BerDecodeContext asn1BerDecodeContext = new Asn1BerDecodeContext(buffer, len);
			IntHolder intHolder = new IntHolder();
			if (asn1BerDecodeContext.MatchElemTag(0, 0, 2, intHolder, false))
			{
				p = new Asn1Integer();
				((Asn1Type)p).Decode(buffer, true, intHolder.mValue);
			}
			else
			{
				throw new Asn1MissingRequiredException(buffer);
			}
			if (asn1BerDecodeContext.MatchElemTag(0, 0, 2, intHolder, false))
			{
				q = new Asn1Integer();
				((Asn1Type)q).Decode(buffer, true, intHolder.mValue);
			}
			else
			{
				throw new Asn1MissingRequiredException(buffer);
			}
			if (asn1BerDecodeContext.MatchElemTag(0, 0, 2, intHolder, false))
			{
				g = new Asn1Integer();
				((Asn1Type)g).Decode(buffer, true, intHolder.mValue);
				// Returns after the third integer; reaching the throw below means g was absent.
				return;
			}
			throw new Asn1MissingRequiredException(buffer);
		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int totalLen = 0;
			// All three fields are dereferenced without a check, so each must be set before
			// encoding.
			int elemLen = ((Asn1Type)g).Encode(buffer, true);
			totalLen += elemLen;
			elemLen = ((Asn1Type)q).Encode(buffer, true);
			totalLen += elemLen;
			elemLen = ((Asn1Type)p).Encode(buffer, true);
			totalLen += elemLen;
			if (explicitTagging)
			{
				totalLen += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalLen);
			}
			return totalLen;
		}

		public override void Print(TextWriter _out, string _varName, int _level)
		{
			Indent(_out, _level);
			_out.WriteLine(_varName + ja.jd.A());
			if (p != null)
			{
				((Asn1Type)p).Print(_out, ja.jd.Fq(), _level + 1);
			}
			if (q != null)
			{
				((Asn1Type)q).Print(_out, ja.jd.FT(), _level + 1);
			}
			if (g != null)
			{
				((Asn1Type)g).Print(_out, ja.jd.FS(), _level + 1);
			}
			Indent(_out, _level);
			_out.WriteLine(ja.jd.b());
		}
	}
}
