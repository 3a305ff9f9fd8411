/*
 * Wraps an IA5String value as a distinct type, adding only a static initialiser and constructors
 * that pass the string to the base.
 */
using System;



using Com.Objsys.Asn1.Runtime;
namespace tr.gov.galrebex.renvevik.esya.asn.cms
{
	//-----------------------------------------
	// SPuri Type
	//-----------------------------------------
	public partial class SPuri : Asn1IA5String {

		static SPuri()
        {
			SetKey2(_etsi101733Values._rtkey);
        }
		public SPuri ()
		{
		}

		public SPuri (System.String value_) : base(value_)
		{
		}

	} // SPuri
} // end namespace cms
