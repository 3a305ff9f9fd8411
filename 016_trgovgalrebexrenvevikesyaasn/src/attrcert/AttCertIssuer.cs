/*
 * Models a two-way choice for the issuer field and converts the chosen alternative to and from
 * BER. The choice identifier stored by SetElement decides which cast and tagging Encode applies
 * and which name Print shows; the constructor, the setters and Decode all store it. Alternative 1
 * keeps its own SEQUENCE tag. Alternative 2 is carried under context tag [0] in place of its own
 * tag.
 */
using System;

namespace tr.gov.galrebex.renvevik.esya.asn.attrcert
{
	//
	// This type implements the ASN.1 type "AttCertIssuer".
	//
	public class AttCertIssuer : Com.Objsys.Asn1.Runtime.Asn1Choice
	{
		//
		// Identifiers for all possible choice alternatives
		//

		public const byte _V1FORM = 1;
		public const byte _V2FORM = 2;

		/*
		 * Initialize run-time key.
		 */
		static AttCertIssuer() {
			SetKey2(_attrcertValues._rtkey);
		}

		/*
		 * Constructor
		 */
		public AttCertIssuer () {
		}

		/// <summary>
		/// choiceId_ should be _V1FORM or _V2FORM and should match the type of element_, because
		/// Encode casts by the identifier.
		/// </summary>
		public AttCertIssuer (byte choiceId_, Com.Objsys.Asn1.Runtime.Asn1Type element_) {
			SetElement ((int)choiceId_, element_);
		}

		public override string ElemName {

			get { 
				switch (choiceID) {
					case _V1FORM:
						return "v1Form";

					case _V2FORM:
						return "v2Form";

					default:
						return "<undefined>";
				}
			}
		}

		//////
		// Member access methods
		//////

		public void Set_v1Form (tr.gov.galrebex.renvevik.esya.asn.x509.GeneralNames value) {
			SetElement (_V1FORM, value);
		}

		public void Set_v2Form (V2Form value) {
			SetElement (_V2FORM, value);
		}

		//////
		// Encode/Decode methods
		//////

		public override void Decode (Com.Objsys.Asn1.Runtime.Asn1BerDecodeBuffer buffer, bool	explicitTagging, int implicitLength) {
			Com.Objsys.Asn1.Runtime.Asn1Tag header = new Com.Objsys.Asn1.Runtime.Asn1Tag ();
			// Marks this position so that the sequence alternative can rewind and then decode its
			// own tag.
			buffer.Mark ();
			int length = buffer.DecodeTagAndLength (header);

			if (header.Equals ((short)0, (short)32, 16)) {
				buffer.Reset ();

				tr.gov.galrebex.renvevik.esya.asn.x509.GeneralNames element = new tr.gov.galrebex.renvevik.esya.asn.x509.GeneralNames ();
				element.Decode (buffer, true, length);

				SetElement (_V1FORM, element);
			}
			else if (header.Equals ((short)128, (short)32, 0)) {

				V2Form element = new V2Form ();
				// The [0] header has already been read, so the contents are decoded implicitly
				// with its length.
				element.Decode (buffer, false, length);

				SetElement (_V2FORM, element);
			}
			else {
				throw new Com.Objsys.Asn1.Runtime.Asn1InvalidChoiceOptionException (buffer, header);
			}
		}

		public override int Encode (Com.Objsys.Asn1.Runtime.Asn1BerEncodeBuffer buffer, bool explicitTagging) {
			int totalEncodedLength = 0;
			int length;

			switch (choiceID) {
				case _V1FORM:
					length = ((tr.gov.galrebex.renvevik.esya.asn.x509.GeneralNames)GetElement()).Encode (buffer, true);
					totalEncodedLength += length;
					break;

				case _V2FORM:
					length = ((V2Form)GetElement()).Encode (buffer, false);
					length += buffer.EncodeTagAndLength ((short)128, (short)32, 0, length);
					totalEncodedLength += length;
					break;

				default:
					// Reached when no alternative has been set, as with an instance built by the
					// parameterless constructor.
					throw new Com.Objsys.Asn1.Runtime.Asn1InvalidChoiceOptionException ();
			}
			return totalEncodedLength;
		}

		public override void Print (System.IO.TextWriter _out, string _varName, int _level) {
   
			Indent (_out, _level);
			_out.WriteLine (_varName + " ::= {");

			if (element != null) {
				element.Print (_out, ElemName, _level+1);
			}
			Indent (_out, _level);
			_out.WriteLine ("}");
		}
	}
}
