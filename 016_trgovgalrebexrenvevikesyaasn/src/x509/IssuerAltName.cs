/*
 * A GeneralNames sequence under its own type name that adds no fields; its constructors only pass
 * an element count or an existing GeneralName array to GeneralNames.
 */
using Com.Objsys.Asn1.Runtime;


namespace tr.gov.galrebex.renvevik.esya.asn.x509
{
    public class IssuerAltName : GeneralNames
    {


        static IssuerAltName()
        {
            SetKey2(_ImplicitValues._rtkey);
        }


        public IssuerAltName()
        {
        }


        public IssuerAltName(int numRecords)
            : base(numRecords)
        {
        }


        public IssuerAltName(GeneralName[] elements_)
            : base(elements_)
        {
        }

    }
}
