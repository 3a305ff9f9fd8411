/*
 * Represents an ASN.1 OCTET STRING type with no extra rules, adding only constructors that pass
 * bytes, a byte range or a string through to Asn1OctetString.
 */
using System;

using Com.Objsys.Asn1.Runtime;

using tr.gov.galrebex.renvevik.esya.asn.esya;

namespace tr.gov.galrebex.renvevik.esya.asn.esya
{
	public class ESYACardSerialNumber : Asn1OctetString
	{
		
		static ESYACardSerialNumber()
		{
			SetKey2(_esyaValues._rtkey);
		}

		public ESYACardSerialNumber()
		{
		}

		public ESYACardSerialNumber(byte[] data) : base(data)
		{
		}

		public ESYACardSerialNumber(byte[] data, int offset, int nbytes) : base(data, offset, nbytes)
		{
		}

		public ESYACardSerialNumber(System.String value_) : base(value_)
		{
		}
	}
}
