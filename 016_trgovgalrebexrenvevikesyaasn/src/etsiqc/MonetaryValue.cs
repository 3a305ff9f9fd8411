/*
 * Maps a three-field ASN.1 SEQUENCE of currency, amount and exponent to and from BER. Decode reads
 * the fields in that order and throws Asn1MissingRequiredException as soon as one is absent, so a
 * successful decode leaves all three set. Encode writes them last to first and only then the
 * SEQUENCE header, so the encode buffer is filled from its back end.
 */
using Com.Objsys.Asn1.Runtime;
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

public class MonetaryValue : Asn1Type {
    static MonetaryValue()
    {
        // Runs once before the type is first used and hands the package's shared _rtkey array to
        // the runtime.
        Asn1Type.SetKey2(_etsiqcValues._rtkey);
    }

    /// <summary>
    /// These three fields are public and stay null until a constructor or Decode sets them. Encode
    /// dereferences all three without a check.
    /// </summary>
    public Iso4217CurrencyCode currency;
    public Asn1Integer amount;
    public Asn1Integer exponent;

    public MonetaryValue()
    {
	    Init();
    }

    public MonetaryValue(Iso4217CurrencyCode currency_, Asn1Integer amount_, Asn1Integer exponent_)
    {
	    this.currency = currency_;
	    this.amount = amount_;
	    this.exponent = exponent_;
    }

    public MonetaryValue(Iso4217CurrencyCode currency_, long amount_, long exponent_)
    {
	    this.currency = currency_;
	    // The plain numbers are wrapped in new Asn1Integer objects, while the currency object is
	    // kept exactly as passed.
	    this.amount = new Asn1Integer(amount_);
	    this.exponent = new Asn1Integer(exponent_);
    }

    public void Init()
    {
	    currency = null;
	    amount = null;
	    exponent = null;
    }

    public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
    {
	    // With explicit tagging the SEQUENCE tag is matched here and its length returned.
	    // Otherwise the caller has already read the tag and passes the length in.
	    int bufferLength = explicitTagging ?
		    MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;

	    // Clears every field first, so an instance reused for a second decode keeps nothing from
	    // the first.
	    Init();
	    Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, bufferLength);
	    IntHolder lenHolder = new IntHolder();
	    if (!context.Expired())
	    {
		    // The tag is only peeked, not consumed, so currency's own Decode can read it again.
		    // Universal tags 2 (INTEGER) and 19 (PrintableString) are both accepted.
		    Asn1Tag tlvTag = buffer.PeekTag();
		    if (tlvTag.Equals(0x0000, 0x0000, 2) ||
			    tlvTag.Equals(0x0000, 0x0000, 19))
		    {
			    currency = new Iso4217CurrencyCode();
			    currency.Decode(buffer, true, lenHolder.mValue);
		    }
		    else
		    {
			    throw new Asn1MissingRequiredException(buffer);
		    }
	    }
	    else
	    {
		    throw new Asn1MissingRequiredException(buffer);
	    }
	    // The amount must be the next element and must carry universal INTEGER tag 2. Anything
	    // else throws, and the exponent below is checked the same way.
	    if (context.MatchElemTag(0x0000, 0x0000, 0x0002, lenHolder, false))
	    {
		    amount = new Asn1Integer();
		    amount.Decode(buffer, true, lenHolder.mValue);
	    }
	    else
	    {
		    throw new Asn1MissingRequiredException(buffer);
	    }
	    if (context.MatchElemTag(0x0000, 0x0000, 0x0002, lenHolder, false))
	    {
		    exponent = new Asn1Integer();
		    exponent.Decode(buffer, true, lenHolder.mValue);
	    }
	    else
	    {
		    throw new Asn1MissingRequiredException(buffer);
	    }
    }

    public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
    {
	    // Returns the bytes written. For example, exponent 3, amount 3 and currency 5 bytes give
	    // 11, and a two-byte SEQUENCE header under explicit tagging makes 13.
	    int totelmtlen2, encodedLength = 0;

	    totelmtlen2 = exponent.Encode(buffer, true);
	    encodedLength += totelmtlen2;

	    totelmtlen2 = amount.Encode(buffer, true);
	    encodedLength += totelmtlen2;

	    totelmtlen2 = currency.Encode(buffer, true);
	    encodedLength += totelmtlen2;

	    if (explicitTagging)
	    {
		    encodedLength += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, encodedLength);
	    }

	    return encodedLength;
    }

    public override void Print(System.IO.TextWriter _out, string _varName, int _level)
    {
	    // Null fields are skipped. Present ones print one level deeper than the header and the
	    // closing brace.
	    Indent(_out, _level);
	    _out.WriteLine(_varName + " EXPLICIT {");
	    if (currency != null)
	    {
		    currency.Print(_out, "currency", _level + 1);
	    }

	    if (amount != null)
	    {
		    amount.Print(_out, "amount", _level + 1);
	    }

	    if (exponent != null)
	    {
		    exponent.Print(_out, "exponent", _level + 1);
	    }

	    Indent(_out, _level);
	    _out.WriteLine("}");
    }

	} // End of class MonetaryValue
}
