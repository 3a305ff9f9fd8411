/*
 * Holds five optional trust settings for time-stamping: certificate trust trees, revocation
 * requirements, name constraints and two DeltaTime periods. It converts them to and from BER as a
 * SEQUENCE in which each present field is wrapped in a constructed context tag [0] to [4]. Decode
 * leaves any absent field null, so an empty SEQUENCE decodes to an object whose fields are all
 * null. Encode writes only the non-null fields, from [4] back to [0], and Print lists the set
 * ones.
 */
using System;
using System.IO;
using Com.Objsys.Asn1.Runtime;
namespace tr.gov.galrebex.renvevik.esya.asn.signaturepolicies
{
	/// <remarks><pre>
	/// Type:   TimestampTrustCondition
	/// File:   TimestampTrustCondition.cs
	/// </pre></remarks>
	public class TimestampTrustCondition : Asn1Type
	{
		public TimestampTrustCondition()
		{
			Init();
		}
		/// <summary>
		/// Any argument may be null to leave that field out of the encoding.
		/// </summary>
		public TimestampTrustCondition(CertificateTrustTrees ttsCertificateTrustTrees_, CertRevReq ttsRevReq_, NameConstraints ttsNameConstraints_, DeltaTime cautionPeriod_, DeltaTime signatureTimestampDelay_)
		{
			ttsCertificateTrustTrees = ttsCertificateTrustTrees_;
			ttsRevReq = ttsRevReq_;
			ttsNameConstraints = ttsNameConstraints_;
			cautionPeriod = cautionPeriod_;
			signatureTimestampDelay = signatureTimestampDelay_;
		}
		public void Init()
		{
			ttsCertificateTrustTrees = null;
			ttsRevReq = null;
			ttsNameConstraints = null;
			cautionPeriod = null;
			signatureTimestampDelay = null;
		}
		public override void Decode(Com.Objsys.Asn1.Runtime.Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			System.Int32 totalLength = explicitTagging? MatchTag(buffer, Asn1Tag.SEQUENCE): implicitLength;
			// Clearing first ensures that a tag missing from the new data leaves its field null
			// rather than holding an earlier value.
			Init();
			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, totalLength);
			Com.Objsys.Asn1.Runtime.IntHolder lenHolder = new Com.Objsys.Asn1.Runtime.IntHolder();
			// 128 is the context class and 32 the constructed form, so [0] wraps the whole
			// encoding of CertificateTrustTrees, including its own tag; that is why the inner
			// Decode is called with true.
			if (context.MatchElemTag(128, 32, 0, lenHolder, true))
			{
				// The wrapper's length must equal the bytes the inner Decode consumes, including
				// the inner tag; for example a wrapper length of 10 with 9 bytes consumed throws,
				// unless the length is -9999.
				int implicitLen0 = buffer.ByteCount;
				ttsCertificateTrustTrees = new CertificateTrustTrees();
				ttsCertificateTrustTrees.Decode(buffer, true, lenHolder.mValue);
				if (buffer.ByteCount - implicitLen0 != lenHolder.mValue && lenHolder.mValue != -9999)
					throw new Asn1InvalidLengthException();
			}
			if (context.MatchElemTag(128, 32, 1, lenHolder, true))
			{
				int implicitLen1 = buffer.ByteCount;
				ttsRevReq = new CertRevReq();
				ttsRevReq.Decode(buffer, true, lenHolder.mValue);
				if (buffer.ByteCount - implicitLen1 != lenHolder.mValue && lenHolder.mValue != -9999)
					throw new Asn1InvalidLengthException();
			}
			// None of these checks has an else branch, and each tag is tried once in ascending
			// order, so fields must appear as [0] to [4] and any of them may be skipped.
			if (context.MatchElemTag(128, 32, 2, lenHolder, true))
			{
				int implicitLen2 = buffer.ByteCount;
				ttsNameConstraints = new NameConstraints();
				ttsNameConstraints.Decode(buffer, true, lenHolder.mValue);
				if (buffer.ByteCount - implicitLen2 != lenHolder.mValue && lenHolder.mValue != -9999)
					throw new Asn1InvalidLengthException();
			}
			// cautionPeriod and signatureTimestampDelay share the DeltaTime type and are told
			// apart only by tags [3] and [4].
			if (context.MatchElemTag(128, 32, 3, lenHolder, true))
			{
				int implicitLen3 = buffer.ByteCount;
				cautionPeriod = new DeltaTime();
				cautionPeriod.Decode(buffer, true, lenHolder.mValue);
				if (buffer.ByteCount - implicitLen3 != lenHolder.mValue && lenHolder.mValue != -9999)
					throw new Asn1InvalidLengthException();
			}
			if (context.MatchElemTag(128, 32, 4, lenHolder, true))
			{
				int implicitLen4 = buffer.ByteCount;
				signatureTimestampDelay = new DeltaTime();
				signatureTimestampDelay.Decode(buffer, true, lenHolder.mValue);
				if (buffer.ByteCount - implicitLen4 != lenHolder.mValue && lenHolder.mValue != -9999)
					throw new Asn1InvalidLengthException();
			}
		}
		/// <summary>
		/// Every field is null-checked here, so an object with nothing set still encodes.
		/// </summary>
		public override System.Int32 Encode(Com.Objsys.Asn1.Runtime.Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			System.Int32 totalLength = 0;
			System.Int32 encodedLength;
			System.Int32 componentLength;

			if (signatureTimestampDelay != null)
			{
				encodedLength = signatureTimestampDelay.Encode(buffer, true);
				// The wrapper header goes around an inner encoding that already has its own tag;
				// for example 5 inner bytes plus a two-byte [4] header make 7.
				componentLength = encodedLength + buffer.EncodeTagAndLength(128, 32, 4, encodedLength);
				totalLength += componentLength;
			}
			if (cautionPeriod != null)
			{
				encodedLength = cautionPeriod.Encode(buffer, true);
				componentLength = encodedLength + buffer.EncodeTagAndLength(128, 32, 3, encodedLength);
				totalLength += componentLength;
			}
			if (ttsNameConstraints != null)
			{
				encodedLength = ttsNameConstraints.Encode(buffer, true);
				componentLength = encodedLength + buffer.EncodeTagAndLength(128, 32, 2, encodedLength);
				totalLength += componentLength;
			}
			if (ttsRevReq != null)
			{
				encodedLength = ttsRevReq.Encode(buffer, true);
				componentLength = encodedLength + buffer.EncodeTagAndLength(128, 32, 1, encodedLength);
				totalLength += componentLength;
			}
			if (ttsCertificateTrustTrees != null)
			{
				encodedLength = ttsCertificateTrustTrees.Encode(buffer, true);
				componentLength = encodedLength + buffer.EncodeTagAndLength(128, 32, 0, encodedLength);
				totalLength += componentLength;
			}
			// When every field is null and explicitTagging is true, only the SEQUENCE header for
			// zero content is written, and 2 is returned.
			if (explicitTagging)
				totalLength += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalLength);
			return totalLength;
		}
		/// <summary>/*optional*/</summary>
		public CertificateTrustTrees ttsCertificateTrustTrees;
		/// <summary>/*optional*/</summary>
		public CertRevReq ttsRevReq;
		/// <summary>/*optional*/</summary>
		public NameConstraints ttsNameConstraints;
		/// <summary>/*optional*/</summary>
		public DeltaTime cautionPeriod;
		/// <summary>/*optional*/</summary>
		public DeltaTime signatureTimestampDelay;
		/// <summary>
		/// Runs once before the type is first used and hands the signaturepolicies module's _rtkey
		/// to Asn1Type.
		/// </summary>
		static TimestampTrustCondition()
		{
			Asn1Type.SetKey2(_signaturepoliciesValues._rtkey);
		}
		/// <summary>
		/// Prints the name line at _level, each non-null field at _level + 1, then a closing line
		/// at _level.
		/// </summary>
		public override void Print(System.IO.TextWriter _out, System.String _varName, System.Int32 _level)
		{
			Indent(_out, _level);
			_out.WriteLine(_varName + ja.jd.A());
			if (ttsCertificateTrustTrees != null)
				ttsCertificateTrustTrees.Print(_out, ja.jd.DH(), _level + 1);
			if (ttsRevReq != null)
				ttsRevReq.Print(_out, ja.jd.Dh(), _level + 1);
			if (ttsNameConstraints != null)
				ttsNameConstraints.Print(_out, ja.jd.DI(), _level + 1);
			if (cautionPeriod != null)
				cautionPeriod.Print(_out, ja.jd.Di(), _level + 1);
			if (signatureTimestampDelay != null)
				signatureTimestampDelay.Print(_out, ja.jd.DJ(), _level + 1);
			Indent(_out, _level);
			_out.WriteLine(ja.jd.b());
		}
	}
}
