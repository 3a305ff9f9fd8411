/*
 * Wraps an OCTET STRING as the CMS message digest value; every constructor defers to
 * Asn1OctetString, and the static constructor hands the _cmsValues key to the runtime once before
 * first use.
 */
namespace tr.gov.galrebex.renvevik.esya.asn.cms
{
    public class MessageDigest : Com.Objsys.Asn1.Runtime.Asn1OctetString
    {
        static MessageDigest() 
        {
            Com.Objsys.Asn1.Runtime.Asn1Type.SetKey2(_cmsValues._rtkey);
        }
        public MessageDigest() : base()
        {
        }
        public MessageDigest(byte[] data) : base(data)
        {
        }
        public MessageDigest(byte[] data, int offset, int nbytes) : base(data, offset, nbytes)
        {
        }
        public MessageDigest(System.String value_) : base(value_)
        {
        }
    } // MessageDigest
} // tr.gov.galrebex.renvevik.esya.asn.cms
