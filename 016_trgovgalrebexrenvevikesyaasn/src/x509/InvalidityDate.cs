/*
 * An ASN.1 GeneralizedTime type built on Asn1GeneralizedTime. The parameterless constructor passes
 * true as the DER flag, while the others pass the caller's string, flag, or both to the base
 * class.
 */
using Com.Objsys.Asn1.Runtime;


namespace tr.gov.galrebex.renvevik.esya.asn.x509
{
    public class InvalidityDate : Asn1GeneralizedTime
    {


        static InvalidityDate()
        {
            SetKey2(_ImplicitValues._rtkey);
        }


        public InvalidityDate()
            : base(true)
        {
        }


        public InvalidityDate(bool useDER)
            : base(useDER)
        {
        }


        public InvalidityDate(string value)
            : base(value)
        {
        }


        public InvalidityDate(string value, bool useDER)
            : base(value, useDER)
        {
        }

    }
}
