/*
 * Holds a versioned package of a wrapped key, an IV, optional additional data and encrypted bytes,
 * and converts it to and from BER as a SEQUENCE whose five fields carry implicit context tags [0]
 * to [4]. Decode clears the fields with Init, then reads them in tag order into fresh Asn1Integer
 * and Asn1OctetString objects, throwing when a required one is missing. Encode writes them in
 * reverse order because the encode buffer is filled from its end, so each tag and length is
 * written after its content is already in place. Print dumps whichever fields are set, one level
 * deeper than the package line.
 */
using System;
using System.IO;
using Com.Objsys.Asn1.Runtime;
namespace tr.gov.galrebex.renvevik.esya.asn.scencryptedpackage
{
	/// <remarks><pre>
	/// Type:   EncryptedDataPackage
	/// File:   EncryptedDataPackage.cs
	/// </pre></remarks>
	public class EncryptedDataPackage : Asn1Type
	{
		/// <summary>
		/// Leaves all five fields null through Init, the state Decode starts from anyway.
		/// </summary>
		public EncryptedDataPackage()
		{
			Init();
		}
		public EncryptedDataPackage(Com.Objsys.Asn1.Runtime.Asn1Integer version_, Com.Objsys.Asn1.Runtime.Asn1OctetString wrappedKey_, Com.Objsys.Asn1.Runtime.Asn1OctetString iv_, Com.Objsys.Asn1.Runtime.Asn1OctetString aad_, Com.Objsys.Asn1.Runtime.Asn1OctetString encryptedData_)
		{
			version = version_;
			wrappedKey = wrappedKey_;
			iv = iv_;
			aad = aad_;
			encryptedData = encryptedData_;
		}
		/// <summary>
		/// Leaves aad null, so Encode omits the [3] element for a package built this way.
		/// </summary>
		public EncryptedDataPackage(Com.Objsys.Asn1.Runtime.Asn1Integer version_, Com.Objsys.Asn1.Runtime.Asn1OctetString wrappedKey_, Com.Objsys.Asn1.Runtime.Asn1OctetString iv_, Com.Objsys.Asn1.Runtime.Asn1OctetString encryptedData_)
		{
			version = version_;
			wrappedKey = wrappedKey_;
			iv = iv_;
			encryptedData = encryptedData_;
		}
		/// <summary>
		/// Wraps raw values in runtime types; for example a version of 1 becomes an Asn1Integer
		/// holding 1.
		/// </summary>
		public EncryptedDataPackage(long version_, byte[] wrappedKey_, byte[] iv_, byte[] aad_, byte[] encryptedData_)
		{
			version = new Com.Objsys.Asn1.Runtime.Asn1Integer(version_);
			wrappedKey = new Com.Objsys.Asn1.Runtime.Asn1OctetString(wrappedKey_);
			iv = new Com.Objsys.Asn1.Runtime.Asn1OctetString(iv_);
			aad = new Com.Objsys.Asn1.Runtime.Asn1OctetString(aad_);
			encryptedData = new Com.Objsys.Asn1.Runtime.Asn1OctetString(encryptedData_);
		}
		public EncryptedDataPackage(long version_, byte[] wrappedKey_, byte[] iv_, byte[] encryptedData_)
		{
			version = new Com.Objsys.Asn1.Runtime.Asn1Integer(version_);
			wrappedKey = new Com.Objsys.Asn1.Runtime.Asn1OctetString(wrappedKey_);
			iv = new Com.Objsys.Asn1.Runtime.Asn1OctetString(iv_);
			encryptedData = new Com.Objsys.Asn1.Runtime.Asn1OctetString(encryptedData_);
		}
		public void Init()
		{
			version = null;
			wrappedKey = null;
			iv = null;
			aad = null;
			encryptedData = null;
		}
		public override void Decode(Com.Objsys.Asn1.Runtime.Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			// With explicitTagging the outer SEQUENCE tag is matched and its length is taken from
			// the data; otherwise the caller's implicitLength bounds the fields.
			System.Int32 totalLength = explicitTagging? MatchTag(buffer, Asn1Tag.SEQUENCE): implicitLength;
			// Clearing first means an aad left over from an earlier decode on the same instance
			// cannot survive when the new data has no [3] element.
			Init();
			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, totalLength);
			Com.Objsys.Asn1.Runtime.IntHolder lenHolder = new Com.Objsys.Asn1.Runtime.IntHolder();
			// The 128 is the context-specific class bits and 0 is primitive form, so this matches
			// [0]; the field is then decoded with explicitTagging false because the implicit tag
			// replaced its own.
			if (context.MatchElemTag(128, 0, 0, lenHolder, true))
			{
				// The byte count is saved so the bytes the content actually consumed can be
				// compared with the length read from the tag; for example a length of 1 with 2
				// bytes consumed throws Asn1InvalidLengthException, and a length of -9999 skips
				// the check.
				int implicitLen0 = buffer.ByteCount;
				version = new Com.Objsys.Asn1.Runtime.Asn1Integer();
				version.Decode(buffer, false, lenHolder.mValue);
				if (buffer.ByteCount - implicitLen0 != lenHolder.mValue && lenHolder.mValue != -9999)
					throw new Asn1InvalidLengthException();
			}
			else
				throw new Asn1MissingRequiredException(buffer);
			if (context.MatchElemTag(128, 0, 1, lenHolder, true))
			{
				int implicitLen1 = buffer.ByteCount;
				wrappedKey = new Com.Objsys.Asn1.Runtime.Asn1OctetString();
				wrappedKey.Decode(buffer, false, lenHolder.mValue);
				if (buffer.ByteCount - implicitLen1 != lenHolder.mValue && lenHolder.mValue != -9999)
					throw new Asn1InvalidLengthException();
			}
			else
				throw new Asn1MissingRequiredException(buffer);
			if (context.MatchElemTag(128, 0, 2, lenHolder, true))
			{
				int implicitLen2 = buffer.ByteCount;
				iv = new Com.Objsys.Asn1.Runtime.Asn1OctetString();
				iv.Decode(buffer, false, lenHolder.mValue);
				if (buffer.ByteCount - implicitLen2 != lenHolder.mValue && lenHolder.mValue != -9999)
					throw new Asn1InvalidLengthException();
			}
			else
				throw new Asn1MissingRequiredException(buffer);
			// Unlike the other four fields there is no else branch: without [3] aad stays null and
			// decoding moves on to [4].
			if (context.MatchElemTag(128, 0, 3, lenHolder, true))
			{
				int implicitLen3 = buffer.ByteCount;
				aad = new Com.Objsys.Asn1.Runtime.Asn1OctetString();
				aad.Decode(buffer, false, lenHolder.mValue);
				if (buffer.ByteCount - implicitLen3 != lenHolder.mValue && lenHolder.mValue != -9999)
					throw new Asn1InvalidLengthException();
			}
			if (context.MatchElemTag(128, 0, 4, lenHolder, true))
			{
				int implicitLen4 = buffer.ByteCount;
				encryptedData = new Com.Objsys.Asn1.Runtime.Asn1OctetString();
				encryptedData.Decode(buffer, false, lenHolder.mValue);
				if (buffer.ByteCount - implicitLen4 != lenHolder.mValue && lenHolder.mValue != -9999)
					throw new Asn1InvalidLengthException();
			}
			else
				throw new Asn1MissingRequiredException(buffer);
		}
		/// <summary>
		/// version, wrappedKey, iv and encryptedData are dereferenced without a null check, so all
		/// four must be set before calling Encode.
		/// </summary>
		public override System.Int32 Encode(Com.Objsys.Asn1.Runtime.Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			System.Int32 totalLength = 0;
			System.Int32 encodedLength;
			System.Int32 componentLength;

			encodedLength = encryptedData.Encode(buffer, false);
			// componentLength adds the tag-and-length header to the content size; for example 16
			// content bytes take a one-byte tag and a one-byte short-form length, giving 18.
			componentLength = encodedLength + buffer.EncodeTagAndLength(128, 0, 4, encodedLength);
			totalLength += componentLength;
			// Written only when set, matching its optional handling in Decode.
			if (aad != null)
			{
				encodedLength = aad.Encode(buffer, false);
				componentLength = encodedLength + buffer.EncodeTagAndLength(128, 0, 3, encodedLength);
				totalLength += componentLength;
			}
			encodedLength = iv.Encode(buffer, false);
			componentLength = encodedLength + buffer.EncodeTagAndLength(128, 0, 2, encodedLength);
			totalLength += componentLength;
			encodedLength = wrappedKey.Encode(buffer, false);
			componentLength = encodedLength + buffer.EncodeTagAndLength(128, 0, 1, encodedLength);
			totalLength += componentLength;
			encodedLength = version.Encode(buffer, false);
			componentLength = encodedLength + buffer.EncodeTagAndLength(128, 0, 0, encodedLength);
			totalLength += componentLength;
			// The SEQUENCE header is added only for explicit tagging, and the returned total
			// includes it.
			if (explicitTagging)
				totalLength += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalLength);
			return totalLength;
		}
		/// <summary>/*assigned value */</summary>
		public Com.Objsys.Asn1.Runtime.Asn1Integer version;
		/// <summary>/*assigned value */</summary>
		public Com.Objsys.Asn1.Runtime.Asn1OctetString wrappedKey;
		/// <summary>/*assigned value */</summary>
		public Com.Objsys.Asn1.Runtime.Asn1OctetString iv;
		/// <summary>/*optional*/</summary>
		public Com.Objsys.Asn1.Runtime.Asn1OctetString aad;
		/// <summary>/*assigned value */</summary>
		public Com.Objsys.Asn1.Runtime.Asn1OctetString encryptedData;
		/// <summary>
		/// Runs once before the type is first used and hands the module's _rtkey to Asn1Type.
		/// </summary>
		static EncryptedDataPackage()
		{
			Asn1Type.SetKey2(_encryptedDataPackageValues._rtkey);
		}
		/// <summary>
		/// Writes a line with the variable name at _level, each non-null field at _level + 1, and a
		/// closing line at _level again, so a package decoded without aad prints four fields.
		/// </summary>
		public override void Print(System.IO.TextWriter _out, System.String _varName, System.Int32 _level)
		{
			Indent(_out, _level);
			_out.WriteLine(_varName + ja.jd.A());
			if (version != null)
				version.Print(_out, ja.jd.bc(), _level + 1);
			if (wrappedKey != null)
				wrappedKey.Print(_out, ja.jd.Dj(), _level + 1);
			if (iv != null)
				iv.Print(_out, ja.jd.DK(), _level + 1);
			if (aad != null)
				aad.Print(_out, ja.jd.Dk(), _level + 1);
			if (encryptedData != null)
				encryptedData.Print(_out, ja.jd.DL(), _level + 1);
			Indent(_out, _level);
			_out.WriteLine(ja.jd.b());
		}
	}
}
