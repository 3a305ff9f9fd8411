/*
 * Restricts a PrintableString to 1 to 16 characters and throws Asn1ConsVioException for any length
 * outside that range, whether decoding or encoding.
 */
using System;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.x509
{
	public class PDSName : Asn1PrintableString
	{
		static PDSName ()
		{
			Asn1Type.SetKey2 (_ExplicitValues._rtkey);
		}

		public PDSName ()
			: base ()
		{
		}

		public PDSName (System.String value_)
			: base (value_)
		{
		}

		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength) 
		{
			base.Decode (buffer, explicitTagging, implicitLength);
			// This check has to follow base.Decode, because the length is only known once the
			// string has been read.
			if(this.Length <1 || this.Length > 16)
				throw new Asn1ConsVioException (( "length(PDSName) <1 <= 16" ), this.Length);
		}

		public override int Encode (Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			if(this.Length <1 || this.Length > 16)
				throw new Asn1ConsVioException (( "length(PDSName) <1 <= 16" ), this.Length);
			return base.Encode(buffer, explicitTagging);
		}
	} /* END OF CLASS */
} // namespace
