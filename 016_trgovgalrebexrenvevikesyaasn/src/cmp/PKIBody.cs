/*
 * Holds one alternative of a tagged CHOICE for CMP message bodies and converts it to and from BER.
 * Each alternative has a byte choice ID from 1 to 28. On the wire it is a constructed
 * context-specific tag numbered one less, from [0] to [27], wrapping the element's own encoding.
 * Callers pick an alternative through the two-argument constructor or a Set_ method, and Decode
 * sets both ID and element from the incoming tag. Encode, ElemName and Print read the stored ID
 * back. The ID and the element's runtime type must agree, because Encode casts the element to the
 * type it expects for that ID.
 */
using System;
using System.IO;
using System.Numerics;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.cmp
{
/// <summary>
/// Several alternatives share one element type: CertReqMessages backs ir, cr, kur, krr, ccr and
/// cvcReq, and CertRepMessage backs ip, cp, kup and ccp. So the choice ID, not the element's type,
/// tells which alternative this body carries.
/// </summary>
public class PKIBody: Asn1Choice {


	/// <summary>
	/// Creates a body with no alternative chosen; fill it with a Set_ method or Decode before
	/// calling Encode.
	/// </summary>
	public PKIBody()
	{
	}

	/// <summary>
	/// Stores the element under the given ID without checking that its type fits. Passing _KRP with
	/// a CertRepMessage is accepted here but makes Encode throw InvalidCastException when it casts
	/// to KeyRecRepContent.
	/// </summary>
	public PKIBody(byte choiceId_, Asn1Type element_)
	{

    SetElement(choiceId_, element_);

	}

	public  override string ElemName
	{
		get
		{
		    // Maps the current choice ID to the alternative's name held in _cmpValues. Print uses
		    // this name as the label of the nested element, and any ID outside 1..28 falls through
		    // to _AnonymousDefault.
		    switch(this.choiceID) {
                case _IR: return _cmpValues._IR;
                case _IP: return _cmpValues._IP;
                case _CR: return _cmpValues._CR;
                case _CP: return _cmpValues._CP;
                case _P10CR: return _cmpValues._P10CR;
                case _POPDECC: return _cmpValues._POPDECC;
                case _POPDECR: return _cmpValues._POPDECR;
                case _KUR: return _cmpValues._KUR;
                case _KUP: return _cmpValues._KUP;
                case _KRR: return _cmpValues._KRR;
                case _KRP: return _cmpValues._KRP;
                case _RR: return _cmpValues._RR;
                case _RP: return _cmpValues._RP;
                case _CCR: return _cmpValues._CCR;
                case _CCP: return _cmpValues._CCP;
                case _CKUANN: return _cmpValues._CKUANN;
                case _CANN: return _cmpValues._CANN;
                case _RANN: return _cmpValues._RANN;
                case _CRLANN: return _cmpValues._CRLANN;
                case _PKICONF: return _cmpValues._PKICONF;
                case _NESTED: return _cmpValues._NESTED;
                case _GENM: return _cmpValues._GENM;
                case _GENP: return _cmpValues._GENP;
                case _ERROR: return _cmpValues._ERROR;
                case _CERTCONF: return _cmpValues._CERTCONF;
                case _POLLREQ: return _cmpValues._POLLREQ;
                case _POLLREP: return _cmpValues._POLLREP;
                case _CVCREQ: return _cmpValues._CVCREQ;
                default: return _cmpValues._AnonymousDefault;
            }
		}
	}

	/// <summary>
	/// Each choice ID is one above the context tag number of its alternative: _IR is 1 for tag [0],
	/// _KRP is 11 for tag [10] and _CVCREQ is 28 for tag [27]. Decode, Encode, ElemName and the
	/// Set_ methods all depend on this pairing.
	/// </summary>
	public const byte _IR = 1;
	public const byte _IP = 2;
	public const byte _CR = 3;
	public const byte _CP = 4;
	public const byte _P10CR = 5;
	public const byte _POPDECC = 6;
	public const byte _POPDECR = 7;
	public const byte _KUR = 8;
	public const byte _KUP = 9;
	public const byte _KRR = 10;
	public const byte _KRP = 11;
	public const byte _RR = 12;
	public const byte _RP = 13;
	public const byte _CCR = 14;
	public const byte _CCP = 15;
	public const byte _CKUANN = 16;
	public const byte _CANN = 17;
	public const byte _RANN = 18;
	public const byte _CRLANN = 19;
	public const byte _PKICONF = 20;
	public const byte _NESTED = 21;
	public const byte _GENM = 22;
	public const byte _GENP = 23;
	public const byte _ERROR = 24;
	public const byte _CERTCONF = 25;
	public const byte _POLLREQ = 26;
	public const byte _POLLREP = 27;
	public const byte _CVCREQ = 28;

	/// <summary>
	/// Each Set_ method passes a literal ID equal to the matching constant, here 1 for _IR. If a
	/// constant changed without its literal, the setter would store an ID that Encode and ElemName
	/// read as a different alternative.
	/// </summary>
	public void Set_ir(tr.gov.galrebex.renvevik.esya.asn.crmf.CertReqMessages value) 
	{
		SetElement(1, value);
	}

	public void Set_ip(CertRepMessage value) 
	{
		SetElement(2, value);
	}

	public void Set_cr(tr.gov.galrebex.renvevik.esya.asn.crmf.CertReqMessages value) 
	{
		SetElement(3, value);
	}

	public void Set_cp(CertRepMessage value) 
	{
		SetElement(4, value);
	}

	/// <summary>
	/// This alternative takes its element from the pkcs10 namespace rather than crmf, and pairs
	/// with ID 5 and tag [4].
	/// </summary>
	public void Set_p10cr(tr.gov.galrebex.renvevik.esya.asn.pkcs10.CertificationRequest value) 
	{
		SetElement(5, value);
	}

	public void Set_popdecc(POPODecKeyChallContent value) 
	{
		SetElement(6, value);
	}

	public void Set_popdecr(POPODecKeyRespContent value) 
	{
		SetElement(7, value);
	}

	public void Set_kur(tr.gov.galrebex.renvevik.esya.asn.crmf.CertReqMessages value) 
	{
		SetElement(8, value);
	}

	public void Set_kup(CertRepMessage value) 
	{
		SetElement(9, value);
	}

	public void Set_krr(tr.gov.galrebex.renvevik.esya.asn.crmf.CertReqMessages value) 
	{
		SetElement(10, value);
	}

	public void Set_krp(KeyRecRepContent value) 
	{
		SetElement(11, value);
	}

	public void Set_rr(RevReqContent value) 
	{
		SetElement(12, value);
	}

	public void Set_rp(RevRepContent value) 
	{
		SetElement(13, value);
	}

	public void Set_ccr(tr.gov.galrebex.renvevik.esya.asn.crmf.CertReqMessages value) 
	{
		SetElement(14, value);
	}

	public void Set_ccp(CertRepMessage value) 
	{
		SetElement(15, value);
	}

	public void Set_ckuann(CAKeyUpdAnnContent value) 
	{
		SetElement(16, value);
	}

	/// <summary>
	/// cann stores a CMPCertificate under ID 17, written as tag [16].
	/// </summary>
	public void Set_cann(CMPCertificate value) 
	{
		SetElement(17, value);
	}

	public void Set_rann(RevAnnContent value) 
	{
		SetElement(18, value);
	}

	public void Set_crlann(CRLAnnContent value) 
	{
		SetElement(19, value);
	}

	/// <summary>
	/// Takes no argument because the alternative carries only NULL, so the shared
	/// Asn1Null.NULL_VALUE is stored. Encode then writes B3 02 05 00: tag [19] constructed (0xA0 |
	/// 0x13 = 0xB3), length 2, then the two-byte NULL.
	/// </summary>
	public void Set_pkiconf() 
	{
		SetElement(20, Asn1Null.NULL_VALUE);
	}

	/// <summary>
	/// nested stores a PKIMessages under ID 21, written as tag [20].
	/// </summary>
	public void Set_nested(PKIMessages value) 
	{
		SetElement(21, value);
	}

	public void Set_genm(GenMsgContent value) 
	{
		SetElement(22, value);
	}

	public void Set_genp(GenRepContent value) 
	{
		SetElement(23, value);
	}

	public void Set_error(ErrorMsgContent value) 
	{
		SetElement(24, value);
	}

	public void Set_certConf(CertConfirmContent value) 
	{
		SetElement(25, value);
	}

	public void Set_pollReq(PollReqContent value) 
	{
		SetElement(26, value);
	}

	public void Set_pollRep(PollRepContent value) 
	{
		SetElement(27, value);
	}

	/// <summary>
	/// Last alternative: ID 28, written as tag [27].
	/// </summary>
	public void Set_cvcReq(tr.gov.galrebex.renvevik.esya.asn.crmf.CertReqMessages value) 
	{
		SetElement(28, value);
	}

	/// <summary>
	/// Reads one tag and length, then tests the tag against each alternative in turn. A match needs
	/// context class, constructed form and the exact number, so a primitive [3] or any universal
	/// tag matches nothing and ends in the exception at the bottom. The explicitTagging and
	/// implicitLength arguments are not read, since the choice has no tag of its own.
	/// </summary>
	public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
	{

		Asn1Tag tlvTag_ = new Asn1Tag();
		buffer.Mark();
		// decodedLength_ is the length of the wrapper's contents and is handed to the chosen
		// element's Decode. The tag number read here selects both the element type and the choice
		// ID.
		int decodedLength_ = buffer.DecodeTagAndLength(tlvTag_);

		/********** 
		    ir [0] explicit CertReqMessages 
		 **********/
		if (tlvTag_.Equals(Asn1Tag.CTXT, Asn1Tag.CONS, 0x0)) {
			tr.gov.galrebex.renvevik.esya.asn.crmf.CertReqMessages element_ = new tr.gov.galrebex.renvevik.esya.asn.crmf.CertReqMessages();
			// The inner element is decoded with explicit tagging, so it reads its own tag inside
			// the [0] wrapper. SetElement runs only after Decode returns, so a failed decode
			// leaves no new element stored.
			element_.Decode(buffer, true, decodedLength_);
			SetElement(_IR, element_);
			return;
		}

		/********** 
		    ip [1] explicit CertRepMessage 
		 **********/
		if (tlvTag_.Equals(Asn1Tag.CTXT, Asn1Tag.CONS, 0x1)) {
			CertRepMessage element_ = new CertRepMessage();
			element_.Decode(buffer, true, decodedLength_);
			SetElement(_IP, element_);
			return;
		}

		/********** 
		    cr [2] explicit CertReqMessages 
		 **********/
		if (tlvTag_.Equals(Asn1Tag.CTXT, Asn1Tag.CONS, 0x2)) {
			tr.gov.galrebex.renvevik.esya.asn.crmf.CertReqMessages element_ = new tr.gov.galrebex.renvevik.esya.asn.crmf.CertReqMessages();
			element_.Decode(buffer, true, decodedLength_);
			SetElement(_CR, element_);
			return;
		}

		/********** 
		    cp [3] explicit CertRepMessage 
		 **********/
		if (tlvTag_.Equals(Asn1Tag.CTXT, Asn1Tag.CONS, 0x3)) {
			CertRepMessage element_ = new CertRepMessage();
			element_.Decode(buffer, true, decodedLength_);
			SetElement(_CP, element_);
			return;
		}

		/********** 
		    p10cr [4] explicit CertificationRequest 
		 **********/
		if (tlvTag_.Equals(Asn1Tag.CTXT, Asn1Tag.CONS, 0x4)) {
			tr.gov.galrebex.renvevik.esya.asn.pkcs10.CertificationRequest element_ = new tr.gov.galrebex.renvevik.esya.asn.pkcs10.CertificationRequest();
			element_.Decode(buffer, true, decodedLength_);
			SetElement(_P10CR, element_);
			return;
		}

		/********** 
		    popdecc [5] explicit POPODecKeyChallContent 
		 **********/
		if (tlvTag_.Equals(Asn1Tag.CTXT, Asn1Tag.CONS, 0x5)) {
			POPODecKeyChallContent element_ = new POPODecKeyChallContent();
			element_.Decode(buffer, true, decodedLength_);
			SetElement(_POPDECC, element_);
			return;
		}

		/********** 
		    popdecr [6] explicit POPODecKeyRespContent 
		 **********/
		if (tlvTag_.Equals(Asn1Tag.CTXT, Asn1Tag.CONS, 0x6)) {
			POPODecKeyRespContent element_ = new POPODecKeyRespContent();
			element_.Decode(buffer, true, decodedLength_);
			SetElement(_POPDECR, element_);
			return;
		}

		/********** 
		    kur [7] explicit CertReqMessages 
		 **********/
		if (tlvTag_.Equals(Asn1Tag.CTXT, Asn1Tag.CONS, 0x7)) {
			tr.gov.galrebex.renvevik.esya.asn.crmf.CertReqMessages element_ = new tr.gov.galrebex.renvevik.esya.asn.crmf.CertReqMessages();
			element_.Decode(buffer, true, decodedLength_);
			SetElement(_KUR, element_);
			return;
		}

		/********** 
		    kup [8] explicit CertRepMessage 
		 **********/
		if (tlvTag_.Equals(Asn1Tag.CTXT, Asn1Tag.CONS, 0x8)) {
			CertRepMessage element_ = new CertRepMessage();
			element_.Decode(buffer, true, decodedLength_);
			SetElement(_KUP, element_);
			return;
		}

		/********** 
		    krr [9] explicit CertReqMessages 
		 **********/
		if (tlvTag_.Equals(Asn1Tag.CTXT, Asn1Tag.CONS, 0x9)) {
			tr.gov.galrebex.renvevik.esya.asn.crmf.CertReqMessages element_ = new tr.gov.galrebex.renvevik.esya.asn.crmf.CertReqMessages();
			element_.Decode(buffer, true, decodedLength_);
			SetElement(_KRR, element_);
			return;
		}

		/********** 
		    krp [10] explicit KeyRecRepContent 
		 **********/
		if (tlvTag_.Equals(Asn1Tag.CTXT, Asn1Tag.CONS, 0x0A)) {
			// Tag numbers from [10] onward are written in hex; 0x0A here pairs with choice ID 11.
			KeyRecRepContent element_ = new KeyRecRepContent();
			element_.Decode(buffer, true, decodedLength_);
			SetElement(_KRP, element_);
			return;
		}

		/********** 
		    rr [11] explicit RevReqContent 
		 **********/
		if (tlvTag_.Equals(Asn1Tag.CTXT, Asn1Tag.CONS, 0x0B)) {
			RevReqContent element_ = new RevReqContent();
			element_.Decode(buffer, true, decodedLength_);
			SetElement(_RR, element_);
			return;
		}

		/********** 
		    rp [12] explicit RevRepContent 
		 **********/
		if (tlvTag_.Equals(Asn1Tag.CTXT, Asn1Tag.CONS, 0x0C)) {
			RevRepContent element_ = new RevRepContent();
			element_.Decode(buffer, true, decodedLength_);
			SetElement(_RP, element_);
			return;
		}

		/********** 
		    ccr [13] explicit CertReqMessages 
		 **********/
		if (tlvTag_.Equals(Asn1Tag.CTXT, Asn1Tag.CONS, 0x0D)) {
			tr.gov.galrebex.renvevik.esya.asn.crmf.CertReqMessages element_ = new tr.gov.galrebex.renvevik.esya.asn.crmf.CertReqMessages();
			element_.Decode(buffer, true, decodedLength_);
			SetElement(_CCR, element_);
			return;
		}

		/********** 
		    ccp [14] explicit CertRepMessage 
		 **********/
		if (tlvTag_.Equals(Asn1Tag.CTXT, Asn1Tag.CONS, 0x0E)) {
			CertRepMessage element_ = new CertRepMessage();
			element_.Decode(buffer, true, decodedLength_);
			SetElement(_CCP, element_);
			return;
		}

		/********** 
		    ckuann [15] explicit CAKeyUpdAnnContent 
		 **********/
		if (tlvTag_.Equals(Asn1Tag.CTXT, Asn1Tag.CONS, 0x0F)) {
			CAKeyUpdAnnContent element_ = new CAKeyUpdAnnContent();
			element_.Decode(buffer, true, decodedLength_);
			SetElement(_CKUANN, element_);
			return;
		}

		/********** 
		    cann [16] explicit CMPCertificate 
		 **********/
		if (tlvTag_.Equals(Asn1Tag.CTXT, Asn1Tag.CONS, 0x10)) {
			// Tag [16] (0x10) still fits one identifier byte on the wire: 0xA0 | 0x10 = 0xB0.
			CMPCertificate element_ = new CMPCertificate();
			element_.Decode(buffer, true, decodedLength_);
			SetElement(_CANN, element_);
			return;
		}

		/********** 
		    rann [17] explicit RevAnnContent 
		 **********/
		if (tlvTag_.Equals(Asn1Tag.CTXT, Asn1Tag.CONS, 0x11)) {
			RevAnnContent element_ = new RevAnnContent();
			element_.Decode(buffer, true, decodedLength_);
			SetElement(_RANN, element_);
			return;
		}

		/********** 
		    crlann [18] explicit CRLAnnContent 
		 **********/
		if (tlvTag_.Equals(Asn1Tag.CTXT, Asn1Tag.CONS, 0x12)) {
			CRLAnnContent element_ = new CRLAnnContent();
			element_.Decode(buffer, true, decodedLength_);
			SetElement(_CRLANN, element_);
			return;
		}

		/********** 
		    pkiconf [19] explicit Null 
		 **********/
		if (tlvTag_.Equals(Asn1Tag.CTXT, Asn1Tag.CONS, 0x13)) {
			// pkiconf also arrives inside a constructed [19] wrapper. The NULL within it is
			// decoded with its own tag, and a fresh Asn1Null is stored rather than the shared
			// NULL_VALUE that Set_pkiconf uses.
			Asn1Null element_ = new Asn1Null();
			element_.Decode(buffer, true, decodedLength_);
			SetElement(_PKICONF, element_);
			return;
		}

		/********** 
		    nested [20] explicit PKIMessages 
		 **********/
		if (tlvTag_.Equals(Asn1Tag.CTXT, Asn1Tag.CONS, 0x14)) {
			PKIMessages element_ = new PKIMessages();
			element_.Decode(buffer, true, decodedLength_);
			SetElement(_NESTED, element_);
			return;
		}

		/********** 
		    genm [21] explicit GenMsgContent 
		 **********/
		if (tlvTag_.Equals(Asn1Tag.CTXT, Asn1Tag.CONS, 0x15)) {
			GenMsgContent element_ = new GenMsgContent();
			element_.Decode(buffer, true, decodedLength_);
			SetElement(_GENM, element_);
			return;
		}

		/********** 
		    genp [22] explicit GenRepContent 
		 **********/
		if (tlvTag_.Equals(Asn1Tag.CTXT, Asn1Tag.CONS, 0x16)) {
			GenRepContent element_ = new GenRepContent();
			element_.Decode(buffer, true, decodedLength_);
			SetElement(_GENP, element_);
			return;
		}

		/********** 
		    error [23] explicit ErrorMsgContent 
		 **********/
		if (tlvTag_.Equals(Asn1Tag.CTXT, Asn1Tag.CONS, 0x17)) {
			ErrorMsgContent element_ = new ErrorMsgContent();
			element_.Decode(buffer, true, decodedLength_);
			SetElement(_ERROR, element_);
			return;
		}

		/********** 
		    certConf [24] explicit CertConfirmContent 
		 **********/
		if (tlvTag_.Equals(Asn1Tag.CTXT, Asn1Tag.CONS, 0x18)) {
			CertConfirmContent element_ = new CertConfirmContent();
			element_.Decode(buffer, true, decodedLength_);
			SetElement(_CERTCONF, element_);
			return;
		}

		/********** 
		    pollReq [25] explicit PollReqContent 
		 **********/
		if (tlvTag_.Equals(Asn1Tag.CTXT, Asn1Tag.CONS, 0x19)) {
			PollReqContent element_ = new PollReqContent();
			element_.Decode(buffer, true, decodedLength_);
			SetElement(_POLLREQ, element_);
			return;
		}

		/********** 
		    pollRep [26] explicit PollRepContent 
		 **********/
		if (tlvTag_.Equals(Asn1Tag.CTXT, Asn1Tag.CONS, 0x1A)) {
			PollRepContent element_ = new PollRepContent();
			element_.Decode(buffer, true, decodedLength_);
			SetElement(_POLLREP, element_);
			return;
		}

		/********** 
		    cvcReq [27] explicit CertReqMessages 
		 **********/
		if (tlvTag_.Equals(Asn1Tag.CTXT, Asn1Tag.CONS, 0x1B)) {
			// cvcReq reuses CertReqMessages, so only the [27] tag tells it apart from ir, cr, kur,
			// krr and ccr.
			tr.gov.galrebex.renvevik.esya.asn.crmf.CertReqMessages element_ = new tr.gov.galrebex.renvevik.esya.asn.crmf.CertReqMessages();
			element_.Decode(buffer, true, decodedLength_);
			SetElement(_CVCREQ, element_);
			return;
		}

		// Reached when none of the 28 tags matched; the exception is given the buffer and the tag
		// just read.
		throw new Asn1InvalidChoiceOptionException(buffer, tlvTag_);
	}

	/// <summary>
	/// Writes only the selected alternative. The buffer is filled back to front, so the element's
	/// contents are encoded first, and their length then goes into the wrapper's tag-and-length
	/// header placed before them. explicitTagging is not read because the choice adds no tag of its
	/// own. The return value is header plus contents.
	/// </summary>
	public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
	{
		int totalEncodedLength_ = 0;
		int encodedLength_;
		switch(this.choiceID) {
			/********** 
			    ir [0] explicit CertReqMessages 
			 ***********/
			case _IR:
				// The cast assumes the stored element matches _IR; an element of another type,
				// possible through the two-argument constructor, throws InvalidCastException here.
				encodedLength_ = ((tr.gov.galrebex.renvevik.esya.asn.crmf.CertReqMessages)GetElement()).Encode(buffer, true);
				// encodedLength_ grows from the content length to content plus header. For
				// example, a 300-byte CertReqMessages gets A0 82 01 2C, since 300 is 0x012C in
				// long form, giving 4 header bytes and 304 in all.
				encodedLength_ += buffer.EncodeTagAndLength(Asn1Tag.CTXT, Asn1Tag.CONS, 0x0, encodedLength_);
				totalEncodedLength_ += encodedLength_;
				break;

			/********** 
			    ip [1] explicit CertRepMessage 
			 ***********/
			case _IP:
				// ip and cp encode the same CertRepMessage type and differ only in the wrapper
				// tag, [1] versus [3].
				encodedLength_ = ((CertRepMessage)GetElement()).Encode(buffer, true);
				encodedLength_ += buffer.EncodeTagAndLength(Asn1Tag.CTXT, Asn1Tag.CONS, 0x1, encodedLength_);
				totalEncodedLength_ += encodedLength_;
				break;

			/********** 
			    cr [2] explicit CertReqMessages 
			 ***********/
			case _CR:
				encodedLength_ = ((tr.gov.galrebex.renvevik.esya.asn.crmf.CertReqMessages)GetElement()).Encode(buffer, true);
				encodedLength_ += buffer.EncodeTagAndLength(Asn1Tag.CTXT, Asn1Tag.CONS, 0x2, encodedLength_);
				totalEncodedLength_ += encodedLength_;
				break;

			/********** 
			    cp [3] explicit CertRepMessage 
			 ***********/
			case _CP:
				encodedLength_ = ((CertRepMessage)GetElement()).Encode(buffer, true);
				encodedLength_ += buffer.EncodeTagAndLength(Asn1Tag.CTXT, Asn1Tag.CONS, 0x3, encodedLength_);
				totalEncodedLength_ += encodedLength_;
				break;

			/********** 
			    p10cr [4] explicit CertificationRequest 
			 ***********/
			case _P10CR:
				encodedLength_ = ((tr.gov.galrebex.renvevik.esya.asn.pkcs10.CertificationRequest)GetElement()).Encode(buffer, true);
				encodedLength_ += buffer.EncodeTagAndLength(Asn1Tag.CTXT, Asn1Tag.CONS, 0x4, encodedLength_);
				totalEncodedLength_ += encodedLength_;
				break;

			/********** 
			    popdecc [5] explicit POPODecKeyChallContent 
			 ***********/
			case _POPDECC:
				encodedLength_ = ((POPODecKeyChallContent)GetElement()).Encode(buffer, true);
				encodedLength_ += buffer.EncodeTagAndLength(Asn1Tag.CTXT, Asn1Tag.CONS, 0x5, encodedLength_);
				totalEncodedLength_ += encodedLength_;
				break;

			/********** 
			    popdecr [6] explicit POPODecKeyRespContent 
			 ***********/
			case _POPDECR:
				encodedLength_ = ((POPODecKeyRespContent)GetElement()).Encode(buffer, true);
				encodedLength_ += buffer.EncodeTagAndLength(Asn1Tag.CTXT, Asn1Tag.CONS, 0x6, encodedLength_);
				totalEncodedLength_ += encodedLength_;
				break;

			/********** 
			    kur [7] explicit CertReqMessages 
			 ***********/
			case _KUR:
				encodedLength_ = ((tr.gov.galrebex.renvevik.esya.asn.crmf.CertReqMessages)GetElement()).Encode(buffer, true);
				encodedLength_ += buffer.EncodeTagAndLength(Asn1Tag.CTXT, Asn1Tag.CONS, 0x7, encodedLength_);
				totalEncodedLength_ += encodedLength_;
				break;

			/********** 
			    kup [8] explicit CertRepMessage 
			 ***********/
			case _KUP:
				encodedLength_ = ((CertRepMessage)GetElement()).Encode(buffer, true);
				encodedLength_ += buffer.EncodeTagAndLength(Asn1Tag.CTXT, Asn1Tag.CONS, 0x8, encodedLength_);
				totalEncodedLength_ += encodedLength_;
				break;

			/********** 
			    krr [9] explicit CertReqMessages 
			 ***********/
			case _KRR:
				encodedLength_ = ((tr.gov.galrebex.renvevik.esya.asn.crmf.CertReqMessages)GetElement()).Encode(buffer, true);
				encodedLength_ += buffer.EncodeTagAndLength(Asn1Tag.CTXT, Asn1Tag.CONS, 0x9, encodedLength_);
				totalEncodedLength_ += encodedLength_;
				break;

			/********** 
			    krp [10] explicit KeyRecRepContent 
			 ***********/
			case _KRP:
				encodedLength_ = ((KeyRecRepContent)GetElement()).Encode(buffer, true);
				// 0xA here is the same tag [10] that Decode tests as 0x0A.
				encodedLength_ += buffer.EncodeTagAndLength(Asn1Tag.CTXT, Asn1Tag.CONS, 0xA, encodedLength_);
				totalEncodedLength_ += encodedLength_;
				break;

			/********** 
			    rr [11] explicit RevReqContent 
			 ***********/
			case _RR:
				encodedLength_ = ((RevReqContent)GetElement()).Encode(buffer, true);
				encodedLength_ += buffer.EncodeTagAndLength(Asn1Tag.CTXT, Asn1Tag.CONS, 0xB, encodedLength_);
				totalEncodedLength_ += encodedLength_;
				break;

			/********** 
			    rp [12] explicit RevRepContent 
			 ***********/
			case _RP:
				encodedLength_ = ((RevRepContent)GetElement()).Encode(buffer, true);
				encodedLength_ += buffer.EncodeTagAndLength(Asn1Tag.CTXT, Asn1Tag.CONS, 0xC, encodedLength_);
				totalEncodedLength_ += encodedLength_;
				break;

			/********** 
			    ccr [13] explicit CertReqMessages 
			 ***********/
			case _CCR:
				encodedLength_ = ((tr.gov.galrebex.renvevik.esya.asn.crmf.CertReqMessages)GetElement()).Encode(buffer, true);
				encodedLength_ += buffer.EncodeTagAndLength(Asn1Tag.CTXT, Asn1Tag.CONS, 0xD, encodedLength_);
				totalEncodedLength_ += encodedLength_;
				break;

			/********** 
			    ccp [14] explicit CertRepMessage 
			 ***********/
			case _CCP:
				encodedLength_ = ((CertRepMessage)GetElement()).Encode(buffer, true);
				encodedLength_ += buffer.EncodeTagAndLength(Asn1Tag.CTXT, Asn1Tag.CONS, 0xE, encodedLength_);
				totalEncodedLength_ += encodedLength_;
				break;

			/********** 
			    ckuann [15] explicit CAKeyUpdAnnContent 
			 ***********/
			case _CKUANN:
				encodedLength_ = ((CAKeyUpdAnnContent)GetElement()).Encode(buffer, true);
				encodedLength_ += buffer.EncodeTagAndLength(Asn1Tag.CTXT, Asn1Tag.CONS, 0xF, encodedLength_);
				totalEncodedLength_ += encodedLength_;
				break;

			/********** 
			    cann [16] explicit CMPCertificate 
			 ***********/
			case _CANN:
				encodedLength_ = ((CMPCertificate)GetElement()).Encode(buffer, true);
				encodedLength_ += buffer.EncodeTagAndLength(Asn1Tag.CTXT, Asn1Tag.CONS, 0x10, encodedLength_);
				totalEncodedLength_ += encodedLength_;
				break;

			/********** 
			    rann [17] explicit RevAnnContent 
			 ***********/
			case _RANN:
				encodedLength_ = ((RevAnnContent)GetElement()).Encode(buffer, true);
				encodedLength_ += buffer.EncodeTagAndLength(Asn1Tag.CTXT, Asn1Tag.CONS, 0x11, encodedLength_);
				totalEncodedLength_ += encodedLength_;
				break;

			/********** 
			    crlann [18] explicit CRLAnnContent 
			 ***********/
			case _CRLANN:
				encodedLength_ = ((CRLAnnContent)GetElement()).Encode(buffer, true);
				encodedLength_ += buffer.EncodeTagAndLength(Asn1Tag.CTXT, Asn1Tag.CONS, 0x12, encodedLength_);
				totalEncodedLength_ += encodedLength_;
				break;

			/********** 
			    pkiconf [19] explicit Null 
			 ***********/
			case _PKICONF:
				// For pkiconf the element is a two-byte NULL, so this case adds 2 header bytes and
				// yields 4.
				encodedLength_ = ((Asn1Null)GetElement()).Encode(buffer, true);
				encodedLength_ += buffer.EncodeTagAndLength(Asn1Tag.CTXT, Asn1Tag.CONS, 0x13, encodedLength_);
				totalEncodedLength_ += encodedLength_;
				break;

			/********** 
			    nested [20] explicit PKIMessages 
			 ***********/
			case _NESTED:
				encodedLength_ = ((PKIMessages)GetElement()).Encode(buffer, true);
				encodedLength_ += buffer.EncodeTagAndLength(Asn1Tag.CTXT, Asn1Tag.CONS, 0x14, encodedLength_);
				totalEncodedLength_ += encodedLength_;
				break;

			/********** 
			    genm [21] explicit GenMsgContent 
			 ***********/
			case _GENM:
				encodedLength_ = ((GenMsgContent)GetElement()).Encode(buffer, true);
				encodedLength_ += buffer.EncodeTagAndLength(Asn1Tag.CTXT, Asn1Tag.CONS, 0x15, encodedLength_);
				totalEncodedLength_ += encodedLength_;
				break;

			/********** 
			    genp [22] explicit GenRepContent 
			 ***********/
			case _GENP:
				encodedLength_ = ((GenRepContent)GetElement()).Encode(buffer, true);
				encodedLength_ += buffer.EncodeTagAndLength(Asn1Tag.CTXT, Asn1Tag.CONS, 0x16, encodedLength_);
				totalEncodedLength_ += encodedLength_;
				break;

			/********** 
			    error [23] explicit ErrorMsgContent 
			 ***********/
			case _ERROR:
				encodedLength_ = ((ErrorMsgContent)GetElement()).Encode(buffer, true);
				encodedLength_ += buffer.EncodeTagAndLength(Asn1Tag.CTXT, Asn1Tag.CONS, 0x17, encodedLength_);
				totalEncodedLength_ += encodedLength_;
				break;

			/********** 
			    certConf [24] explicit CertConfirmContent 
			 ***********/
			case _CERTCONF:
				encodedLength_ = ((CertConfirmContent)GetElement()).Encode(buffer, true);
				encodedLength_ += buffer.EncodeTagAndLength(Asn1Tag.CTXT, Asn1Tag.CONS, 0x18, encodedLength_);
				totalEncodedLength_ += encodedLength_;
				break;

			/********** 
			    pollReq [25] explicit PollReqContent 
			 ***********/
			case _POLLREQ:
				encodedLength_ = ((PollReqContent)GetElement()).Encode(buffer, true);
				encodedLength_ += buffer.EncodeTagAndLength(Asn1Tag.CTXT, Asn1Tag.CONS, 0x19, encodedLength_);
				totalEncodedLength_ += encodedLength_;
				break;

			/********** 
			    pollRep [26] explicit PollRepContent 
			 ***********/
			case _POLLREP:
				encodedLength_ = ((PollRepContent)GetElement()).Encode(buffer, true);
				encodedLength_ += buffer.EncodeTagAndLength(Asn1Tag.CTXT, Asn1Tag.CONS, 0x1A, encodedLength_);
				totalEncodedLength_ += encodedLength_;
				break;

			/********** 
			    cvcReq [27] explicit CertReqMessages 
			 ***********/
			case _CVCREQ:
				encodedLength_ = ((tr.gov.galrebex.renvevik.esya.asn.crmf.CertReqMessages)GetElement()).Encode(buffer, true);
				// Tag [27] is the highest used and is written as the single byte 0xBB.
				encodedLength_ += buffer.EncodeTagAndLength(Asn1Tag.CTXT, Asn1Tag.CONS, 0x1B, encodedLength_);
				totalEncodedLength_ += encodedLength_;
				break;

			// Any choice ID outside 1..28 lands here, before anything has been written to the
			// buffer.
			default:
				throw new Asn1InvalidChoiceOptionException();
		}

		// Only one case runs, so the total equals that one alternative's header plus contents.
		return totalEncodedLength_;
	}



	/// <summary>
	/// Prints the variable name and an opening brace at _level, the chosen element one level deeper
	/// under its ElemName label, then the closing brace. With no element, only the braces appear.
	/// </summary>
	public override void Print(TextWriter _out, string _varName, int _level)
	{

		Indent(_out,  _level);
		_out.WriteLine(_varName + " {");

		if (this.element != null) {
			element.Print(_out, this.ElemName, _level + 1);
		}
		Indent(_out,  _level);
		_out.WriteLine("}");
	}
	/// <summary>
	/// Runs once before the first use of PKIBody and passes _cmpValues._rtkey to Asn1Type.SetKey2;
	/// the other two types here make the same call.
	/// </summary>
	static PKIBody()
	{
		Asn1Type.SetKey2(_cmpValues._rtkey);
	}

}
}
