/*
 * ContentInfo subtype that adds no fields and hands content type and content to the base
 * constructors; its static constructor registers the _etsi101733Values key with Asn1Type.
 */
using Com.Objsys.Asn1.Runtime;
namespace tr.gov.galrebex.renvevik.esya.asn.cms {
    using tr.gov.galrebex.renvevik.esya.asn.util;
    public class ESCTimeStampToken: ContentInfo {
	   static ESCTimeStampToken() {
			Asn1Type.SetKey2 (_etsi101733Values._rtkey);
	   }


		public ESCTimeStampToken()
		{
		}


		/**
		 * Constructor.
		 */
		public ESCTimeStampToken(Asn1ObjectIdentifier contentType_, Asn1OpenType content_):base(contentType_, content_){
		    }


		/**
		 * Constructor.
		 */
		public ESCTimeStampToken(int[] contentType_, Asn1OpenType content_):base(contentType_, content_){
		    }

	}

}
