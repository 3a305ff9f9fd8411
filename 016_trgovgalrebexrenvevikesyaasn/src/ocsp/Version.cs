/*
 * Gives the version INTEGER its own type on top of Asn1Integer. It adds nothing beyond key
 * registration, a constant and constructors.
 */
namespace tr.gov.galrebex.renvevik.esya.asn.ocsp
{

	using Asn1BerDecodeBuffer = Com.Objsys.Asn1.Runtime.Asn1BerDecodeBuffer;
	using Asn1BerDecodeContext = Com.Objsys.Asn1.Runtime.Asn1BerDecodeContext;
	using Asn1BerEncodeBuffer = Com.Objsys.Asn1.Runtime.Asn1BerEncodeBuffer;
	using Asn1DecodeBuffer = Com.Objsys.Asn1.Runtime.Asn1DecodeBuffer;
	using Asn1EncodeBuffer = Com.Objsys.Asn1.Runtime.Asn1EncodeBuffer;
	using Asn1Exception = Com.Objsys.Asn1.Runtime.Asn1Exception;
	using Asn1Integer = Com.Objsys.Asn1.Runtime.Asn1Integer;
	using Asn1InvalidLengthException = Com.Objsys.Asn1.Runtime.Asn1InvalidLengthException;
	using Asn1MissingRequiredException = Com.Objsys.Asn1.Runtime.Asn1MissingRequiredException;
	using Asn1Null = Com.Objsys.Asn1.Runtime.Asn1Null;
	using Asn1Object = Com.Objsys.Asn1.Runtime.Asn1Object;
	using Asn1OpenType = Com.Objsys.Asn1.Runtime.Asn1OpenType;
	using Asn1RuntimeException = Com.Objsys.Asn1.Runtime.Asn1RuntimeException;
	using Asn1Tag = Com.Objsys.Asn1.Runtime.Asn1Tag;
	using Asn1Type = Com.Objsys.Asn1.Runtime.Asn1Type;
    using Com.Objsys.Asn1.Runtime;
    using tr.gov.galrebex.renvevik.esya.asn.ocsp;

    public class Version : Asn1Integer
    {
	    static Version()
	    {
            // Registers the OCSP package key once, before the type is first used.
            Asn1Type.SetKey2(_ocspValues._rtkey);
	    }

	    /// <summary>
	    /// v1 is the value 0, the same value TBSRequest uses as its default and leaves out when
	    /// encoding.
	    /// </summary>
	    public const int v1 = 0;

	    public Version()
	    {
	    }

	    /// <summary>
	    /// Passes the value straight to the Asn1Integer constructor. The parameterless constructor
	    /// above leaves the value to the base default.
	    /// </summary>
	    public Version(long value_) : base(value_)
	    {
	    }
    } // End of class Version
}
