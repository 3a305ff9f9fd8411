/*
 * Wraps a UTF8String holding a MIME type; all encoding and decoding comes from Asn1UTF8String,
 * with the _etsi101733Values key set once per type.
 */
namespace tr.gov.galrebex.renvevik.esya.asn.cms
{
    public class MimeType : Com.Objsys.Asn1.Runtime.Asn1UTF8String
    {
        static MimeType() 
        {
            Com.Objsys.Asn1.Runtime.Asn1Type.SetKey2(_etsi101733Values._rtkey);
        }
        public MimeType() : base()
        {
        }
        public MimeType(System.String value_) : base(value_)
        {
        }
    } // MimeType
} // tr.gov.galrebex.renvevik.esya.asn.cms
