/*
 * An ASN.1 object identifier type that inherits its encoding from Asn1ObjectIdentifier and can be
 * built empty or from an array of arc numbers.
 */
using Com.Objsys.Asn1.Runtime;


namespace tr.gov.galrebex.renvevik.esya.asn.x509
{
    public class HoldInstructionCode : Asn1ObjectIdentifier
    {


        static HoldInstructionCode()
        {
            SetKey2(_ImplicitValues._rtkey);
        }


        public HoldInstructionCode()
        {
        }


        public HoldInstructionCode(int[] value_)
            : base(value_)
        {
        }

    }
}
