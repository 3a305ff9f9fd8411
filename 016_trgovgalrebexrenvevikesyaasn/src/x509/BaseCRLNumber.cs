/*
 * A big-integer type with no extra fields or checks. Each constructor forwards its arguments to
 * the matching Asn1BigInteger constructor, so encoding and comparison come from the base.
 */
using System;
using Com.Objsys.Asn1.Runtime;
using System.Numerics;

namespace tr.gov.galrebex.renvevik.esya.asn.x509
{
	public class BaseCRLNumber:Asn1BigInteger
	{
		static BaseCRLNumber()
		{
			Com.Objsys.Asn1.Runtime.Asn1Type.SetKey2(_ImplicitValues._rtkey);
		}
		
		public BaseCRLNumber():base()
		{
		}
		
		public BaseCRLNumber(BigInteger value_):base(value_)
		{
		}
		
		public BaseCRLNumber(System.String value_) : base(value_)
		{
		}
		
		public BaseCRLNumber(System.String value_, int radix) : base(value_, radix)
		{
		}
	}
}
