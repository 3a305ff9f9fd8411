/*
 * Represents a sequence of an issuer name, a serial number and a list of attributes, all three
 * mandatory, and converts it to and from BER. Decode takes the members strictly in order and
 * throws a missing-required error when one is absent or out of place. Encode writes them last to
 * first, because each tag and length goes after its contents. Print shows whichever members are
 * set.
 */
using System;

namespace tr.gov.galrebex.renvevik.esya.asn.attrcert
{
	//
	// This type implements the ASN.1 type "ACClearAttrs".
	//
	public class ACClearAttrs : Com.Objsys.Asn1.Runtime.Asn1Type {
	
		public tr.gov.galrebex.renvevik.esya.asn.x509.GeneralName acIssuer;
		public Com.Objsys.Asn1.Runtime.Asn1Integer acSerial;
		public _SeqOfAttribute attrs;

		/*
		 * Initialize run-time key.
		 */
		static ACClearAttrs() {
			SetKey2(_attrcertValues._rtkey);
		}

		/*
		 * Constructor
		 */
		public ACClearAttrs () {
			Init();
		}

		public ACClearAttrs (tr.gov.galrebex.renvevik.esya.asn.x509.GeneralName acIssuer_, Com.Objsys.Asn1.Runtime.Asn1Integer acSerial_, _SeqOfAttribute attrs_) {
			acIssuer = acIssuer_;
			acSerial = acSerial_;
			attrs = attrs_;
		}

		/// <summary>
		/// Convenience form that wraps a long serial in an INTEGER.
		/// </summary>
		public ACClearAttrs (tr.gov.galrebex.renvevik.esya.asn.x509.GeneralName acIssuer_, long acSerial_, _SeqOfAttribute attrs_) {
			acIssuer = acIssuer_;
			acSerial = new Com.Objsys.Asn1.Runtime.Asn1Integer (
				acSerial_);
			attrs = attrs_;
		}

		public void Init () {
			acIssuer = null;
			acSerial = null;
			attrs = null;
		}

		public override void Decode (Com.Objsys.Asn1.Runtime.Asn1BerDecodeBuffer buffer, bool	explicitTagging, int implicitLength) {
			// look for tag only if explicit tagging
			int totalLength = explicitTagging ? MatchTag(
				buffer,
				Com.Objsys.Asn1.Runtime.Asn1Tag.SEQUENCE): implicitLength;

			Init();
			Com.Objsys.Asn1.Runtime.Asn1BerDecodeContext context = new Com.Objsys.Asn1.Runtime.Asn1BerDecodeContext (buffer, totalLength);
			Com.Objsys.Asn1.Runtime.IntHolder length = new Com.Objsys.Asn1.Runtime.IntHolder ();
			// The issuer is a choice with no tag of its own. The next tag is peeked and compared
			// with each context tag [0] to [8] that can start it, and any other tag, or an empty
			// sequence, means the mandatory issuer is missing.
			if (!context.Expired ()) {
				Com.Objsys.Asn1.Runtime.Asn1Tag nextTag = buffer.PeekTag ();
				if (nextTag.Equals ((short)128, (short)32, 0) ||
						nextTag.Equals ((short)128, (short)0, 1) ||
						nextTag.Equals ((short)128, (short)0, 2) ||
						nextTag.Equals ((short)128, (short)32, 3) ||
						nextTag.Equals ((short)128, (short)32, 4) ||
						nextTag.Equals ((short)128, (short)32, 5) ||
						nextTag.Equals ((short)128, (short)0, 6) ||
						nextTag.Equals ((short)128, (short)0, 7) ||
						nextTag.Equals ((short)128, (short)0, 8)) {
					acIssuer = new tr.gov.galrebex.renvevik.esya.asn.x509.GeneralName ();
					acIssuer.Decode (buffer, true, length.mValue);
				}
				else {
					throw new Com.Objsys.Asn1.Runtime.Asn1MissingRequiredException (buffer);
				}
			}
			else {
				throw new Com.Objsys.Asn1.Runtime.Asn1MissingRequiredException (buffer);
			}
			// The universal INTEGER tag 2 must come right after the issuer.
			if (context.MatchElemTag ((short)0, (short)0, 2, length, false)) {
				acSerial = new Com.Objsys.Asn1.Runtime.Asn1Integer ();
				acSerial.Decode (buffer, true, length.mValue);
			}
			else {
				throw new Com.Objsys.Asn1.Runtime.Asn1MissingRequiredException (buffer);
			}
			// Universal constructed SEQUENCE tag 16 marks the attribute list, which is decoded
			// with its own tag.
			if (context.MatchElemTag ((short)0, (short)32, 16, length, false)) {
				attrs = new _SeqOfAttribute ();
				attrs.Decode (buffer, true, length.mValue);
			}
			else {
				throw new Com.Objsys.Asn1.Runtime.Asn1MissingRequiredException (buffer);
			}
		}

		public override int Encode (Com.Objsys.Asn1.Runtime.Asn1BerEncodeBuffer buffer, bool explicitTagging) {
			int totalEncodedLength = 0;
			int length;

			// All three members must be set before encoding, since none is checked for null.
			length = attrs.Encode (buffer, true);
			totalEncodedLength += length;
			length = acSerial.Encode (buffer, true);
			totalEncodedLength += length;
			length = acIssuer.Encode (buffer, true);
			totalEncodedLength += length;
			if (explicitTagging) {
				totalEncodedLength += buffer.EncodeTagAndLength ( Com.Objsys.Asn1.Runtime.Asn1Tag.SEQUENCE, totalEncodedLength);
			}
			return totalEncodedLength;
		}

		public override void Print (System.IO.TextWriter _out, string _varName, int _level) {
   
			Indent (_out, _level);
			_out.WriteLine (_varName + " ::= {");

			if (acIssuer != null) {
				acIssuer.Print (_out, "acIssuer", _level + 1);
			}

			if (acSerial != null) {
				acSerial.Print (_out, "acSerial", _level + 1);
			}

			if (attrs != null) {
				attrs.Print (_out, "attrs", _level + 1);
			}
			Indent (_out, _level);
		
			_out.WriteLine ("}");
		}
	}
}
/* end of file */
