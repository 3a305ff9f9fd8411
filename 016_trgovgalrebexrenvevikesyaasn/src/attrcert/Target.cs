/*
 * Represents a choice among three alternatives, a target name, a target group (both general names)
 * or a certificate target, and converts it to and from BER. Alternative ids 1, 2 and 3 pair with
 * the constructed context-specific tags [0], [1] and [2]. Decode maps the tag it reads back to the
 * id, and Encode maps the stored id to the tag. ElemName turns the chosen id into the label that
 * Print shows.
 */
using System;
using System.IO;
using Com.Objsys.Asn1.Runtime;
using tr.gov.galrebex.renvevik.esya.asn.ess;
using tr.gov.galrebex.renvevik.esya.asn.crmf;
namespace tr.gov.galrebex.renvevik.esya.asn.attrcert{
public class Target : Asn1Choice {

		/// <summary>
		/// These ids are what SetElement stores as choiceID and what ElemName and Encode switch on;
		/// each is one higher than the tag number used on the wire.
		/// </summary>
		public const byte    _TARGETNAME       = 1;
		public const byte    _TARGETGROUP      = 2;
		public const byte    _TARGETCERT       = 3;

		static Target()
		{
			SetKey2(_attrcertValues._rtkey);
		}
		/**
		 * Constructor for the Target class
		 */
		public Target() {}

		/**
		 * Constructor for the Target class which sets type to the
		 * passed in id and sets element to the passed in value.
		 *
		 * @param choiceId_  Sets choicetype to id.
		 * @param element_  Sets choice element to value.
		 */
		public Target(byte choiceId_, Asn1Type element_) {
			SetElement (choiceId_, element_);
		}
		public override String ElemName
		{
			get {
				switch (choiceID) {
					case _TARGETNAME: return "targetName";
					case _TARGETGROUP: return "targetGroup";
					case _TARGETCERT: return "targetCert";
					// Returned for any choiceID outside 1 to 3, and Print then uses it as the
					// label.
					default: return "-unknown-";
				}
			}
		}
		public void Set_targetName(tr.gov.galrebex.renvevik.esya.asn.x509.GeneralName value)
		{
			SetElement (_TARGETNAME, value);
		}
		public void Set_targetGroup(tr.gov.galrebex.renvevik.esya.asn.x509.GeneralName value)
		{
			SetElement (_TARGETGROUP, value);
		}
		public void Set_targetCert(TargetCert value)
		{
			SetElement (_TARGETCERT, value);
		}


		public override void Decode(Asn1BerDecodeBuffer buffer,
			bool explicitTagging, int implicitLength)
		{
			Asn1Tag decodedTag = new Asn1Tag();
			int len;

			((Asn1DecodeBuffer)buffer).Mark();

			// The tag and length are read here whatever explicitTagging says, and the content is
			// then decoded untagged under that length; e.g. a leading byte 0xA1 (class 128 +
			// constructed 0x20 + number 1) selects targetGroup.
			len = buffer.DecodeTagAndLength(decodedTag);
			if (decodedTag.Equals ((short)128, (short)0x20, 0)) {
				tr.gov.galrebex.renvevik.esya.asn.x509.GeneralName
					innerValue = new tr.gov.galrebex.renvevik.esya.asn.x509.GeneralName ();
				innerValue.Decode (buffer, false, len);
				SetElement (_TARGETNAME, innerValue);
			} else if (decodedTag.Equals ((short)128, (short)0x20, 1)) {
				tr.gov.galrebex.renvevik.esya.asn.x509.GeneralName
					innerValue = new tr.gov.galrebex.renvevik.esya.asn.x509.GeneralName ();
				innerValue.Decode (buffer, false, len);
				SetElement (_TARGETGROUP, innerValue);
			} else if (decodedTag.Equals ((short)128, (short)0x20, 2)) {
				TargetCert innerValue = new TargetCert ();
				innerValue.Decode (buffer, false, len);
				SetElement (_TARGETCERT, innerValue);
			} else {
				// Any other tag, including a universal one, is rejected rather than skipped.
				throw new Asn1InvalidChoiceOptionException (buffer,
					decodedTag);
			}
			return;
		} //Decode

		public override int Encode(Asn1BerEncodeBuffer buffer,
							bool explicitTagging)
		{
			int totalEncodedLen=0, encodedLen;

			// Each case encodes the content first and then writes the tag and length in front of
			// it, since the buffer grows backwards, so encodedLen covers both.
			switch(choiceID)
			{
				case Target._TARGETNAME:
					encodedLen = ((tr.gov.galrebex.renvevik.esya.asn.x509.GeneralName)
					(this.GetElement())).Encode(buffer, false);
					encodedLen += buffer.EncodeTagAndLength ((short)128,
						(short)0x20, 0, encodedLen);
					totalEncodedLen += encodedLen;
				break;
				case Target._TARGETGROUP:
					encodedLen = ((tr.gov.galrebex.renvevik.esya.asn.x509.GeneralName)
					(this.GetElement())).Encode(buffer, false);
					encodedLen += buffer.EncodeTagAndLength ((short)128,
						(short)0x20, 1, encodedLen);
					totalEncodedLen += encodedLen;
				break;
				case Target._TARGETCERT:
					encodedLen = ((TargetCert)
					(this.GetElement())).Encode(buffer, false);
					encodedLen += buffer.EncodeTagAndLength ((short)128,
						(short)0x20, 2, encodedLen);
					totalEncodedLen += encodedLen;
				break;
				// Reached for any choiceID outside 1 to 3, so nothing is written for an unknown
				// alternative.
				default: throw new Asn1InvalidChoiceOptionException();
				}
			return (totalEncodedLen);
		} //Encode

		public override void Print(TextWriter _out, string _varName, int _level) {
			Indent(_out, _level);
			_out.WriteLine(_varName + " = {");
			// Only the chosen element is printed, labelled by ElemName; with no element only the
			// braces appear.
			if(this.element != null)
				this.element.Print(_out, ElemName, _level+1);
			Indent(_out, _level);
			_out.WriteLine("}");
			return;
		}
}
}
