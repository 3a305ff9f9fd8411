/*
 * Pairs an OcspIdentifier with an optional OtherHash of the OCSP response, encoded as a SEQUENCE.
 * Decode requires the identifier, then reads the hash only if bytes remain and the next tag fits
 * one of the hash's two forms. Encode writes the hash first, when present, because the buffer
 * fills back to front.
 */
using System;
using System.IO;

using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.cms
{
	public class OcspResponsesID : Asn1Type
	{
		public OcspIdentifier ocspIdentifier;
		/// <summary>
		/// Optional; null means the hash is left out of the encoding.
		/// </summary>
		public OtherHash ocspRepHash;
		
		static OcspResponsesID()
		{
			SetKey2(_etsi101733Values._rtkey);
		}
		
		public OcspResponsesID()
		{
			Init();
		}
		
		public OcspResponsesID(OcspIdentifier ocspIdentifier_, OtherHash ocspRepHash_)
		{
			ocspIdentifier = ocspIdentifier_;
			ocspRepHash = ocspRepHash_;
		}

		/// <summary>
		/// Leaves ocspRepHash null, so this value encodes without a hash.
		/// </summary>
		public OcspResponsesID(OcspIdentifier ocspIdentifier_)
		{
			ocspIdentifier = ocspIdentifier_;
		}

		public void  Init()
		{
			ocspIdentifier = null;
			ocspRepHash = null;
		}
		
		public override void  Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			int totalLength = (explicitTagging)?MatchTag(buffer, Asn1Tag.SEQUENCE):implicitLength;
			Init();

			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, totalLength);
			IntHolder lenHolder = new IntHolder();
			
			if (context.MatchElemTag((short) 0, (short) 32, (int) 16, lenHolder, false))
			{
				ocspIdentifier = new OcspIdentifier();
				ocspIdentifier.Decode(buffer, true, lenHolder.mValue);
			}
			else
			{
				throw new Asn1MissingRequiredException(buffer);
			}

			if (!context.Expired())
			{
	 			Asn1Tag tag = buffer.PeekTag();
				
				// OtherHash is accepted in either form checked here, an OCTET STRING (universal 4)
				// or a constructed SEQUENCE (universal 16). Any other tag is left unread and the
				// hash stays null.
				if (tag.Equals((short) 0, (short) 0, (int) 4) || tag.Equals((short) 0, (short) 32, (int) 16))
				{
					ocspRepHash = new OtherHash();
					ocspRepHash.Decode(buffer, true, lenHolder.mValue);
				}
			}
		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int _bytes = 0;
			int encodedLength = 0;
			
			if (ocspRepHash != null)
			{
				_bytes = ocspRepHash.Encode(buffer, true);
				encodedLength += _bytes;
			}
			
			// ocspIdentifier is required and must be non-null.
			_bytes = ocspIdentifier.Encode(buffer, true);
			encodedLength += _bytes;
			
			if (explicitTagging)
			{
				encodedLength += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, encodedLength);
			}
			
			return encodedLength;
		}

		public override void  Print(TextWriter _out, string _varName, int _level)
		{
			Indent(_out, _level);
			_out.WriteLine(_varName + " ::= {");
			
			if (ocspIdentifier != null)
			{
				ocspIdentifier.Print(_out, "ocspIdentifier", _level + 1);
			}
			
			if (ocspRepHash != null)
			{
				ocspRepHash.Print(_out, "ocspRepHash", _level + 1);
			}
			Indent(_out, _level);
			_out.WriteLine("}");
		}
	}
}
