/*
 * Represents a SEQUENCE of two optional parts, an object identifier and a
 * NameRegistrationAuthorities list, and converts it to and from BER. Decode clears both fields,
 * then tests the next element's tag for each part in turn and leaves a part null when its tag does
 * not match; a missing part is never an error here. Encode writes whichever parts are set, the
 * list before the identifier because the buffer fills backwards, so an instance with both fields
 * null encodes as an empty SEQUENCE. Print brackets the present fields between an opening and a
 * closing line.
 */
using Com.Objsys.Asn1.Runtime;
using System.IO;

namespace tr.gov.galrebex.renvevik.esya.asn.PKIXqualified
{
	public class SemanticsInformation:Asn1Type
	{
		public Asn1ObjectIdentifier semanticsIndentifier;
      public NameRegistrationAuthorities nameRegistrationAuthorities;
      static SemanticsInformation()
		{
			Asn1Type.SetKey2(_PKIXqualifiedValues._rtkey);
		}
		public SemanticsInformation()
		{
			Init();
		}
		public SemanticsInformation(Asn1ObjectIdentifier semanticsIndentifier_, NameRegistrationAuthorities nameRegistrationAuthorities_)
		{
			semanticsIndentifier = semanticsIndentifier_;
			nameRegistrationAuthorities = nameRegistrationAuthorities_;
		}
		public SemanticsInformation(int[] semanticsIndentifier_, NameRegistrationAuthorities nameRegistrationAuthorities_)
		{
			semanticsIndentifier = new Asn1ObjectIdentifier(semanticsIndentifier_);
			nameRegistrationAuthorities = nameRegistrationAuthorities_;
		}
		public void Init()
		{
			semanticsIndentifier = null;
			nameRegistrationAuthorities = null;
		}

      public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			int content_length = explicitTagging ? Asn1Type.MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;
			// Clearing first means a part absent from this input ends up null even on a reused
			// instance.
			Init();
			Asn1BerDecodeContext asn1BerDecodeContext = new Asn1BerDecodeContext(buffer, content_length);
            IntHolder intHolder = new IntHolder();
			// Universal class, primitive form, tag 6: an OBJECT IDENTIFIER.
			if (asn1BerDecodeContext.MatchElemTag((short)0, 0, 6, intHolder, false))
			{
				semanticsIndentifier = new Asn1ObjectIdentifier();
				semanticsIndentifier.Decode(buffer, true, intHolder.mValue);
			}
			// Tag 16 with the constructed bit (32) is a SEQUENCE header, the form the list writes
			// for itself; the list then decodes with explicit tagging.
			if (asn1BerDecodeContext.MatchElemTag((short)0, 32, 16, intHolder, false))
			{
				nameRegistrationAuthorities = new NameRegistrationAuthorities();
				nameRegistrationAuthorities.Decode(buffer, true, intHolder.mValue);
			}
		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int num = 0;
			if (nameRegistrationAuthorities != null)
			{
				int num2 = nameRegistrationAuthorities.Encode(buffer, true);
				num += num2;
			}
			// Both parts are optional here, so either or both may be skipped and num counts only
			// what was written.
			if (semanticsIndentifier != null)
			{
				int num3 = semanticsIndentifier.Encode(buffer, true);
				num += num3;
			}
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
			if (semanticsIndentifier != null)
			{
				semanticsIndentifier.Print(textWriter_out, ja.jd.dA(), _level + 1);
			}
			if (nameRegistrationAuthorities != null)
			{
				nameRegistrationAuthorities.Print(textWriter_out, ja.jd.da(), _level + 1);
			}
         base.Indent(textWriter_out, _level);
         textWriter_out.WriteLine(ja.jd.b());
		}
	}
}
