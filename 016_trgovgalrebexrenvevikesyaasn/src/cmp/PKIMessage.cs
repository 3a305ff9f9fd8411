/*
 * Holds a complete PKI message SEQUENCE: a required header and body, an optional protection bit
 * string in explicit tag [0], and optional extraCerts under context tag [1]. Decode reads these in
 * order and rejects a missing header or a body whose tag is not one of the context tags [0] to
 * [27]. Encode writes them last to first and adds the outer SEQUENCE tag only with
 * explicitTagging. Print nests each non-null part one level deeper.
 */
namespace tr.gov.galrebex.renvevik.esya.asn.cmp
{
	
	
	using Asn1Type = Com.Objsys.Asn1.Runtime.Asn1Type;
	using Asn1BitString = Com.Objsys.Asn1.Runtime.Asn1BitString;
	
	public class PKIMessage:Asn1Type
	{
		public PKIHeader header;
		
		public PKIBody body;
		
		public Com.Objsys.Asn1.Runtime.Asn1BitString protection;
		
		public PKIMessage_extraCerts extraCerts;
		static PKIMessage()
		{
			Asn1Type.SetKey2(_cmpValues._rtkey);
		}
		
		/// <summary>
		/// Every part starts null, so header and body must be assigned before encoding.
		/// </summary>
		public PKIMessage()
		{
			Init();
		}
		
		public PKIMessage(PKIHeader header_, PKIBody body_, Com.Objsys.Asn1.Runtime.Asn1BitString protection_, PKIMessage_extraCerts extraCerts_)
		{
			this.header = header_;
			this.body = body_;
			this.protection = protection_;
			this.extraCerts = extraCerts_;
		}
		
		public PKIMessage(PKIHeader header_, PKIBody body_)
		{
			this.header = header_;
			this.body = body_;
		}
		
		public void Init()
		{
			
			header = null;
			
			body = null;
			
			protection = null;
			
			extraCerts = null;
		}
		
		
		public override void Decode(Com.Objsys.Asn1.Runtime.Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
        {
			
			System.Int32 seqDataLength = (explicitTagging)?Com.Objsys.Asn1.Runtime.Asn1Type.MatchTag(buffer, Com.Objsys.Asn1.Runtime.Asn1Tag.SEQUENCE):implicitLength;
			
			
			Init();
			
			Com.Objsys.Asn1.Runtime.Asn1BerDecodeContext context = new Com.Objsys.Asn1.Runtime.Asn1BerDecodeContext(buffer, seqDataLength);
			
			Com.Objsys.Asn1.Runtime.IntHolder len = new Com.Objsys.Asn1.Runtime.IntHolder();
			
			// The header is itself a universal constructed SEQUENCE (tag 16). Passing false leaves
			// the tag for PKIHeader.Decode, which is called with explicitTagging true and consumes
			// it.
			if (context.MatchElemTag(0, 32, 16, len, false))
			{
				
				header = new PKIHeader();
				header.Decode(buffer, true, len.mValue);
			}
			else
			{
				throw new Com.Objsys.Asn1.Runtime.Asn1MissingRequiredException(buffer);
			}
			
			
			if (!context.Expired())
			{
				
				// body is an untagged choice, so its tag is only peeked. The 28 constructed
				// context tags [0] to [27] are accepted. Anything else, or no bytes left, raises a
				// missing-required error.
				Com.Objsys.Asn1.Runtime.Asn1Tag peekedTag = buffer.PeekTag();
				if (peekedTag.Equals(128, 32, 0) || peekedTag.Equals(128, 32, 1) || peekedTag.Equals(128, 32, 2) || peekedTag.Equals(128, 32, 3) || peekedTag.Equals(128, 32, 4) || peekedTag.Equals(128, 32, 5) || peekedTag.Equals(128, 32, 6) || peekedTag.Equals(128, 32, 7) || peekedTag.Equals(128, 32, 8) || peekedTag.Equals(128, 32, 9) || peekedTag.Equals(128, 32, 10) || peekedTag.Equals(128, 32, 11) || peekedTag.Equals(128, 32, 12) || peekedTag.Equals(128, 32, 13) || peekedTag.Equals(128, 32, 14) || peekedTag.Equals(128, 32, 15) || peekedTag.Equals(128, 32, 16) || peekedTag.Equals(128, 32, 17) || peekedTag.Equals(128, 32, 18) || peekedTag.Equals(128, 32, 19) || peekedTag.Equals(128, 32, 20) || peekedTag.Equals(128, 32, 21) || peekedTag.Equals(128, 32, 22) || peekedTag.Equals(128, 32, 23) || peekedTag.Equals(128, 32, 24) || peekedTag.Equals(128, 32, 25) || peekedTag.Equals(128, 32, 26) || peekedTag.Equals(128, 32, 27))
				{
					
					body = new PKIBody();
					((Asn1Type) body).Decode(buffer, true, len.mValue);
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
			
			
			// protection is explicitly wrapped: passing true consumes [0], and the bit string then
			// reads its own tag.
			if (context.MatchElemTag(128, 32, 0, len, true))
			{
				
				protection = new Com.Objsys.Asn1.Runtime.Asn1BitString();
				((Asn1Type) protection).Decode(buffer, true, len.mValue);
			}
			
			
			// Matched with false, which leaves the [1] tag in the buffer for the extraCerts decode
			// called with explicitTagging true.
			if (context.MatchElemTag(128, 32, 1, len, false))
			{
				
				extraCerts = new PKIMessage_extraCerts();
				extraCerts.Decode(buffer, true, len.mValue);
			}
		}
		
		
		public override System.Int32 Encode(Com.Objsys.Asn1.Runtime.Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			
			System.Int32 totalCount = 0;
			
			
			System.Int32 dataCount;
			
			// extraCerts gets no wrapper here and is encoded with explicitTagging true.
			// protection, below, is wrapped in [0].
			if (extraCerts != null)
			{
				dataCount = extraCerts.Encode(buffer, true);
				totalCount += dataCount;
			}
			
			
			if (protection != null)
			{
				
				dataCount = ((Asn1Type) protection).Encode(buffer, true);
				dataCount += buffer.EncodeTagAndLength(128, 32, 0, dataCount);
				totalCount += dataCount;
			}
			
			
			// body and header are written unconditionally, so both must be set before Encode.
			dataCount = ((Asn1Type) body).Encode(buffer, true);
			totalCount += dataCount;
			
			
			dataCount = header.Encode(buffer, true);
			totalCount += dataCount;
			
			
			if (explicitTagging)
			{
				totalCount += buffer.EncodeTagAndLength(Com.Objsys.Asn1.Runtime.Asn1Tag.SEQUENCE, totalCount);
			}
			
			return totalCount;
		}
		
		
		public override void Print(System.IO.TextWriter _out, System.String _varName, System.Int32 _level)
		{
			
			Indent(_out, _level);
			_out.WriteLine(_varName + ja.jd.A());
			
			if (header != null)
			{
				header.Print(_out, ja.jd.FV(), _level + 1);
			}
			
			if (body != null)
			{
				((Asn1Type) body).Print(_out, ja.jd.HW(), _level + 1);
			}
			
			if (protection != null)
			{
				((Asn1Type) protection).Print(_out, ja.jd.Hw(), _level + 1);
			}
			
			if (extraCerts != null)
			{
				extraCerts.Print(_out, ja.jd.HX(), _level + 1);
			}
			
			Indent(_out, _level);
			_out.WriteLine(ja.jd.b());
		}
	}
}
