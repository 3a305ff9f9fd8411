/*
 * Holds a commitment type as an object identifier plus an optional qualifier sequence, and
 * converts the pair to and from BER using the runtime key from _etsi101733Values. Decode requires
 * the identifier first and takes the qualifier only when a SEQUENCE follows. Encode writes the
 * qualifier before the identifier, because content is placed in front of earlier output, then adds
 * the outer SEQUENCE header when explicitTagging is set. Print shows whichever fields are
 * non-null.
 */
using Com.Objsys.Asn1.Runtime;
namespace tr.gov.galrebex.renvevik.esya.asn.cms
{
	using System;
	using System.IO;
	
	public class CommitmentTypeIndication : Asn1Type
	{
		
		/// <summary>
		/// Required: Decode throws Asn1MissingRequiredException without it, and Encode uses it
		/// without a null check.
		/// </summary>
		public Asn1ObjectIdentifier commitmentTypeId;
		/// <summary>
		/// Optional; when null it is left out of the encoding.
		/// </summary>
		public CommitmentTypeIndication_commitmentTypeQualifier commitmentTypeQualifier;
		
		static CommitmentTypeIndication()
		{
			Asn1Type.SetKey2(_etsi101733Values._rtkey);
		}
		
		public CommitmentTypeIndication()
		{
			Init();
		}
		
		public CommitmentTypeIndication(Asn1ObjectIdentifier commitmentTypeId_, CommitmentTypeIndication_commitmentTypeQualifier commitmentTypeQualifier_)
		{
			commitmentTypeId = commitmentTypeId_;
			commitmentTypeQualifier = commitmentTypeQualifier_;
		}
		
		public CommitmentTypeIndication(Asn1ObjectIdentifier commitmentTypeId_)
		{
			commitmentTypeId = commitmentTypeId_;
		}
		
		/// <summary>
		/// Builds the identifier from its arcs, so new int[] { 1, 2, 3 } gives OID 1.2.3.
		/// </summary>
		public CommitmentTypeIndication(System.Int32[] commitmentTypeId_, CommitmentTypeIndication_commitmentTypeQualifier commitmentTypeQualifier_)
		{
			commitmentTypeId = new Asn1ObjectIdentifier(commitmentTypeId_);
			commitmentTypeQualifier = commitmentTypeQualifier_;
		}
		
		public CommitmentTypeIndication(System.Int32[] commitmentTypeId_)
		{
			commitmentTypeId = new Asn1ObjectIdentifier(commitmentTypeId_);
		}
		
		/// <summary>
		/// Decode calls this first, so a qualifier from an earlier decode does not survive when the
		/// new input has none.
		/// </summary>
		public void  Init()
		{
			commitmentTypeId = null;
			commitmentTypeQualifier = null;
			
			return ;
		}
		
		public  override void  Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			int seqLen = explicitTagging?MatchTag(buffer, Asn1Tag.SEQUENCE):implicitLength;
			
			Init();
			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, seqLen);
			IntHolder lenHolder = new IntHolder();
			// Tag number 6 is the universal OBJECT IDENTIFIER tag.
			if (context.MatchElemTag((short) (Com.Objsys.Asn1.Runtime.Asn1Tag.UNIVERSAL), (short) (Com.Objsys.Asn1.Runtime.Asn1Tag.PRIMITIVE), (int) (6), lenHolder, false))
			{
				commitmentTypeId = new Asn1ObjectIdentifier();
				commitmentTypeId.Decode(buffer, true, lenHolder.mValue);
			}
			else
				throw new Asn1MissingRequiredException(buffer);
			
			// Only a universal SEQUENCE in this position is read as the qualifier; otherwise the
			// qualifier stays null.
			if (context.MatchElemTag((short) (Com.Objsys.Asn1.Runtime.Asn1Tag.UNIVERSAL), (short) (Com.Objsys.Asn1.Runtime.Asn1Tag.CONSTRUCTED), (int) (16), lenHolder, false))
			{
				commitmentTypeQualifier = new CommitmentTypeIndication_commitmentTypeQualifier();
				commitmentTypeQualifier.Decode(buffer, true, lenHolder.mValue);
			}
			
			return ;
		}
		
		public  override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
            int encodedLength = 0;
			int totalLength;

			// Skipped when null, so the encoding then holds the identifier alone.
			if (commitmentTypeQualifier != null)
			{
				totalLength = commitmentTypeQualifier.Encode(buffer, true);
				encodedLength += totalLength;
			}
			
			
			totalLength = commitmentTypeId.Encode(buffer, true);
			encodedLength += totalLength;
			
			if (explicitTagging)
			{
				// Example: an 8-byte identifier encoding on its own gives content of 8, and the
				// header 0x30 0x08 brings the return value to 10.
				encodedLength += buffer.EncodeTagAndLength(Com.Objsys.Asn1.Runtime.Asn1Tag.SEQUENCE, encodedLength);
			}
			
			return encodedLength;
		}
		
		public override  void  Print(TextWriter _out, System.String _varName, int _level)
		{
			Indent(_out, _level);
			_out.WriteLine(_varName + ja.jd.A());

            if (commitmentTypeId != null)
			{
				commitmentTypeId.Print(_out, ja.jd.ft(), _level + 1);
			}
			
			
			if (commitmentTypeQualifier != null)
			{
				commitmentTypeQualifier.Print(_out, ja.jd.fU(), _level + 1);
			}
			
			
			Indent(_out, _level);
			_out.WriteLine(ja.jd.b());
		}
	}
}
