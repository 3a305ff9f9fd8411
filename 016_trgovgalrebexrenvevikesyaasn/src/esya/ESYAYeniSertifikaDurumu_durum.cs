/*
 * Defines a two-valued ASN.1 ENUMERATED, 0 and 1, handed out as lazily created shared instances by
 * askida() and gecerli(). ValueOf maps an integer onto those instances. Decode and Encode both
 * throw Asn1InvalidEnumException for any other value, so out-of-range numbers are neither accepted
 * from nor written to the wire.
 */
namespace tr.gov.galrebex.renvevik.esya.asn.esya
{
	
	using System;
	using Com.Objsys.Asn1.Runtime;
	
	public class ESYAYeniSertifikaDurumu_durum:Asn1Enumerated
	{
		static ESYAYeniSertifikaDurumu_durum()
		{
			Com.Objsys.Asn1.Runtime.Asn1Type.SetKey2(_esyaValues._rtkey);
		}
		
		/// <summary>
		/// Protected, so code outside this type and its subclasses gets values only through the
		/// factories.
		/// </summary>
		protected ESYAYeniSertifikaDurumu_durum(int value_):base(value_)
		{
		}
		
		private static ESYAYeniSertifikaDurumu_durum _askida;
		private static ESYAYeniSertifikaDurumu_durum _gecerli;
		
		/// <summary>
		/// Created on first call and reused afterwards, so every caller shares one object.
		/// </summary>
		public static ESYAYeniSertifikaDurumu_durum askida()
		{
			if (_askida == null)
				_askida = new ESYAYeniSertifikaDurumu_durum(0);
			return _askida;
		}
		
		public static ESYAYeniSertifikaDurumu_durum gecerli()
		{
			if (_gecerli == null)
				_gecerli = new ESYAYeniSertifikaDurumu_durum(1);
			return _gecerli;
		}
		
		/// <summary>
		/// Example: ValueOf(1) returns the same object as gecerli(), while ValueOf(2) throws.
		/// </summary>
		public static ESYAYeniSertifikaDurumu_durum ValueOf(int _value)
		{
			switch (_value)
			{
				
				case 0:  return askida();
				
				case 1:  return gecerli();
				
				default: throw new Asn1InvalidEnumException(_value);
				
			}
		}
		
		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			base.Decode(buffer, explicitTagging, implicitLength);
			// The range is checked after the base decode has set mValue.
			if (mValue != 0 && mValue != 1)
			{
				throw new Asn1InvalidEnumException(mValue);
			}
		}
		
		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			if (mValue != 0 && mValue != 1)
			{
				throw new Asn1InvalidEnumException(mValue);
			}
			return base.Encode(buffer, explicitTagging);
		}
		
		public override System.String ToString()
		{
			// Values other than 0 and 1 get the default string here instead of throwing.
			switch (mValue)
			{
				
				case 0:  return ja.jd.es();
				
				case 1:  return ja.jd.eT();
				
				default: return ja.jd.D();
				
			}
		}
		
		public override void Print(System.IO.TextWriter _out, System.String _varName, int _level)
		{
			Indent(_out, _level);
			_out.WriteLine(_varName + ja.jd.aD() + ToString());
		}
	}
}
