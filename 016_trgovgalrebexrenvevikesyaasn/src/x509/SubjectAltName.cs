using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.x509
{
    /**
     * <p>
     * This class represents the ASN.1 type <CODE>SubjectAltName</CODE> 
     * which is defined as follows:
     * </p>
     * <pre>
     * SubjectAltName ::= GeneralNames</pre>
     * <p>
     * ASN.1 is defined in ITU-T X.208.
     * </p>
     */
    public class SubjectAltName : GeneralNames
    {
        static SubjectAltName ()
        {
            Asn1Type.SetKey2(_ImplicitValues._rtkey);
        }

        public SubjectAltName()
        {
        }
        /// <summary>
        /// Creates an empty array of the given length, leaving its slots null.
        /// </summary>
        public SubjectAltName(int numRecords)
            : base(numRecords)
        {
        }
        public SubjectAltName(GeneralName[] elements_)
            : base(elements_)
        {
        }
    }
}
