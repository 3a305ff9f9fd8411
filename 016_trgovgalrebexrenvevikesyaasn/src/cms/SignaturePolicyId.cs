/*
 * Holds an ASN.1 SEQUENCE of a policy object identifier, a hash of the policy as
 * OtherHashAlgAndValue, and optional qualifiers, and converts it to and from BER. Decode reads the
 * three fields in order under a length-bounded context, Encode writes them back in reverse, and
 * Print walks the non-null fields. A null qualifiers field means it is left out of the encoding,
 * and the field is only decoded when another SEQUENCE follows the hash.
 */
using System;
namespace tr.gov.galrebex.renvevik.esya.asn.cms
{
	/// <summary>
	///  SignaturePolicyId ::= SEQUENCE {
	///     sigPolicyId SignaturePolicyId,
	///     sigPolicyHash SignaturePolicyHash,
	///     sigPolicyQualifiers SignaturePolicyQualifiers OPTIONAL }
	/// </summary>
	public class SignaturePolicyId : Com.Objsys.Asn1.Runtime.Asn1Type
	{
		static SignaturePolicyId()
		{
			SetKey2(_etsi101733Values._rtkey);
		}
		/// <summary>
		/// Required. Encode dereferences this field and sigPolicyHash without a null check, so both
		/// must be set before encoding.
		/// </summary>
		public Com.Objsys.Asn1.Runtime.Asn1ObjectIdentifier sigPolicyId;
		public OtherHashAlgAndValue sigPolicyHash;
		/// <summary>
		/// Optional, and null when absent.
		/// </summary>
		public SignaturePolicyId_sigPolicyQualifiers sigPolicyQualifiers;
		
#region Constructors
		public SignaturePolicyId()
		{
			Init();
		}
		public SignaturePolicyId(Com.Objsys.Asn1.Runtime.Asn1ObjectIdentifier sigPolicyId_, OtherHashAlgAndValue sigPolicyHash_, SignaturePolicyId_sigPolicyQualifiers sigPolicyQualifiers_)
		{
			this.sigPolicyId = sigPolicyId_;
			this.sigPolicyHash = sigPolicyHash_;
			this.sigPolicyQualifiers = sigPolicyQualifiers_;
		}
		public SignaturePolicyId(Com.Objsys.Asn1.Runtime.Asn1ObjectIdentifier sigPolicyId_, OtherHashAlgAndValue sigPolicyHash_)
		{
			this.sigPolicyId = sigPolicyId_;
			this.sigPolicyHash = sigPolicyHash_;
		}
		/// <summary>
		/// Builds the identifier from its arc numbers; for example, new int[] {1, 2, 3} gives the
		/// object identifier 1.2.3.
		/// </summary>
		public SignaturePolicyId(int[] sigPolicyId_, OtherHashAlgAndValue sigPolicyHash_, SignaturePolicyId_sigPolicyQualifiers sigPolicyQualifiers_)
		{
			this.sigPolicyId = new Com.Objsys.Asn1.Runtime.Asn1ObjectIdentifier(sigPolicyId_);
			this.sigPolicyHash = sigPolicyHash_;
			this.sigPolicyQualifiers = sigPolicyQualifiers_;
		}
		public SignaturePolicyId(int[] sigPolicyId_, OtherHashAlgAndValue sigPolicyHash_)
		{
			this.sigPolicyId = new Com.Objsys.Asn1.Runtime.Asn1ObjectIdentifier(sigPolicyId_);
			this.sigPolicyHash = sigPolicyHash_;
		}
#endregion
		
		/// <summary>
		/// Clears all fields. Decode calls this first, so an instance reused for decoding never
		/// keeps qualifiers from an earlier value when the new input has none.
		/// </summary>
		public  void  Init()
		{
			sigPolicyId = null;
			sigPolicyHash = null;
			sigPolicyQualifiers = null;
		}

		public override void  Decode(Com.Objsys.Asn1.Runtime.Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			int totalLength = 0;
			// With explicit tagging the SEQUENCE tag is read here and the length taken from it.
			// Otherwise the caller has already consumed the tag and passes the length in.
			if (explicitTagging)
			{
				totalLength = MatchTag(buffer, Com.Objsys.Asn1.Runtime.Asn1Tag.SEQUENCE);
			}
			else
			{
				totalLength = implicitLength;
			}
			Init();
			Com.Objsys.Asn1.Runtime.Asn1BerDecodeContext seqContext = new Com.Objsys.Asn1.Runtime.Asn1BerDecodeContext(buffer, totalLength);
			Com.Objsys.Asn1.Runtime.IntHolder elemLen = new Com.Objsys.Asn1.Runtime.IntHolder();
			// Tag 6 is the universal OBJECT IDENTIFIER. A missing identifier or hash throws, since
			// both are required.
			if (seqContext.MatchElemTag((short) 0, (short) 0, 6, elemLen, false))
			{
				sigPolicyId = new Com.Objsys.Asn1.Runtime.Asn1ObjectIdentifier();
				sigPolicyId.Decode(buffer, true, elemLen.mValue);
			}
			else
			{
				throw new Com.Objsys.Asn1.Runtime.Asn1MissingRequiredException(buffer);
			}
			if (seqContext.MatchElemTag((short) 0, (short) 32, 16, elemLen, false))
			{
				sigPolicyHash = new OtherHashAlgAndValue();
				sigPolicyHash.Decode(buffer, true, elemLen.mValue);
			}
			else
			{
				throw new Com.Objsys.Asn1.Runtime.Asn1MissingRequiredException(buffer);
			}
			// The qualifiers are recognised only by a following constructed SEQUENCE tag. Anything
			// else leaves them null.
			if (seqContext.MatchElemTag((short) 0, (short) 32, 16, elemLen, false))
			{
				sigPolicyQualifiers = new SignaturePolicyId_sigPolicyQualifiers();
				sigPolicyQualifiers.Decode(buffer, true, elemLen.mValue);
			}
		}

		public override int Encode(Com.Objsys.Asn1.Runtime.Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int totalLength = 0;
			int enc_len;
			// Fields go in last to first, and the SEQUENCE tag and length go after the contents.
			// The buffer therefore fills from the end toward the start, and the fields come out in
			// declared order.
			if (sigPolicyQualifiers != null)
			{
				enc_len = sigPolicyQualifiers.Encode(buffer, true);
				totalLength += enc_len;
			}
			enc_len = sigPolicyHash.Encode(buffer, true);
			totalLength += enc_len;
			enc_len = sigPolicyId.Encode(buffer, true);
			totalLength += enc_len;
			if (explicitTagging)
			{
				totalLength += buffer.EncodeTagAndLength(Com.Objsys.Asn1.Runtime.Asn1Tag.SEQUENCE, totalLength);
			}
			return totalLength;
		}

		public override void  Print(System.IO.TextWriter _out, System.String _varName, int _level)
		{
			Indent(_out, _level);
			_out.WriteLine(_varName + ja.jd.A());
			if (sigPolicyId != null)
			{
				sigPolicyId.Print(_out, ja.jd.gI(), _level + 1);
			}
			if (sigPolicyHash != null)
			{
				sigPolicyHash.Print(_out, ja.jd.gi(), _level + 1);
			}
			if (sigPolicyQualifiers != null)
			{
				sigPolicyQualifiers.Print(_out, ja.jd.gJ(), _level + 1);
			}
			Indent(_out, _level);
			_out.WriteLine(ja.jd.b());
		}
	}   //SignaturePolicyId
}
