/*
 * Wraps an INTEGER restricted to 0 or 1, the two named constants, checked on both decode and
 * encode.
 */
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.PKIXqualified
{
	public class PredefinedBiometricType:Asn1Integer
	{
		public const int picture = 0;
		public const int handwritten_signature = 1;
		static PredefinedBiometricType()
		{
			Asn1Type.SetKey2(_PKIXqualifiedValues._rtkey);
		}
		public PredefinedBiometricType()
		{
		}
		public PredefinedBiometricType(long value_) : base(value_)
		{
		}
		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			base.Decode(buffer, explicitTagging, implicitLength);
			// The check follows base.Decode, so a rejected value such as 2 is already in mValue
			// when the exception is thrown.
			if (mValue != 0L && mValue != 1L)
			{
            throw new Asn1ConsVioException(ja.jd.bk(), mValue);
			}
		}
		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
         // Checked before base.Encode, so nothing reaches the buffer for an out-of-range value.
         if (mValue != 0L && mValue != 1L)
         {
            throw new Asn1ConsVioException(ja.jd.bk(), mValue);
         }
         return base.Encode(buffer, explicitTagging);
		}
	}
}
