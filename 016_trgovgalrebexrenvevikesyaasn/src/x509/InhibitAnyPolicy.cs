/*
 * An ASN.1 INTEGER type that inherits all of its encoding from Asn1Integer and can be built empty
 * or from a long value.
 */
using Com.Objsys.Asn1.Runtime;


namespace tr.gov.galrebex.renvevik.esya.asn.x509
{
    public class InhibitAnyPolicy : Asn1Integer
    {


        static InhibitAnyPolicy()
        {
            SetKey2(_ImplicitValues._rtkey);
        }


        public InhibitAnyPolicy()
        {
        }


        public InhibitAnyPolicy(long value_)
            : base(value_)
        {
        }

    }
}
