namespace tr.gov.galrebex.renvevik.esya.asn.x509
{
	using System;
	using System.IO;
	using Com.Objsys.Asn1.Runtime;
	/// <summary>
	/// CHOICE with a single alternative, rdnSequence, which adds no tag of its own.
	/// </summary>
	public class Name : Asn1Choice
	{
        #region Constants
		public const byte _RDNSEQUENCE = 1;
        #endregion

		static Name() {
			SetKey2(_ExplicitValues._rtkey);
		}
		/// <summary>Access method for the rdnSequence field of this choice</summary>
		public void Set_rdnSequence(RDNSequence value) {
			SetElement(_RDNSEQUENCE, value);
		}

        #region Constructors
		/// <summary>Create a new empty instance </summary>
		public Name() {
		}

		/// <summary>Create a populated instance in one step </summary>
		public Name(byte choiceId_,  Asn1Type element_) {
			SetElement(choiceId_, element_);
		}
        #endregion

        #region Properties
		public override String ElemName {
			get {
				// Any other choiceID, including one that was never set, prints as "_UNKNOWN".
				if (choiceID == _RDNSEQUENCE)
					return "rdnSequence";
				else
					return "_UNKNOWN";
			}
		}
        #endregion


        #region Encoding and Decoding



		/// <summary>This method decodes a Name from the provided BER encoded buffer</summary>
		public override void Decode(Asn1BerDecodeBuffer buffer,bool explicitTagging, int implicitLength)  {

			Asn1Tag tag = new Asn1Tag();
			// Mark and Reset let the tag be peeked, and RDNSequence then reads its own SEQUENCE
			// header again.
			buffer.Mark();
			int tlvLength = buffer.DecodeTagAndLength(tag);
			// Only a universal constructed SEQUENCE is accepted, and any other tag throws
			// Asn1InvalidChoiceOptionException.
			if (tag.Equals(Asn1Tag.UNIVERSAL,Asn1Tag.CONSTRUCTED, 16)) {
				buffer.Reset();
				RDNSequence obj = new RDNSequence();
				obj.Decode(buffer, true, tlvLength);
				SetElement(_RDNSEQUENCE, obj);
				return;
			}

			throw new Asn1InvalidChoiceOptionException(buffer, tag);
		}



		/// <summary>This method encodes this Name to the provided BER encoded buffer</summary>
		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging) {
			int totalLength = 0;
			int length;
			// explicitTagging is ignored because the choice is untagged, and with no alternative
			// set this throws.
			if (choiceID == _RDNSEQUENCE) {
				length = ((RDNSequence)GetElement()).Encode(buffer, true);
				totalLength += length;
			}
			else {
				throw new Asn1InvalidChoiceOptionException();
			}
			return totalLength;
		}
        #endregion


        #region Printing
		public override void Print(TextWriter _out, String _varName, int _level) {
			Indent(_out, _level);
            _out.WriteLine(_varName + " ::= {");

			if (element != null) {
				element.Print(_out, ElemName, _level+1);
			}
            Indent(_out, _level);
            _out.WriteLine("}");
		}

        #endregion
	}
}
