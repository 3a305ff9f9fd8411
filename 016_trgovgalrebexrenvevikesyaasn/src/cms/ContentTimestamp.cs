using Com.Objsys.Asn1.Runtime;
/*
 * Purpose:     Class declaration for the SEQUENCE 
 *              asn1cdecl type ContentTimestamp. This 
 *              is abstract production to be instantiated such that 
 *              ContentTimestamp can be used in all the generated 
 *              proxy classes. Production is as follows:
 * 
 * ContentTimestamp ::=  ContentInfo
 * -- 
 */

namespace tr.gov.galrebex.renvevik.esya.asn.cms
{
/// <summary>
/// Encoding, decoding and printing are inherited unchanged from ContentInfo. Only the static setup
/// differs, and the constructors just forward.
/// </summary>
public class ContentTimestamp : ContentInfo
{
    static ContentTimestamp()
    {
        SetKey2(_etsi101733Values._rtkey);
    }
    public ContentTimestamp ()
    {
    }

    public ContentTimestamp (Asn1ObjectIdentifier contentType_, 
        Asn1OpenType content_)
     : base (contentType_, content_)
    {
    }

    public ContentTimestamp (int[] contentType_, 
        Asn1OpenType content_)
     : base (contentType_, content_)
    {
    }
}
}
