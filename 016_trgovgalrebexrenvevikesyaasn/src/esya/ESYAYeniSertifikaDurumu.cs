/*
 * Wraps one required ENUMERATED field in an ASN.1 SEQUENCE and converts it to and from BER. Decode
 * reads the raw enum integer and maps it through ESYAYeniSertifikaDurumu_durum.ValueOf, so a
 * decoded durum is always one of that type's shared instances. Encode delegates to the field and
 * adds the SEQUENCE header when tagging is explicit.
 */
namespace tr.gov.galrebex.renvevik.esya.asn.esya
{
	
	using System;
	using Com.Objsys.Asn1.Runtime;

	public class ESYAYeniSertifikaDurumu:Asn1Type
	{
		public ESYAYeniSertifikaDurumu_durum durum;

		static ESYAYeniSertifikaDurumu()
		{
			Com.Objsys.Asn1.Runtime.Asn1Type.SetKey2(_esyaValues._rtkey);
		}
		
		public ESYAYeniSertifikaDurumu()
		{
			Init();
		}

		public ESYAYeniSertifikaDurumu(ESYAYeniSertifikaDurumu_durum durum_)
		{
			durum = durum_;
		}
		
		public void  Init()
		{
			durum = null;
		}
		
		public override void  Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			int mark = explicitTagging?MatchTag(buffer, Asn1Tag.SEQUENCE):implicitLength;
			// Because durum is cleared first, it is null when the missing-element exception
			// leaves.
			Init();
			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, mark);
			IntHolder lenHolder = new IntHolder();
			if (context.MatchElemTag((System.Int16) 0, 0, 10, lenHolder, false))
			{
				int i;
				// Tag 10 is universal ENUMERATED. The value is read directly instead of through
				// durum.Decode, and ValueOf throws Asn1InvalidEnumException for anything other
				// than 0 or 1.
				i = buffer.DecodeEnumValue(Asn1Enumerated._TAG, true, lenHolder.mValue);
				durum = ESYAYeniSertifikaDurumu_durum.ValueOf(i);
			}
			else
			{
				throw new Asn1MissingRequiredException(buffer);
			}
			return ;
		}
		
		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int totalBytes_ = 0, enclen_;
			// durum must be non-null here. Example: value 1 encodes as 0A 01 01 (3 bytes);
			// explicit tagging prepends 30 03, so 5 is returned.
			enclen_ = durum.Encode(buffer, true);
			totalBytes_ += enclen_;
			if (explicitTagging)
			{
				totalBytes_ += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalBytes_);
			}
			return totalBytes_;
		}
		public override void  Print(System.IO.TextWriter _out, System.String _varName, int _level)
		{
			Indent(_out, _level);
			_out.WriteLine(_varName + ja.jd.A());
			if (durum != null)
			{
				durum.Print(_out, ja.jd.eS(), _level + 1);
			}
			Indent(_out, _level);
			_out.WriteLine(ja.jd.b());
		}
	}
}
