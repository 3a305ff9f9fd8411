/*
 * Gives the MonetaryValue SEQUENCE a second type name. It adds no fields or overrides, so
 * decoding, encoding and printing all come from the base class.
 */
namespace tr.gov.galrebex.renvevik.esya.asn.etsiqc {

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
using IntHolder = Com.Objsys.Asn1.Runtime.IntHolder;

public class QcEuLimitValue : MonetaryValue {
    static QcEuLimitValue()
    {
        // Registers the same _rtkey as the base class, once, before this type is first used.
        Asn1Type.SetKey2(_etsiqcValues._rtkey);
    }

    /// <summary>
    /// The base default constructor runs first, and its Init leaves currency, amount and exponent
    /// null.
    /// </summary>
    public QcEuLimitValue()
    {
    }

    /// <summary>
    /// Both value constructors only forward their arguments to the matching base constructor.
    /// </summary>
    public QcEuLimitValue(Iso4217CurrencyCode currency_, Asn1Integer amount_, Asn1Integer exponent_) : base(currency_, amount_, exponent_)
    {
    }

    public QcEuLimitValue(Iso4217CurrencyCode currency_, long amount_, long exponent_) : base(currency_, amount_, exponent_)
    {
    }

	} // End of class QcEuLimitValue
}
