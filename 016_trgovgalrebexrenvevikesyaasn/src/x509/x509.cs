/*
 * Defines four ASN.1 types with BER coding: a four-way string CHOICE limited to 1 to 200
 * characters, a SEQUENCE of three optional context-tagged fields, a two-way CHOICE used as that
 * sequence's first field, and an IA5String subtype. Decoding walks the input forward, matching
 * each tag before building the field's object and handing it the content length. Encoding fills
 * the buffer from its end, so fields go in reverse order and each tag and length is written after
 * the content it describes. Print renders each value as a brace-nested tree.
 */
using System.IO;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.x509
{
	public class DisplayText : Asn1Choice 
	{
    	/// <summary>
    	/// Choice IDs 1 to 4; the Set_ methods and Encode's cases use the same numbers as literals.
    	/// </summary>
    	public const byte _UTF8STRING = 1;
    	public const byte _IA5STRING = 2;
    	public const byte _VISIBLESTRING = 3;
    	public const byte _BMPSTRING = 4;
		
		static DisplayText() {
			Asn1Type.SetKey2(_ImplicitValues._rtkey);
		}

		override public string ElemName {
			get {
				switch (choiceID) {
				case _UTF8STRING:
					return "utf8String";
				case _IA5STRING:
					return "ia5String";
				case _VISIBLESTRING:
					return "visibleString";
				case _BMPSTRING:
					return "bmpString";
				default:
					return ID_NOT_SET;
				}
			}
		}

		public DisplayText() {}		

		public DisplayText(byte choiceId_, Asn1Type element_) {
			SetElement(choiceId_,element_);
		}

		public void Set_utf8String(Asn1UTF8String value) {
			SetElement(1, value);
		}

		public void Set_ia5String(Asn1IA5String value) {
			SetElement(2, value);
		}

		public void Set_visibleString(Asn1VisibleString value) {
			SetElement(3, value);
		}

		public void Set_bmpString(Asn1BMPString value) {
			SetElement(4, value);
		}

		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging,  int implicitLength) 
		{
			Asn1Tag tmpTag = new Asn1Tag();
			buffer.Mark();
			int length_ = buffer.DecodeTagAndLength(tmpTag);

			// Universal primitive tags 12, 22, 26 and 30 select UTF8String, IA5String,
			// VisibleString and BMPString. In each branch the buffer is reset to the mark so the
			// string decoder reads its own tag.
			if (tmpTag.Equals(0, 0, 12)) {
				buffer.Reset();
				Asn1UTF8String elemVal = new Asn1UTF8String();
				elemVal.Decode(buffer, true, length_);
				// The allowed length is 1 to 200 inclusive: a 0- or 201-character string throws
				// Asn1ConsVioException, while a 200-character one is accepted.
				if (elemVal.Length < 1 || elemVal.Length > 200) {
					throw new Asn1ConsVioException(Resource_asn1rt_coders.cse, elemVal.Length);
				}
				SetElement(_UTF8STRING, elemVal);
			}
			else if (tmpTag.Equals(0, 0, 22)) {
				buffer.Reset();
				Asn1IA5String elemVal = new Asn1IA5String();
				elemVal.Decode(buffer, true, length_);
				if (elemVal.Length < 1 || elemVal.Length > 200) {
					throw new Asn1ConsVioException(Resource_asn1rt_coders.cse, elemVal.Length);
				}
				SetElement(_IA5STRING, elemVal);
			}
			else if (tmpTag.Equals(0, 0, 26)) {
				buffer.Reset();
				Asn1VisibleString elemVal = new Asn1VisibleString();
				elemVal.Decode(buffer, true, length_);
				if (elemVal.Length < 1 || elemVal.Length > 200) {
					throw new Asn1ConsVioException(Resource_asn1rt_coders.cse, elemVal.Length);
				}
				SetElement(_VISIBLESTRING, elemVal);
			}
			else if (tmpTag.Equals(0, 0, 30)) {
				buffer.Reset();
				Asn1BMPString elemVal = new Asn1BMPString();
				elemVal.Decode(buffer, true, length_);
				if (elemVal.Length < 1 || elemVal.Length > 200) {
					throw new Asn1ConsVioException(Resource_asn1rt_coders.cse, elemVal.Length);
				}
				SetElement(_BMPSTRING, elemVal);
			}
			else {
				throw new Asn1InvalidChoiceOptionException(buffer, tmpTag);
			}
		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging) 
		{
			int totalEncodedLength = 0, encodedLength;
			switch (choiceID) {
			case 1:
				Asn1UTF8String elemVal1 = (Asn1UTF8String)GetElement();
				// Encode enforces the same 1 to 200 bound, so a 250-character value stored through
				// a Set_ method fails only when it is encoded.
				if (elemVal1.Length < 1 || elemVal1.Length > 200) {
					throw new Asn1ConsVioException(Resource_asn1rt_coders.cse, elemVal1.Length);
				}
				encodedLength = elemVal1.Encode(buffer, true);
				totalEncodedLength += encodedLength;
				break;
			case 2:
				Asn1IA5String elemVal2 = (Asn1IA5String)GetElement();
				if (elemVal2.Length < 1 || elemVal2.Length > 200) {
					throw new Asn1ConsVioException(Resource_asn1rt_coders.cse, elemVal2.Length);
				}
				encodedLength = elemVal2.Encode(buffer, true);
				totalEncodedLength += encodedLength;
				break;
			case 3:
				Asn1VisibleString elemVal3 = (Asn1VisibleString)GetElement();
				if (elemVal3.Length < 1 || elemVal3.Length > 200) {
					throw new Asn1ConsVioException(Resource_asn1rt_coders.cse, elemVal3.Length);
				}
				encodedLength = elemVal3.Encode(buffer, true);
				totalEncodedLength += encodedLength;
				break;
			case 4:
				Asn1BMPString elemVal4 = (Asn1BMPString)GetElement();
				if (elemVal4.Length < 1 || elemVal4.Length > 200) {
					throw new Asn1ConsVioException(Resource_asn1rt_coders.cse, elemVal4.Length);
				}
				encodedLength = elemVal4.Encode(buffer, true);
				totalEncodedLength += encodedLength;
				break;
			// Reached when no alternative was set, that is, choiceID outside 1 to 4.
			default:
				throw new Asn1InvalidChoiceOptionException();
			}
  			return totalEncodedLength;
		}

    	public override void Print(TextWriter _out, string _varName, int _level) 
		{
			Indent(_out, _level);
			_out.WriteLine(_varName + " {");
			if (element != null)
				element.Print(_out, ElemName, _level + 1);
			Indent(_out, _level);
			_out.WriteLine("}");
		}
	}
}

namespace tr.gov.galrebex.renvevik.esya.asn.x509
{
	public class DistributionPoint : Asn1Type 
	{
		/// <summary>
		/// Every field is optional, and null means absent: Decode, Encode, Equals, GetHashCode and
		/// Print all treat null that way.
		/// </summary>
		public DistributionPointName distributionPoint = null;
		public ReasonFlags reasons = null;
		public GeneralNames cRLIssuer = null;

		static DistributionPoint() {
			Asn1Type.SetKey2(_ImplicitValues._rtkey);
		}

		public DistributionPoint() {
			Init();
		}

		public DistributionPoint(DistributionPointName distributionPoint_, ReasonFlags reasons_, GeneralNames cRLIssuer_) {
			distributionPoint = distributionPoint_;
			reasons = reasons_;
			cRLIssuer = cRLIssuer_;
		}

    	/// <summary>
    	/// Decode calls this first so that a field missing from new input does not keep a value
    	/// from an earlier decode on the same object.
    	/// </summary>
    	public void Init() {
    		distributionPoint = null;
    		reasons = null;
    		cRLIssuer = null;
    	}

		public override bool Equals(object obj) 
		{
			// Fields are compared pairwise: two nulls count as equal, and a null against a
			// non-null is unequal. Each non-null field's own Equals decides the rest.
			if (this == obj) return true;
			if (!(obj is DistributionPoint)) return false;
			DistributionPoint other = (DistributionPoint)obj;
			if (distributionPoint == null) {
				if (other.distributionPoint != null) return false;
			} else if (!distributionPoint.Equals(other.distributionPoint)) return false;
			if (reasons == null) {
				if (other.reasons != null) return false;
			} else if (!reasons.Equals(other.reasons)) return false;
			if (cRLIssuer == null) {
				if (other.cRLIssuer != null) return false;
			} else if (!cRLIssuer.Equals(other.cRLIssuer)) return false;
			return true;
		}

		public override int GetHashCode() 
		{
			// Starts at 1 and folds in each non-null field as 31 * result + hash, skipping null
			// fields. An all-null point hashes to 1, and one with only reasons set hashes to 31 +
			// reasons' hash.
			int result = 1;
			if (distributionPoint != null) result = 31 * result + distributionPoint.GetHashCode();
			if (reasons != null) result = 31 * result + reasons.GetHashCode();
			if (cRLIssuer != null) result = 31 * result + cRLIssuer.GetHashCode();
			return result;
		}

		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging,  int implicitLength) 
		{
			int bufInitPos;
			// With explicit tagging the outer SEQUENCE tag is matched here and its length is used;
			// otherwise the caller has already read the tag and passes the content length.
			int tlvLength = explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;
			Init();
			// The context limits field matching to tlvLength bytes. The optional fields are tried
			// in order [0], [1], [2], and a tag that does not match leaves that field null.
			Asn1BerDecodeContext _ctxt__ = new Asn1BerDecodeContext(buffer, tlvLength);
			IntHolder elemLen__ = new IntHolder();

      // 0x80 is the context-specific class and 0x20 the constructed form, so this matches [0]
      // constructed; reasons at [1] is matched with primitive form 0x00.
      if (_ctxt__.MatchElemTag(0x80, 0x20, 0, elemLen__ /* OUT */, true)) { /* distributionPoint */
      	bufInitPos = buffer.ByteCount;
				distributionPoint = new DistributionPointName();
				// Decoded with implicit tagging because the [0] tag stands in for the type's own
				// tag and has already been read.
				distributionPoint.Decode(buffer, false, elemLen__.mValue);
				// The field's decoder must consume exactly the length given in its tag, or
				// Asn1InvalidLengthException is thrown; the check is skipped when the reported
				// length is -9999.
				if ((buffer.ByteCount - bufInitPos != elemLen__.mValue) && 
					  (elemLen__.mValue != -9999) ) {
					throw new Asn1InvalidLengthException();
				}
      }

      if (_ctxt__.MatchElemTag(0x80, 0x00, 1, elemLen__ /* OUT */, true)) { /* reasons */
      	bufInitPos = buffer.ByteCount;
				reasons = new ReasonFlags();
				reasons.Decode(buffer, false, elemLen__.mValue);
				if ((buffer.ByteCount - bufInitPos != elemLen__.mValue) && 
					  (elemLen__.mValue != -9999) ) {
					throw new Asn1InvalidLengthException();
				}
      }

      if (_ctxt__.MatchElemTag(0x80, 0x20, 2, elemLen__ /* OUT */, true)) { /* cRLIssuer */
      	bufInitPos = buffer.ByteCount;
				cRLIssuer = new GeneralNames();
				cRLIssuer.Decode(buffer, false, elemLen__.mValue);
				if ((buffer.ByteCount - bufInitPos != elemLen__.mValue) && 
					  (elemLen__.mValue != -9999) ) {
					throw new Asn1InvalidLengthException();
				}
      }
		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
      		int totalEncodedLength = 0, encodedLength;

      // Encoded first because the buffer is filled toward its start, so cRLIssuer ends up last in
      // the output, after reasons and distributionPoint, in the order Decode expects.
      if (cRLIssuer != null) { /* cRLIssuer */
				encodedLength = cRLIssuer.Encode(buffer, false);
	      	// The context tag and length are added after the content, using the content's byte
	      	// count, so the sum is the field's full encoded size.
	      	encodedLength += buffer.EncodeTagAndLength(0x80, 0x20, 2, encodedLength);
				totalEncodedLength += encodedLength;
      }

      if (reasons != null) { /* reasons */
				encodedLength = reasons.Encode(buffer, false);
	      	encodedLength += buffer.EncodeTagAndLength(0x80, 0x00, 1, encodedLength);
				totalEncodedLength += encodedLength;
      }

      if (distributionPoint != null) { /* distributionPoint */
				encodedLength = distributionPoint.Encode(buffer, false);
	      	encodedLength += buffer.EncodeTagAndLength(0x80, 0x20, 0, encodedLength);
				totalEncodedLength += encodedLength;
      }

			// Only explicit tagging wraps all fields in a SEQUENCE header; with implicit tagging
			// the caller writes its own tag.
			if (explicitTagging) {
				totalEncodedLength += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalEncodedLength);
			}

			return totalEncodedLength;
		}

		/// <summary>
		/// Only present fields are printed, each under its fixed name one level deeper.
		/// </summary>
		public override void Print (TextWriter _out, string _varName, int _level) {
      Indent(_out, _level);
      _out.WriteLine(_varName + " {");
      if (distributionPoint != null) {
			  distributionPoint.Print(_out, "distributionPoint", _level + 1);
              }
      if (reasons != null) {
			  reasons.Print(_out, "reasons", _level + 1);
              }
      if (cRLIssuer != null) {
			  cRLIssuer.Print(_out, "cRLIssuer", _level + 1);
              }

      Indent(_out, _level);
      _out.WriteLine("}");
    }
	}
}


namespace tr.gov.galrebex.renvevik.esya.asn.x509
{
	public class DistributionPointName : Asn1Choice 
	{
    	/// <summary>
    	/// Choice IDs; Set_ methods and Encode's cases repeat them as the literals 1 and 2.
    	/// </summary>
    	public const byte _FULLNAME = 1;
    	public const byte _NAMERELATIVETOCRLISSUER = 2;
		
    	static DistributionPointName() {
    		Asn1Type.SetKey2(_ImplicitValues._rtkey);
    	}

		override public string ElemName {
			get {
				switch (choiceID) {
				case _FULLNAME:
					return "fullName";
				case _NAMERELATIVETOCRLISSUER:
					return "nameRelativeToCRLIssuer";
				default:
					return ID_NOT_SET;
				}
			}
		}

		public DistributionPointName() {}		

		public DistributionPointName(byte choiceId_, Asn1Type element_) {
			SetElement(choiceId_,element_);
		}

		public void Set_fullName(GeneralNames value) {
			SetElement(1, value);
		}

		public void Set_nameRelativeToCRLIssuer(RelativeDistinguishedName value) {
			SetElement(2, value);
		}

		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging,  int implicitLength) 
		{
			Asn1Tag tmpTag = new Asn1Tag();
			buffer.Mark();
			int length_ = buffer.DecodeTagAndLength(tmpTag);

			// Unlike the string choices, the tag read here is not rewound. [0] and [1] constructed
			// context tags stand in for the element's own tag, so the element decodes its content
			// implicitly with the length just read.
			if (tmpTag.Equals(0x80, 0x20, 0)) {
				GeneralNames elemVal = new GeneralNames();
				elemVal.Decode(buffer, false, length_);
				SetElement(_FULLNAME, elemVal);
			}
			else if (tmpTag.Equals(0x80, 0x20, 1)) {
				RelativeDistinguishedName elemVal = new RelativeDistinguishedName();
				elemVal.Decode(buffer, false, length_);
				SetElement(_NAMERELATIVETOCRLISSUER, elemVal);
			}
			else {
				// Any tag other than [0] or [1] in constructed form is rejected.
				throw new Asn1InvalidChoiceOptionException(buffer, tmpTag);
			}
		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging) 
		{
      		int totalEncodedLength = 0, encodedLength;

			switch (choiceID) {
			case 1:
        		// The element is cast by choiceID, so it must be GeneralNames for ID 1 and
        		// RelativeDistinguishedName for ID 2. Its content is encoded implicitly and then
        		// wrapped in the context tag.
        		encodedLength = ((GeneralNames)GetElement()).Encode(buffer, false);
        		encodedLength += buffer.EncodeTagAndLength(0x80, 0x20, 0, encodedLength);
				totalEncodedLength += encodedLength;
				break;
			case 2:
        		encodedLength = ((RelativeDistinguishedName)GetElement()).Encode(buffer, false);
        		encodedLength += buffer.EncodeTagAndLength(0x80, 0x20, 1, encodedLength);
				totalEncodedLength += encodedLength;
				break;
			default:
				throw new Asn1InvalidChoiceOptionException();
			}
  			return totalEncodedLength;
		}

    	public override void Print(TextWriter _out, string _varName, int _level) 
		{
			Indent(_out, _level);
			_out.WriteLine(_varName + " {");
			if (element != null)
				element.Print(_out, ElemName, _level + 1);
			Indent(_out, _level);
			_out.WriteLine("}");
		}
	}
}


namespace tr.gov.galrebex.renvevik.esya.asn.x509
{
	/// <summary>
	/// An IA5String subtype with no added constraint; both constructors pass straight to
	/// Asn1IA5String, so coding and printing are inherited unchanged.
	/// </summary>
	public class DomainComponent : Asn1IA5String 
	{
		static DomainComponent() {
			Asn1Type.SetKey2(_ExplicitValues._rtkey);
		}

		public DomainComponent() : base() { }
		public DomainComponent(string value_) : base(value_) {}
	}
}
