/*
 * Holds a two-field ASN.1 SEQUENCE, an INTEGER followed by an OCTET STRING, and converts it to and
 * from BER. Decode reads the fields in declared order and throws if either is absent. Encode
 * writes them in reverse order because the encode buffer grows from the back. Print writes only
 * the fields that are set.
 */
namespace tr.gov.galrebex.renvevik.esya.asn.esya
{
	
	using System;
	using Com.Objsys.Asn1.Runtime;

	public class ESYAVTVeri:Asn1Type
	{
		public Asn1Integer anahNo;
		public Asn1OctetString veri;

		/// <summary>
		/// Runs once, before the type is first used, and passes _esyaValues._rtkey to
		/// Asn1Type.SetKey2.
		/// </summary>
		static ESYAVTVeri()
		{
			Com.Objsys.Asn1.Runtime.Asn1Type.SetKey2(_esyaValues._rtkey);
		}
		
		public ESYAVTVeri()
		{
			Init();
		}

		public ESYAVTVeri(Asn1Integer anahNo_, Asn1OctetString veri_)
		{
			anahNo = anahNo_;
			veri = veri_;
		}

		public ESYAVTVeri(long anahNo_, System.Byte[] veri_)
		{
			anahNo = new Asn1Integer(anahNo_);
			veri = new Asn1OctetString(veri_);
		}
		
		public void  Init()
		{
			anahNo = null;
			veri = null;
		}
		
		public override void  Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			// With explicit tagging, the outer SEQUENCE tag is consumed here and its length bounds
			// the context. Otherwise the caller has already read the tag and passes its length.
			int mark = explicitTagging?MatchTag(buffer, Asn1Tag.SEQUENCE):implicitLength;
			Init();
			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, mark);
			IntHolder lenHolder = new IntHolder();
			// Universal class, primitive form, tag 2 is INTEGER. Tag 4 below is OCTET STRING.
			if (context.MatchElemTag((System.Int16) 0, 0, 2, lenHolder, false))
			{
				anahNo = new Asn1Integer();
				anahNo.Decode(buffer, true, lenHolder.mValue);
			}
			else
			{
				throw new Asn1MissingRequiredException(buffer);
			}
			if (context.MatchElemTag((System.Int16) 0, 0, 4, lenHolder, false))
			{
				veri = new Asn1OctetString();
				veri.Decode(buffer, true, lenHolder.mValue);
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
			// Both fields must be non-null before encoding. Example: anahNo 5 with veri
			// {0xAA,0xBB} gives 4 bytes for veri (04 02 AA BB) and 3 for anahNo (02 01 05), 7 in
			// all. With explicit tagging the header 30 07 is added, returning 9.
			enclen_ = veri.Encode(buffer, true);
			totalBytes_ += enclen_;
			enclen_ = anahNo.Encode(buffer, true);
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
			if (anahNo != null)
			{
				anahNo.Print(_out, ja.jd.eP(), _level + 1);
			}
			if (veri != null)
			{
				veri.Print(_out, ja.jd.er(), _level + 1);
			}
			Indent(_out, _level);
			_out.WriteLine(ja.jd.b());
		}
	}
}
