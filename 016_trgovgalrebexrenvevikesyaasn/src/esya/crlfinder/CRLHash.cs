/*
 * Pairs an algorithm identifier with a hash value as an ASN.1 SEQUENCE and converts it to and from
 * BER. Decode requires both elements in order: an AlgorithmIdentifier SEQUENCE, then an OCTET
 * STRING. Encode writes them last to first into the back-filling buffer. CRLRequestType carries
 * this type as its [1] alternative.
 */
namespace tr.gov.galrebex.renvevik.esya.asn.esya.crlfinder
{
	
	using System;
	using Com.Objsys.Asn1.Runtime;
	
	public class CRLHash:Asn1Type
	{
		public tr.gov.galrebex.renvevik.esya.asn.x509.AlgorithmIdentifier hashAlgorithm;
		public Asn1OctetString hashValue;
		
		static CRLHash()
		{
			Com.Objsys.Asn1.Runtime.Asn1Type.SetKey2(_crlfinderValues._rtkey);
		}
		
		public CRLHash()
		{
			Init();
		}
		
		public CRLHash(tr.gov.galrebex.renvevik.esya.asn.x509.AlgorithmIdentifier hashAlgorithm_, Asn1OctetString hashValue_)
		{
			hashAlgorithm = hashAlgorithm_;
			hashValue = hashValue_;
		}
		
		/// <summary>
		/// Convenience constructor that wraps the raw bytes in an Asn1OctetString; the algorithm
		/// identifier is stored as given.
		/// </summary>
		public CRLHash(tr.gov.galrebex.renvevik.esya.asn.x509.AlgorithmIdentifier hashAlgorithm_, System.Byte[] hashValue_)
		{
			hashAlgorithm = hashAlgorithm_;
			hashValue = new Asn1OctetString(hashValue_);
		}
		
		public void  Init()
		{
			hashAlgorithm = null;
			hashValue = null;
		}
		
		public override void  Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			// Explicit tagging consumes the outer SEQUENCE tag here. Implicit tagging uses the
			// length the caller has already read.
			int mark = explicitTagging?MatchTag(buffer, Asn1Tag.SEQUENCE):implicitLength;
			Init();
			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, mark);
			IntHolder lenHolder = new IntHolder();
			// Form 32 marks a constructed element and tag 16 is SEQUENCE, which is how the
			// AlgorithmIdentifier arrives. A different first element throws
			// Asn1MissingRequiredException.
			if (context.MatchElemTag((System.Int16) 0, 32, 16, lenHolder, false))
			{
				hashAlgorithm = new tr.gov.galrebex.renvevik.esya.asn.x509.AlgorithmIdentifier();
				hashAlgorithm.Decode(buffer, true, lenHolder.mValue);
			}
			else
			{
				throw new Asn1MissingRequiredException(buffer);
			}
			if (context.MatchElemTag((System.Int16) 0, 0, 4, lenHolder, false))
			{
				hashValue = new Asn1OctetString();
				hashValue.Decode(buffer, true, lenHolder.mValue);
			}
			else
			{
				throw new Asn1MissingRequiredException(buffer);
			}
			return ;
		}
		
		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int totalBytes_ = 0, enclen_;
			// Both fields must be non-null. Example: a 20-byte hash encodes as 22 bytes (04 14
			// plus the content). The AlgorithmIdentifier's length is added to that, and the
			// explicit header is written last so it lands in front.
			enclen_ = hashValue.Encode(buffer, true);
			totalBytes_ += enclen_;
			enclen_ = hashAlgorithm.Encode(buffer, true);
			totalBytes_ += enclen_;
			if (explicitTagging)
			{
				totalBytes_ += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalBytes_);
			}
			return totalBytes_;
		}
		public override void  Print(System.IO.TextWriter _out, System.String _varName, int _level)
		{
			Indent(_out, _level);
			_out.WriteLine(_varName + ja.jd.A());
			if (hashAlgorithm != null)
			{
				hashAlgorithm.Print(_out, ja.jd.DQ(), _level + 1);
			}
			if (hashValue != null)
			{
				hashValue.Print(_out, ja.jd.eI(), _level + 1);
			}
			Indent(_out, _level);
			_out.WriteLine(ja.jd.b());
		}
	}
}
