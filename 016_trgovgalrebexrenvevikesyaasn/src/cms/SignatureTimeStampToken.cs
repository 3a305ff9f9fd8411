/*
 * Gives the ContentInfo structure its own type name for a signature time-stamp token. Every
 * constructor passes its arguments straight to ContentInfo, and the int[] form takes the content
 * type as arc numbers.
 */
namespace tr.gov.galrebex.renvevik.esya.asn.cms
{
	/// <summary>
	///  SignatureTimeStampToken ::= ContentInfo  
	/// </summary>
	public class SignatureTimeStampToken : ContentInfo
	{
		static SignatureTimeStampToken()
		{
			SetKey2(_etsi101733Values._rtkey);
		}

#region Constructors

		public SignatureTimeStampToken() : base()
		{}

		public SignatureTimeStampToken(Com.Objsys.Asn1.Runtime.Asn1ObjectIdentifier contentType_, Com.Objsys.Asn1.Runtime.Asn1OpenType content_) : base(contentType_, content_)
		{}
		public SignatureTimeStampToken(int[] contentType_, Com.Objsys.Asn1.Runtime.Asn1OpenType content_) : base(contentType_, content_)
		{}
#endregion
	}   //SignatureTimeStampToken
}
