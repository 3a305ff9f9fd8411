/*
 * Holds one of five certificate alternatives, identified by choiceID, and picks the alternative
 * from the BER tag it finds. Decode reads the tag itself, so the choice is untagged and its
 * explicitTagging and implicitLength arguments go unused. A universal SEQUENCE is decoded as a
 * Certificate, and the others are selected by context tags [0] to [3]. Encode writes the stored
 * element and, for tagged alternatives, the matching context tag, so a decoded value encodes back
 * under the same tag. The Set_ methods and the two-argument constructor fill choiceID and element
 * through SetElement.
 */
using Com.Objsys.Asn1.Runtime;
using tr.gov.galrebex.renvevik.esya.asn.attrcert;
namespace tr.gov.galrebex.renvevik.esya.asn.cms
{
	using System;
	using System.IO;
	using tr.gov.galrebex.renvevik.esya.asn.x509;
	
	// Referenced classes of package tr.gov.galrebex.renvevik.esya.asn.cms:
	//            ExtendedCertificate, OtherCertificateFormat
	
	public class CertificateChoices : Asn1Choice
	{
		/// <summary>
		/// Name of the current alternative, used by Print; a choiceID outside 1 to 5, as on a fresh
		/// instance, gives the default name.
		/// </summary>
		public override System.String ElemName
		{
			
			get
			{
				switch (choiceID)
				{
					
					case _CERTIFICATE: 
						return ja.jd.fr();
					
					case _EXTENDEDCERTIFICATE: 
						return ja.jd.fS();
					
					case _V1ATTRCERT: 
						return ja.jd.fs();
					
					case _V2ATTRCERT: 
						return ja.jd.fT();
					
					case _OTHER: 
						return ja.jd.ct();
					
					default: 
						return ja.jd.D();
					}
			}
			
		}
		/// <summary>
		/// These IDs are the values SetElement stores in choiceID, and the cases that Encode and
		/// ElemName switch on.
		/// </summary>
		public const byte _CERTIFICATE = 1;
		public const byte _EXTENDEDCERTIFICATE = 2;
		public const byte _V1ATTRCERT = 3;
		public const byte _V2ATTRCERT = 4;
		public const byte _OTHER = 5;
		
		public CertificateChoices()
		{
		}
		static CertificateChoices()
		{
			Asn1Type.SetKey2(_cmsValues._rtkey);
		}
		
		public void  Set_certificate(Certificate value)
		{
			SetElement((int) (_CERTIFICATE), value);
			return ;
		}
		
		public void  Set_extendedCertificate(ExtendedCertificate value)
		{
			SetElement((int) (_EXTENDEDCERTIFICATE), value);
			return ;
		}
		
		/// <summary>
		/// Accepts any Asn1Type, whereas Decode stores an AttributeCertificateV1 here; Encode
		/// writes this alternative without a cast.
		/// </summary>
		public void  Set_v1AttrCert(Asn1Type value)
		{
			SetElement((int) (_V1ATTRCERT), value);
			return ;
		}
		
		public void  Set_v2AttrCert(AttributeCertificate value)
		{
			SetElement((int) (_V2ATTRCERT), value);
			return ;
		}
		
		public void  Set_other(OtherCertificateFormat value)
		{
			SetElement((int) (_OTHER), value);
			return ;
		}
		
		public  CertificateChoices(byte choiceId_, Asn1Type element_)
		{
			SetElement(choiceId_, element_);
		}
		
		/// <summary>
		/// Any identifier other than the five matched below throws
		/// Asn1InvalidChoiceOptionException, carrying the tag that was read.
		/// </summary>
		public  override void  Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			Asn1Tag id = new Asn1Tag();
			
			// Mark records the position so the certificate case can Reset and let Certificate read
			// its own SEQUENCE header.
			buffer.Mark();
			int len = buffer.DecodeTagAndLength(id);
			
			// Class 0 is universal, so this branch takes an untagged SEQUENCE (number 16).
			if (id.Equals((short) (0), (short) (Asn1Tag.CONSTRUCTED), (int) (16)))
			{
				buffer.Reset();
				Certificate value_ = new Certificate();
				value_.Decode(buffer, true, len);
				SetElement(_CERTIFICATE, value_);
			}
			else if (id.Equals((short) (128), (short) (Asn1Tag.CONSTRUCTED), (int) (0)))
			{
				// Class 128 is context-specific; tagged alternatives are decoded implicitly with
				// the length just read, and a length of -9999 requires an end-of-contents tag
				// afterwards.
				ExtendedCertificate value_ = new ExtendedCertificate();
				value_.Decode(buffer, false, len);
				SetElement(_EXTENDEDCERTIFICATE, value_);
				if (len == -9999)
					Asn1Type.MatchTag(buffer, Asn1Tag.EOC);
			}
			else if (id.Equals((short) (128), (short) (0), (int) (1)))
			{
				// [1] is matched only in primitive form, unlike the constructed [0], [2] and [3].
				AttributeCertificateV1 value_ = new AttributeCertificateV1();
				value_.Decode(buffer, false, len);
				SetElement(_V1ATTRCERT, value_);
			}
			else if (id.Equals((short) (128), (short) (Asn1Tag.CONSTRUCTED), (int) (2)))
			{
				// Example: the identifier byte 0xA2 splits into class 128, constructed, number 2,
				// and lands here.
				AttributeCertificate value_ = new AttributeCertificate();
				value_.Decode(buffer, false, len);
				SetElement(_V2ATTRCERT, value_);
				if (len == -9999)
					Asn1Type.MatchTag(buffer, Asn1Tag.EOC);
			}
			else if (id.Equals((short) (128), (short) (Asn1Tag.CONSTRUCTED), (int) (3)))
			{
				OtherCertificateFormat value_ = new OtherCertificateFormat();
				value_.Decode(buffer, false, len);
				SetElement(_OTHER, value_);
				if (len == -9999)
					Asn1Type.MatchTag(buffer, Asn1Tag.EOC);
			}
			else
				throw new Asn1InvalidChoiceOptionException(buffer, id);
			
			return ;
		}
		
		/// <summary>
		/// explicitTagging is ignored: the certificate is written with its own SEQUENCE header, and
		/// the others as content followed by their context tag, mirroring Decode.
		/// </summary>
		public  override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int encodedLength = 0;
			int totalLength;
			
			switch (choiceID)
			{
				
				case _CERTIFICATE: 
					totalLength = ((Certificate) element).Encode(buffer, true);
					encodedLength += totalLength;
					break;
				
				
				case _EXTENDEDCERTIFICATE: 
					totalLength = ((ExtendedCertificate) element).Encode(buffer, false);
					totalLength += buffer.EncodeTagAndLength((short) (Com.Objsys.Asn1.Runtime.Asn1Tag.CONTEXT), (short) (Com.Objsys.Asn1.Runtime.Asn1Tag.CONSTRUCTED), (int) (0), totalLength);
					encodedLength += totalLength;
					break;
				
				
				case _V1ATTRCERT: 
					totalLength = element.Encode(buffer, false);
					totalLength += buffer.EncodeTagAndLength((short) (Com.Objsys.Asn1.Runtime.Asn1Tag.CONTEXT), (short) (0), (int) (1), totalLength);
					encodedLength += totalLength;
					break;
				
				
				case _V2ATTRCERT: 
					totalLength = ((AttributeCertificate) element).Encode(buffer, false);
					totalLength += buffer.EncodeTagAndLength((short) (Com.Objsys.Asn1.Runtime.Asn1Tag.CONTEXT), (short) (Com.Objsys.Asn1.Runtime.Asn1Tag.CONSTRUCTED), (int) (2), totalLength);
					encodedLength += totalLength;
					break;
				
				
				case _OTHER: 
					totalLength = ((OtherCertificateFormat) element).Encode(buffer, false);
					totalLength += buffer.EncodeTagAndLength((short) (Com.Objsys.Asn1.Runtime.Asn1Tag.CONTEXT), (short) (Com.Objsys.Asn1.Runtime.Asn1Tag.CONSTRUCTED), (int) (3), totalLength);
					encodedLength += totalLength;
					break;
				
				
				default: 
					// Reached when choiceID holds none of the five IDs, as when no alternative has
					// been set, so such a value cannot be encoded.
					throw new Asn1InvalidChoiceOptionException();
				}
			
			return encodedLength;
		}
		
		/// <summary>
		/// Prints the chosen element one level deeper under ElemName; with no element, only the
		/// header and closing lines appear.
		/// </summary>
		public override  void  Print(TextWriter _out, System.String _varName, int _level)
		{
			this.Indent(_out, _level);
			_out.WriteLine(_varName + ja.jd.A());
			
			if (element != null)
			{
				element.Print(_out, ElemName, _level + 1);
			}
			
			this.Indent(_out, _level);
			_out.WriteLine(ja.jd.b());
		}
	}
}
