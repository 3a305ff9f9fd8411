/*
 * Reuses ContentInfo's structure and encoding unchanged as a distinct type. It adds only a static
 * initialiser and constructors that pass the content type, as an identifier object or an int
 * array, and the open-type content on to the base.
 */
using System;



using Com.Objsys.Asn1.Runtime;
namespace tr.gov.galrebex.renvevik.esya.asn.cms
{
	//-----------------------------------------
	// TimestampedCertsCRLs Type
	//-----------------------------------------
	public partial class TimestampedCertsCRLs : ContentInfo {

		static TimestampedCertsCRLs()
        {
			SetKey2(_etsi101733Values._rtkey);
        }
		public TimestampedCertsCRLs ()
		{
		}

		public TimestampedCertsCRLs (Asn1ObjectIdentifier contentType_, Asn1OpenType content_) : base(contentType_,content_)
		{
		}

		public TimestampedCertsCRLs (int[] contentType_, Asn1OpenType content_) : base(contentType_,content_)
		{
		}

	} // TimestampedCertsCRLs
} // end namespace cms
