/*
 * Models an OCSP responder identity paired with its producedAt time as a two-field SEQUENCE.
 * Decode requires both fields in order, ResponderID then GeneralizedTime, and throws
 * Asn1MissingRequiredException when either is absent. Encode writes them in reverse because the
 * buffer is filled back to front. Print outputs whichever fields are set.
 */
using System;
using System.IO;

using Com.Objsys.Asn1.Runtime;
using tr.gov.galrebex.renvevik.esya.asn.ocsp;

namespace tr.gov.galrebex.renvevik.esya.asn.cms
{
	public class OcspIdentifier : Asn1Type
	{
		public ResponderID ocspResponderID;
		public Asn1GeneralizedTime producedAt;
		
		static OcspIdentifier()
		{
			SetKey2(_etsi101733Values._rtkey);
		}
		
		public OcspIdentifier()
		{
			Init();
		}
		
		public OcspIdentifier(ResponderID ocspResponderID_, Asn1GeneralizedTime producedAt_)
		{
			ocspResponderID = ocspResponderID_;
			producedAt = producedAt_;
		}
		
		/// <summary>
		/// Wraps the string in an Asn1GeneralizedTime; this constructor does no checking of its
		/// own.
		/// </summary>
		public OcspIdentifier(ResponderID ocspResponderID_, string producedAt_)
		{
			ocspResponderID = ocspResponderID_;
			producedAt = new Asn1GeneralizedTime(producedAt_);
		}

		public void  Init()
		{
			ocspResponderID = null;
			producedAt = null;
		}
		
		public override void  Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			int totalLength = (explicitTagging)?MatchTag(buffer, Asn1Tag.SEQUENCE):implicitLength;
			// Clears both fields so a reused instance keeps nothing from an earlier decode.
			Init();

			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, totalLength);
			IntHolder lenHolder = new IntHolder();
			
			if (!context.Expired())
			{
	 			Asn1Tag tag = buffer.PeekTag();
	 		
				// The responder identity is recognised by a context-specific constructed tag [1]
				// or [2]. Any other first tag, or an empty sequence, counts as a missing required
				// field.
				if (tag.Equals((short) 128, (short) 32, (int) 1) || tag.Equals((short) 128, (short) 32, (int) 2))
				{
					ocspResponderID = new ResponderID();
					ocspResponderID.Decode(buffer, true, lenHolder.mValue);
				}
				else
				{
					throw new Asn1MissingRequiredException(buffer);
				}
			}
			else
			{
				throw new Asn1MissingRequiredException(buffer);
			}

			// Matches the universal GeneralizedTime tag (24), and lenHolder receives its content
			// length for the decode below.
			if (context.MatchElemTag((short) 0, (short) 0, (int) 24, lenHolder, false))
			{
				producedAt = new Asn1GeneralizedTime(true);
				producedAt.Decode(buffer, true, lenHolder.mValue);
			}
			else
			{
				throw new Asn1MissingRequiredException(buffer);
			}
		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int _bytes = 0;
			int encodedLength = 0;
			
			// Both fields must be non-null here. producedAt is written first because the buffer
			// grows backwards, which leaves ocspResponderID first in the output.
			_bytes = producedAt.Encode(buffer, true);
			encodedLength += _bytes;
			
			_bytes = ocspResponderID.Encode(buffer, true);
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
			
			if (ocspResponderID != null)
			{
				ocspResponderID.Print(_out, "ocspResponderID", _level + 1);
			}
			
			if (producedAt != null)
			{
				producedAt.Print(_out, "producedAt", _level + 1);
			}
			Indent(_out, _level);
			_out.WriteLine("}");
		}
	}
}
