/*
 * Holds a BER SEQUENCE of three required integers p, g and q, an optional integer j and an
 * optional nested ValidationParms. It converts that sequence to and from a BER buffer and prints
 * it as indented text. Decode reads the members in declaration order and throws on a missing
 * required one. Encode writes them in reverse order, because the encode buffer is filled from its
 * end toward its start, and then prepends the SEQUENCE header. Init resets every member to null
 * and runs at the start of each Decode.
 */
using Com.Objsys.Asn1.Runtime;
using System.IO;

namespace tr.gov.galrebex.renvevik.esya.asn.algorithms
{
	public class DomainParameters : Asn1Type
	{
		public Asn1Integer p;

		public Asn1Integer g;

		public Asn1Integer q;

		/// <summary>
		/// Optional: it stays null when the encoded sequence omits it, and Encode then skips it.
		/// </summary>
		public Asn1Integer j;

		public ValidationParms validationParms;

		static DomainParameters()
		{
			SetKey2(_algorithmsValues._rtkey);
		}

		public DomainParameters()
		{
			Init();
		}

		public DomainParameters(Asn1Integer p_, Asn1Integer g_, Asn1Integer q_, Asn1Integer j_, ValidationParms validationParms_)
		{
			p = p_;
			g = g_;
			q = q_;
			j = j_;
			validationParms = validationParms_;
		}

		/// <summary>
		/// Leaves j and validationParms at their default null, so Encode writes only the three
		/// required integers.
		/// </summary>
		public DomainParameters(Asn1Integer p_, Asn1Integer g_, Asn1Integer q_)
		{
			p = p_;
			g = g_;
			q = q_;
		}

		/// <summary>
		/// Convenience form for values that fit in a long; larger integers need the Asn1Integer
		/// constructor.
		/// </summary>
		public DomainParameters(long p_, long g_, long q_, long j_, ValidationParms validationParms_)
		{
			p = new Asn1Integer(p_);
			g = new Asn1Integer(g_);
			q = new Asn1Integer(q_);
			j = new Asn1Integer(j_);
			validationParms = validationParms_;
		}

		public DomainParameters(long p_, long g_, long q_)
		{
			p = new Asn1Integer(p_);
			g = new Asn1Integer(g_);
			q = new Asn1Integer(q_);
		}

		public void Init()
		{
			p = null;
			g = null;
			q = null;
			j = null;
			validationParms = null;
		}

		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			// With explicit tagging the SEQUENCE tag is read here and its length is used;
			// otherwise the caller has already consumed the tag and passes the length in.
			int len = explicitTagging ? Asn1Type.MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;
			// Clears earlier values, so an optional member absent from this input does not keep a
			// value from a previous decode.
			Init();
			Asn1BerDecodeContext asn1BerDecodeContext = new Asn1BerDecodeContext(buffer, len);
			IntHolder intHolder = new IntHolder();
			// The arguments 0, 0, 2 match a universal, primitive tag with number 2, which is the
			// INTEGER tag; the matched length lands in intHolder.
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
				g = new Asn1Integer();
				((Asn1Type)g).Decode(buffer, true, intHolder.mValue);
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
			// There is no else branch because j is optional: if the next element is not an
			// INTEGER, j stays null and decoding moves on.
			if (asn1BerDecodeContext.MatchElemTag(0, 0, 2, intHolder, false))
			{
				j = new Asn1Integer();
				((Asn1Type)j).Decode(buffer, true, intHolder.mValue);
			}
			// Tag 0, 32, 16 is a universal constructed SEQUENCE, the form ValidationParms is
			// encoded in.
			if (asn1BerDecodeContext.MatchElemTag(0, 32, 16, intHolder, false))
			{
				validationParms = new ValidationParms();
				validationParms.Decode(buffer, true, intHolder.mValue);
			}
		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int totalLen = 0;
			int elemLen;
			// Members are written last to first: for the order p g q j v, v is written first so
			// that it ends up last in the output.
			if (validationParms != null)
			{
				elemLen = validationParms.Encode(buffer, true);
				totalLen += elemLen;
			}
			if (j != null)
			{
				elemLen = ((Asn1Type)j).Encode(buffer, true);
				totalLen += elemLen;
			}
			// p, g and q are encoded without a null check, so they must be set beforehand.
			elemLen = ((Asn1Type)q).Encode(buffer, true);
			totalLen += elemLen;
			elemLen = ((Asn1Type)g).Encode(buffer, true);
			totalLen += elemLen;
			elemLen = ((Asn1Type)p).Encode(buffer, true);
			totalLen += elemLen;
			if (explicitTagging)
			{
				// Adds the header length to the content length, so the return value counts every
				// byte written.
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
			if (g != null)
			{
				((Asn1Type)g).Print(_out, ja.jd.FS(), _level + 1);
			}
			if (q != null)
			{
				((Asn1Type)q).Print(_out, ja.jd.FT(), _level + 1);
			}
			if (j != null)
			{
				((Asn1Type)j).Print(_out, ja.jd.hZ(), _level + 1);
			}
			if (validationParms != null)
			{
				validationParms.Print(_out, ja.jd.hz(), _level + 1);
			}
			Indent(_out, _level);
			_out.WriteLine(ja.jd.b());
		}
	}
}
