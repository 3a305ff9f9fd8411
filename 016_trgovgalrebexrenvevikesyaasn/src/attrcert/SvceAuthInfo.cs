/*
 * Holds a service name, an identity and an optional octet string, and converts them to and from
 * BER as a SEQUENCE. Decode clears the fields with Init, then reads the two names in order, each
 * required, and then the optional octet string. Encode writes the same fields in reverse order
 * because the encode buffer fills from its end, then adds the SEQUENCE header when explicit
 * tagging is asked for. Print writes only the fields that are set, one level deeper than the
 * enclosing braces.
 */
using System;
using System.IO;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.attrcert{
    public class SvceAuthInfo : Asn1Type {

		public tr.gov.galrebex.renvevik.esya.asn.x509.GeneralName service;
		public tr.gov.galrebex.renvevik.esya.asn.x509.GeneralName ident;
		public Asn1OctetString authInfo;

		/// <summary>
		/// Runs once before the type is first used, so SetKey2 has been called with the module's
		/// _rtkey before any instance is decoded or encoded.
		/// </summary>
		static SvceAuthInfo()
		{
			SetKey2(_attrcertValues._rtkey);
		}
		/**
		 * Constructor for the SvceAuthInfo class
		 */
		public SvceAuthInfo() {
			Init();
		}
		/**
		 * Constructor for the SvceAuthInfo class which sets the string
		 * values to the passed in values.
		 * <p>This constructor results in all non-passed in OPTIONAL
		 * elements or untagged DEFAULT elements with non-specified
		 * values being initialized to the default value.
		 */
		public SvceAuthInfo(tr.gov.galrebex.renvevik.esya.asn.x509.GeneralName service_, tr.gov.galrebex.renvevik.esya.asn.x509.GeneralName ident_, Asn1OctetString authInfo_)
		{
			service = service_;
			ident = ident_;
			authInfo = authInfo_;
		}
		/**
		 * Constructor for the SvceAuthInfo class which sets the string
		 * values to the passed in values.
		 * <p>This constructor initializes just all required elements.
		 */
		public SvceAuthInfo(tr.gov.galrebex.renvevik.esya.asn.x509.GeneralName service_, tr.gov.galrebex.renvevik.esya.asn.x509.GeneralName ident_)
		{
			service = service_;
			ident = ident_;
		}
	    /// <summary>
	    /// Wraps the raw bytes in a new Asn1OctetString, so authInfo is never null when this
	    /// overload is used.
	    /// </summary>
	    public SvceAuthInfo(tr.gov.galrebex.renvevik.esya.asn.x509.GeneralName service_, tr.gov.galrebex.renvevik.esya.asn.x509.GeneralName ident_ , byte[] authInfo_)
	    {
		    service = service_;
		    ident = ident_;
		    authInfo = new Asn1OctetString(authInfo_);
	    }
		public void Init() {
			/* clear all optional elements */
			service = null;
			ident = null;
			authInfo = null;
		}

		public override void Decode (Asn1BerDecodeBuffer buffer,
			bool explicitTagging, int implicitLength)
		{
			// With explicit tagging the universal SEQUENCE tag must come next, and its length
			// bounds the fields; otherwise the caller has already read the tag and passes the
			// length in.
			int llen = (explicitTagging) ?
				MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;

			// Init runs before decoding so that a reused instance keeps no authInfo from an
			// earlier value when the octet string is absent.
			Init();
		  	Asn1BerDecodeContext seqContext = new Asn1BerDecodeContext(buffer, llen);
			IntHolder lenHolder = new IntHolder();

			if (!seqContext.Expired ()) {
				Asn1Tag tag = buffer.PeekTag ();
				// Only the nine context-specific tags [0] to [8] can start a name: [0], [3], [4]
				// and [5] are constructed and the rest are primitive. The name is decoded with
				// explicit tagging so it reads its own tag; any other tag, or a sequence that has
				// already ended, means the required service is missing.
				if (tag.Equals ((short)128, (short)0x20, 0) ||
					tag.Equals ((short)128, 0, 1) ||
					tag.Equals ((short)128, 0, 2) ||
					tag.Equals ((short)128, (short)0x20, 3) ||
					tag.Equals ((short)128, (short)0x20, 4) ||
					tag.Equals ((short)128, (short)0x20, 5) ||
					tag.Equals ((short)128, 0, 6) ||
					tag.Equals ((short)128, 0, 7) ||
					tag.Equals ((short)128, 0, 8)) {
					this.service = new tr.gov.galrebex.renvevik.esya.asn.x509.GeneralName ();
					this.service.Decode (buffer, true,
						lenHolder.mValue);
				}
				else { throw new Asn1MissingRequiredException (buffer); }
			}
			else { throw new Asn1MissingRequiredException (buffer); }
			if (!seqContext.Expired ()) {
				Asn1Tag tag = buffer.PeekTag ();
				// ident is checked the same way and is equally required, so a sequence that ends
				// right after service fails here.
				if (tag.Equals ((short)128, (short)0x20, 0) ||
					tag.Equals ((short)128, 0, 1) ||
					tag.Equals ((short)128, 0, 2) ||
					tag.Equals ((short)128, (short)0x20, 3) ||
					tag.Equals ((short)128, (short)0x20, 4) ||
					tag.Equals ((short)128, (short)0x20, 5) ||
					tag.Equals ((short)128, 0, 6) ||
					tag.Equals ((short)128, 0, 7) ||
					tag.Equals ((short)128, 0, 8)) {
					this.ident = new tr.gov.galrebex.renvevik.esya.asn.x509.GeneralName ();
					this.ident.Decode (buffer, true,
						lenHolder.mValue);
				}
				else { throw new Asn1MissingRequiredException (buffer); }
			}
			else { throw new Asn1MissingRequiredException (buffer); }
			// The optional trailing field is recognised by the universal primitive tag 4, OCTET
			// STRING; if the sequence has ended or another tag follows, authInfo stays null.
			if (seqContext.MatchElemTag((short)0, (short)0, 4, lenHolder, false)) {
				this.authInfo = new Asn1OctetString();
				this.authInfo.Decode(buffer, true, lenHolder.mValue);
			}
		} //Decode

		public override int Encode (Asn1BerEncodeBuffer buffer,
							bool explicitTagging) {
			int totalEncodedLen=0, encodedLen;


			// Fields are written last-first because the BER encode buffer is filled from its end:
			// writing authInfo, then ident, then service yields service, ident, authInfo in the
			// output.
			if (this.authInfo != null) {
				encodedLen = this.authInfo.Encode(buffer, true);
				totalEncodedLen += encodedLen;
			}
			// ident and service are not null-checked, so both must be set before Encode is called.
			encodedLen = this.ident.Encode (buffer, true);
			totalEncodedLen += encodedLen;

			encodedLen = this.service.Encode (buffer, true);
			totalEncodedLen += encodedLen;

			// The header length is the sum of the field encodings, e.g. 20 + 15 + 10 bytes of
			// fields give a length of 45; the returned total also counts the header bytes.
			if (explicitTagging) {
			totalEncodedLen += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalEncodedLen); }
			return (totalEncodedLen);
		} //Encode

		public override void Print (TextWriter _out, string _varName,
									int _level) {
			Indent(_out, _level);
			_out.WriteLine(_varName + " = {");

			if(this.service != null)
				((tr.gov.galrebex.renvevik.esya.asn.x509.GeneralName)this.service).Print(_out, "service", _level+1);
			if(this.ident != null)
				((tr.gov.galrebex.renvevik.esya.asn.x509.GeneralName)this.ident).Print(_out, "ident", _level+1);
			if(this.authInfo != null)
				this.authInfo.Print(_out, "authInfo", _level+1);

			Indent(_out, _level);
			_out.WriteLine("}");
			return;
		}
}
}
