/*
 * Represents a name as a PrintableString whose length must be between 1 and 256 characters. The
 * length is checked after the base decoder reads the string and before the base encoder writes it,
 * and a failure throws Asn1ConsVioException.
 */
using System;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.x509
{
    public class CommonName: Asn1PrintableString
    {
        static CommonName()
        {
            SetKey2(_ExplicitValues._rtkey);
        }

        public CommonName()
        {
        }

        public CommonName(System.String value_):
                    base(value_)
        {
        }
        
        public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
        {
            base.Decode(buffer, explicitTagging, implicitLength);

            // The bounds are inclusive, so lengths 1 and 256 pass while an empty string or a
            // 257-character string fails.
            if(this.Length < 1 || this.Length > 256)
            {
                throw(new Asn1ConsVioException("CommonName", this.Length));
            }
        }

        public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
        {
            if(this.Length < 1 || this.Length > 256)
            {
                throw(new Asn1ConsVioException("CommonName", this.Length));
            }
            return base.Encode(buffer, explicitTagging);
        }
   
    } // end of class
    
} // end of namespace
