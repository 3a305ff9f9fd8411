/*
 * Holds the PKIHeader SEQUENCE of the cmp module and converts it to and from BER through the
 * Asn1Type runtime. Decode reads the fields in declaration order. pvno, sender and recipient are
 * required. The nine later fields are optional, and all but generalInfo sit inside an explicit
 * context tag [0] to [7], most with an exact length check. Encode writes the same fields last to
 * first and adds the outer SEQUENCE tag only when explicitTagging is set. Print writes a nested
 * text dump that skips null fields.
 */
namespace tr.gov.galrebex.renvevik.esya.asn.cmp
{
	
	
	using Asn1Type = Com.Objsys.Asn1.Runtime.Asn1Type;
	using Asn1OctetString = Com.Objsys.Asn1.Runtime.Asn1OctetString;
	
	public class PKIHeader:Asn1Type
	{
		/// <summary>
		/// pvno, sender and recipient are required: Encode calls them without null checks. Each
		/// other field may stay null and is then left out of the encoding.
		/// </summary>
		public PKIHeader_pvno pvno;
		
		public tr.gov.galrebex.renvevik.esya.asn.x509.GeneralName sender;
		
		public tr.gov.galrebex.renvevik.esya.asn.x509.GeneralName recipient;
		
		public Com.Objsys.Asn1.Runtime.Asn1GeneralizedTime messageTime;
		
		public tr.gov.galrebex.renvevik.esya.asn.x509.AlgorithmIdentifier protectionAlg;
		
		public Com.Objsys.Asn1.Runtime.Asn1OctetString senderKID;
		
		public Com.Objsys.Asn1.Runtime.Asn1OctetString recipKID;
		
		public Com.Objsys.Asn1.Runtime.Asn1OctetString transactionID;
		
		public Com.Objsys.Asn1.Runtime.Asn1OctetString senderNonce;
		
		public Com.Objsys.Asn1.Runtime.Asn1OctetString recipNonce;
		
		public PKIFreeText freeText;
		
		public PKIHeader_generalInfo generalInfo;
		/// <summary>
		/// Runs once before the type is first used and passes _cmpValues._rtkey to
		/// Asn1Type.SetKey2. Every type in this module does the same.
		/// </summary>
		static PKIHeader()
		{
			Asn1Type.SetKey2(_cmpValues._rtkey);
		}
		
		/// <summary>
		/// Every field starts null through Init, so pvno, sender and recipient must be assigned
		/// before encoding.
		/// </summary>
		public PKIHeader()
		{
			Init();
		}
		
		public PKIHeader(PKIHeader_pvno pvno_, tr.gov.galrebex.renvevik.esya.asn.x509.GeneralName sender_, tr.gov.galrebex.renvevik.esya.asn.x509.GeneralName recipient_, Com.Objsys.Asn1.Runtime.Asn1GeneralizedTime messageTime_, tr.gov.galrebex.renvevik.esya.asn.x509.AlgorithmIdentifier protectionAlg_, Com.Objsys.Asn1.Runtime.Asn1OctetString senderKID_, Com.Objsys.Asn1.Runtime.Asn1OctetString recipKID_, Com.Objsys.Asn1.Runtime.Asn1OctetString transactionID_, Com.Objsys.Asn1.Runtime.Asn1OctetString senderNonce_, Com.Objsys.Asn1.Runtime.Asn1OctetString recipNonce_, PKIFreeText freeText_, PKIHeader_generalInfo generalInfo_)
		{
			this.pvno = pvno_;
			this.sender = sender_;
			this.recipient = recipient_;
			this.messageTime = messageTime_;
			this.protectionAlg = protectionAlg_;
			this.senderKID = senderKID_;
			this.recipKID = recipKID_;
			this.transactionID = transactionID_;
			this.senderNonce = senderNonce_;
			this.recipNonce = recipNonce_;
			this.freeText = freeText_;
			this.generalInfo = generalInfo_;
		}
		
		/// <summary>
		/// Sets only the required fields; every optional field stays null and Encode omits it.
		/// </summary>
		public PKIHeader(PKIHeader_pvno pvno_, tr.gov.galrebex.renvevik.esya.asn.x509.GeneralName sender_, tr.gov.galrebex.renvevik.esya.asn.x509.GeneralName recipient_)
		{
			this.pvno = pvno_;
			this.sender = sender_;
			this.recipient = recipient_;
		}
		
		/// <summary>
		/// Wraps plain inputs in runtime types: the messageTime string becomes an
		/// Asn1GeneralizedTime and each byte array a new Asn1OctetString. Those five fields are
		/// therefore non-null afterwards and are all encoded.
		/// </summary>
		public PKIHeader(long pvno_, tr.gov.galrebex.renvevik.esya.asn.x509.GeneralName sender_, tr.gov.galrebex.renvevik.esya.asn.x509.GeneralName recipient_, System.String messageTime_, tr.gov.galrebex.renvevik.esya.asn.x509.AlgorithmIdentifier protectionAlg_, byte[] senderKID_, byte[] recipKID_, byte[] transactionID_, byte[] senderNonce_, byte[] recipNonce_, PKIFreeText freeText_, PKIHeader_generalInfo generalInfo_)
		{
			this.pvno = new PKIHeader_pvno(pvno_);
			this.sender = sender_;
			this.recipient = recipient_;
			this.messageTime = new Com.Objsys.Asn1.Runtime.Asn1GeneralizedTime(messageTime_);
			this.protectionAlg = protectionAlg_;
			this.senderKID = new Com.Objsys.Asn1.Runtime.Asn1OctetString(senderKID_);
			this.recipKID = new Com.Objsys.Asn1.Runtime.Asn1OctetString(recipKID_);
			this.transactionID = new Com.Objsys.Asn1.Runtime.Asn1OctetString(transactionID_);
			this.senderNonce = new Com.Objsys.Asn1.Runtime.Asn1OctetString(senderNonce_);
			this.recipNonce = new Com.Objsys.Asn1.Runtime.Asn1OctetString(recipNonce_);
			this.freeText = freeText_;
			this.generalInfo = generalInfo_;
		}
		
		/// <summary>
		/// Works like the three-field constructor but wraps a plain long, such as
		/// PKIHeader_pvno.cmp2000 (2), in a new PKIHeader_pvno.
		/// </summary>
		public PKIHeader(long pvno_, tr.gov.galrebex.renvevik.esya.asn.x509.GeneralName sender_, tr.gov.galrebex.renvevik.esya.asn.x509.GeneralName recipient_)
		{
			this.pvno = new PKIHeader_pvno(pvno_);
			this.sender = sender_;
			this.recipient = recipient_;
		}
		
		public void Init()
		{
			
			pvno = null;
			
			sender = null;
			
			recipient = null;
			
			messageTime = null;
			
			protectionAlg = null;
			
			senderKID = null;
			
			recipKID = null;
			
			transactionID = null;
			
			senderNonce = null;
			
			recipNonce = null;
			
			freeText = null;
			
			generalInfo = null;
		}
		
		
		public override void Decode(Com.Objsys.Asn1.Runtime.Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
        {
			
			// With explicitTagging, MatchTag consumes the outer SEQUENCE tag and returns its
			// content length. Otherwise the caller's implicitLength is used as that length.
			System.Int32 seqDataLength = (explicitTagging)?Com.Objsys.Asn1.Runtime.Asn1Type.MatchTag(buffer, Com.Objsys.Asn1.Runtime.Asn1Tag.SEQUENCE):implicitLength;
			
			
			// Clears values left from an earlier decode, so optional fields missing from this
			// input end up null instead of stale.
			Init();
			
			// The context limits reading to seqDataLength bytes, and Expired reports when they
			// have all been consumed.
			Com.Objsys.Asn1.Runtime.Asn1BerDecodeContext context = new Com.Objsys.Asn1.Runtime.Asn1BerDecodeContext(buffer, seqDataLength);
			
			Com.Objsys.Asn1.Runtime.IntHolder len = new Com.Objsys.Asn1.Runtime.IntHolder();
			
			// pvno has universal primitive tag 2 (INTEGER). Passing false leaves the tag in place,
			// so PKIHeader_pvno.Decode, called with explicitTagging true, reads it itself.
			if (context.MatchElemTag(0, 0, 2, len, false))
			{
				
				pvno = new PKIHeader_pvno();
				((Asn1Type) pvno).Decode(buffer, true, len.mValue);
			}
			else
			{
				throw new Com.Objsys.Asn1.Runtime.Asn1MissingRequiredException(buffer);
			}
			
			
			if (!context.Expired())
			{
				
				// sender is an untagged choice, so its tag is only peeked and must be one of the
				// nine context tags [0] to [8] listed. Any other tag, or no bytes left, raises a
				// missing-required error.
				Com.Objsys.Asn1.Runtime.Asn1Tag peekedTag = buffer.PeekTag();
				if (peekedTag.Equals(128, 32, 0) || peekedTag.Equals(128, 0, 1) || peekedTag.Equals(128, 0, 2) || peekedTag.Equals(128, 32, 3) || peekedTag.Equals(128, 32, 4) || peekedTag.Equals(128, 32, 5) || peekedTag.Equals(128, 0, 6) || peekedTag.Equals(128, 0, 7) || peekedTag.Equals(128, 0, 8))
				{
					
					sender = new tr.gov.galrebex.renvevik.esya.asn.x509.GeneralName();
					((Asn1Type) sender).Decode(buffer, true, len.mValue);
				}
				else
				{
					throw new Com.Objsys.Asn1.Runtime.Asn1MissingRequiredException(buffer);
				}
				
			}
			else
			{
				throw new Com.Objsys.Asn1.Runtime.Asn1MissingRequiredException(buffer);
			}
			
			
			if (!context.Expired())
			{
				
				// recipient goes through the same peek-and-check as sender, against the same nine
				// tags.
				Com.Objsys.Asn1.Runtime.Asn1Tag peekedTag = buffer.PeekTag();
				if (peekedTag.Equals(128, 32, 0) || peekedTag.Equals(128, 0, 1) || peekedTag.Equals(128, 0, 2) || peekedTag.Equals(128, 32, 3) || peekedTag.Equals(128, 32, 4) || peekedTag.Equals(128, 32, 5) || peekedTag.Equals(128, 0, 6) || peekedTag.Equals(128, 0, 7) || peekedTag.Equals(128, 0, 8))
				{
					
					recipient = new tr.gov.galrebex.renvevik.esya.asn.x509.GeneralName();
					((Asn1Type) recipient).Decode(buffer, true, len.mValue);
				}
				else
				{
					throw new Com.Objsys.Asn1.Runtime.Asn1MissingRequiredException(buffer);
				}
				
			}
			else
			{
				throw new Com.Objsys.Asn1.Runtime.Asn1MissingRequiredException(buffer);
			}
			
			
			// The optional fields [0] to [7] are explicit wrappers. Passing true consumes the
			// context tag, and len receives the wrapper's content length. If the tag does not
			// match, the field stays null and decoding moves on to the next tag.
			if (context.MatchElemTag(128, 32, 0, len, true))
			{
				
				System.Int32 begin = buffer.ByteCount;
				
				messageTime = new Com.Objsys.Asn1.Runtime.Asn1GeneralizedTime(true);
				((Asn1Type) messageTime).Decode(buffer, true, len.mValue);
				
				// The inner value must fill its wrapper exactly. For example, a wrapper length of
				// 17 needs messageTime's own tag, length and content to take exactly 17 bytes, or
				// the length is invalid. The check is skipped when len is -9999.
				if ((buffer.ByteCount - begin != len.mValue) && (len.mValue != - 9999))
				{
					throw new Com.Objsys.Asn1.Runtime.Asn1InvalidLengthException();
				}
			}
			
			
			if (context.MatchElemTag(128, 32, 1, len, true))
			{
				
				System.Int32 seqOfBegin = buffer.ByteCount;
				
				protectionAlg = new tr.gov.galrebex.renvevik.esya.asn.x509.AlgorithmIdentifier();
				protectionAlg.Decode(buffer, true, len.mValue);
				
				if ((buffer.ByteCount - seqOfBegin != len.mValue) && (len.mValue != - 9999))
				{
					throw new Com.Objsys.Asn1.Runtime.Asn1InvalidLengthException();
				}
			}
			
			
			if (context.MatchElemTag(128, 32, 2, len, true))
			{
				
				senderKID = new Com.Objsys.Asn1.Runtime.Asn1OctetString();
				((Asn1Type) senderKID).Decode(buffer, true, len.mValue);
			}
			
			
			if (context.MatchElemTag(128, 32, 3, len, true))
			{
				
				recipKID = new Com.Objsys.Asn1.Runtime.Asn1OctetString();
				((Asn1Type) recipKID).Decode(buffer, true, len.mValue);
			}
			
			
			if (context.MatchElemTag(128, 32, 4, len, true))
			{
				
				System.Int32 begin = buffer.ByteCount;
				
				transactionID = new Com.Objsys.Asn1.Runtime.Asn1OctetString();
				((Asn1Type) transactionID).Decode(buffer, true, len.mValue);
				
				if ((buffer.ByteCount - begin != len.mValue) && (len.mValue != - 9999))
				{
					throw new Com.Objsys.Asn1.Runtime.Asn1InvalidLengthException();
				}
			}
			
			
			if (context.MatchElemTag(128, 32, 5, len, true))
			{
				
				System.Int32 begin = buffer.ByteCount;
				
				senderNonce = new Com.Objsys.Asn1.Runtime.Asn1OctetString();
				((Asn1Type) senderNonce).Decode(buffer, true, len.mValue);
				
				if ((buffer.ByteCount - begin != len.mValue) && (len.mValue != - 9999))
				{
					throw new Com.Objsys.Asn1.Runtime.Asn1InvalidLengthException();
				}
			}
			
			
			if (context.MatchElemTag(128, 32, 6, len, true))
			{
				
				System.Int32 begin = buffer.ByteCount;
				
				recipNonce = new Com.Objsys.Asn1.Runtime.Asn1OctetString();
				((Asn1Type) recipNonce).Decode(buffer, true, len.mValue);
				
				if ((buffer.ByteCount - begin != len.mValue) && (len.mValue != - 9999))
				{
					throw new Com.Objsys.Asn1.Runtime.Asn1InvalidLengthException();
				}
			}
			
			
			if (context.MatchElemTag(128, 32, 7, len, true))
			{
				
				System.Int32 begin = buffer.ByteCount;
				
				freeText = new PKIFreeText();
				freeText.Decode(buffer,true,len.mValue);
				
				if ((buffer.ByteCount - begin != len.mValue) && (len.mValue != - 9999))
				{
					throw new Com.Objsys.Asn1.Runtime.Asn1InvalidLengthException();
				}
			}
			
			
			// generalInfo is matched with false, so its own Decode consumes the [8] tag through
			// its _TAG and then reads the inner SEQUENCE.
			if (context.MatchElemTag(128, 32, 8, len, false))
			{
				
				generalInfo = new PKIHeader_generalInfo();
				generalInfo.Decode(buffer, true, len.mValue);
			}
		}
		
		
		/// <summary>
		/// Writes backwards into the buffer: fields go in last to first, and each tag and length is
		/// written after its content so that it lands in front. Returns the total number of bytes
		/// written.
		/// </summary>
		public override System.Int32 Encode(Com.Objsys.Asn1.Runtime.Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			
			System.Int32 totalCount = 0;
			
			
			System.Int32 dataCount;
			
			// No wrapper is added here, because generalInfo writes its own [8] tag when encoded
			// with explicitTagging true.
			if (generalInfo != null)
			{
				dataCount = generalInfo.Encode(buffer, true);
				totalCount += dataCount;
			}
			
			
			if (freeText != null)
			{
				
				dataCount = freeText.Encode(buffer, true);
				// Wraps the content in an explicit constructed [7] tag. For 10 content bytes, the
				// short-form tag and length add 2 bytes, so dataCount becomes 12.
				dataCount += buffer.EncodeTagAndLength(128, 32, 7, dataCount);
				totalCount += dataCount;
			}
			
			
			if (recipNonce != null)
			{
				
				dataCount = ((Asn1Type) recipNonce).Encode(buffer, true);
				dataCount += buffer.EncodeTagAndLength(128, 32, 6, dataCount);
				totalCount += dataCount;
			}
			
			
			if (senderNonce != null)
			{
				
				dataCount = ((Asn1Type) senderNonce).Encode(buffer, true);
				dataCount += buffer.EncodeTagAndLength(128, 32, 5, dataCount);
				totalCount += dataCount;
			}
			
			
			if (transactionID != null)
			{
				
				dataCount = ((Asn1Type) transactionID).Encode(buffer, true);
				dataCount += buffer.EncodeTagAndLength(128, 32, 4, dataCount);
				totalCount += dataCount;
			}
			
			
			if (recipKID != null)
			{
				
				dataCount = ((Asn1Type) recipKID).Encode(buffer, true);
				dataCount += buffer.EncodeTagAndLength(128, 32, 3, dataCount);
				totalCount += dataCount;
			}
			
			
			if (senderKID != null)
			{
				
				dataCount = ((Asn1Type) senderKID).Encode(buffer, true);
				dataCount += buffer.EncodeTagAndLength(128, 32, 2, dataCount);
				totalCount += dataCount;
			}
			
			
			if (protectionAlg != null)
			{
				
				dataCount = protectionAlg.Encode(buffer, true);
				dataCount += buffer.EncodeTagAndLength(128, 32, 1, dataCount);
				totalCount += dataCount;
			}
			
			
			if (messageTime != null)
			{
				
				dataCount = ((Asn1Type) messageTime).Encode(buffer, true);
				dataCount += buffer.EncodeTagAndLength(128, 32, 0, dataCount);
				totalCount += dataCount;
			}
			
			
			// recipient, sender and pvno are written without null checks and without context
			// wrappers, so they must be set before Encode.
			dataCount = ((Asn1Type) recipient).Encode(buffer, true);
			totalCount += dataCount;
			
			
			dataCount = ((Asn1Type) sender).Encode(buffer, true);
			totalCount += dataCount;
			
			
			dataCount = ((Asn1Type) pvno).Encode(buffer, true);
			totalCount += dataCount;
			
			
			// The outer SEQUENCE tag and length are added only with explicitTagging. Without it,
			// the caller must supply its own tag around the totalCount bytes.
			if (explicitTagging)
			{
				totalCount += buffer.EncodeTagAndLength(Com.Objsys.Asn1.Runtime.Asn1Tag.SEQUENCE, totalCount);
			}
			
			return totalCount;
		}
		
		
		/// <summary>
		/// Writes the variable name plus a ja.jd label, then each non-null field one level deeper
		/// under its own ja.jd label, then a closing ja.jd string at the original level.
		/// </summary>
		public override void Print(System.IO.TextWriter _out, System.String _varName, System.Int32 _level)
		{
			
			Indent(_out, _level);
			_out.WriteLine(_varName + ja.jd.A());
			
			if (pvno != null)
			{
				((Asn1Type) pvno).Print(_out, ja.jd.Hq(), _level + 1);
			}
			
			if (sender != null)
			{
				((Asn1Type) sender).Print(_out, ja.jd.fh(), _level + 1);
			}
			
			if (recipient != null)
			{
				((Asn1Type) recipient).Print(_out, ja.jd.HR(), _level + 1);
			}
			
			if (messageTime != null)
			{
				((Asn1Type) messageTime).Print(_out, ja.jd.Hr(), _level + 1);
			}
			
			if (protectionAlg != null)
			{
				protectionAlg.Print(_out, ja.jd.HS(), _level + 1);
			}
			
			if (senderKID != null)
			{
				((Asn1Type) senderKID).Print(_out, ja.jd.Hs(), _level + 1);
			}
			
			if (recipKID != null)
			{
				((Asn1Type) recipKID).Print(_out, ja.jd.HT(), _level + 1);
			}
			
			if (transactionID != null)
			{
				((Asn1Type) transactionID).Print(_out, ja.jd.Ht(), _level + 1);
			}
			
			if (senderNonce != null)
			{
				((Asn1Type) senderNonce).Print(_out, ja.jd.HU(), _level + 1);
			}
			
			if (recipNonce != null)
			{
				((Asn1Type) recipNonce).Print(_out, ja.jd.Hu(), _level + 1);
			}
			
			if (freeText != null)
			{
				freeText.Print(_out, ja.jd.HV(), _level + 1);
			}
			
			if (generalInfo != null)
			{
				generalInfo.Print(_out, ja.jd.Hv(), _level + 1);
			}
			
			Indent(_out, _level); 
			_out.WriteLine(ja.jd.b());
		}
	}
}
