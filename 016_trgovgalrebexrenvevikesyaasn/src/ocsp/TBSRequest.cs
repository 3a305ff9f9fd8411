/*
 * Maps a request SEQUENCE to and from BER: an optional [0] version, an optional [1] requestor
 * name, a required request list and optional [2] extensions. Decode reads these in that order.
 * Each context tag wraps an inner value that keeps its own tag, and the wrapper's length is
 * checked against the bytes the inner value consumed. Encode writes the elements last to first and
 * leaves version out while it is 0. That is also the value Init restores, so an absent version
 * stays absent after a decode and re-encode.
 */
using System.IO;
using Com.Objsys.Asn1.Runtime;
using tr.gov.galrebex.renvevik.esya.asn.x509;

namespace tr.gov.galrebex.renvevik.esya.asn.ocsp
{

	using Asn1BerDecodeBuffer = Com.Objsys.Asn1.Runtime.Asn1BerDecodeBuffer;
	using Asn1BerDecodeContext = Com.Objsys.Asn1.Runtime.Asn1BerDecodeContext;
	using Asn1BerEncodeBuffer = Com.Objsys.Asn1.Runtime.Asn1BerEncodeBuffer;
	using Asn1DecodeBuffer = Com.Objsys.Asn1.Runtime.Asn1DecodeBuffer;
	using Asn1EncodeBuffer = Com.Objsys.Asn1.Runtime.Asn1EncodeBuffer;
	using Asn1Exception = Com.Objsys.Asn1.Runtime.Asn1Exception;
	using Asn1InvalidLengthException = Com.Objsys.Asn1.Runtime.Asn1InvalidLengthException;
	using Asn1MissingRequiredException = Com.Objsys.Asn1.Runtime.Asn1MissingRequiredException;
	using Asn1Null = Com.Objsys.Asn1.Runtime.Asn1Null;
	using Asn1Object = Com.Objsys.Asn1.Runtime.Asn1Object;
	using Asn1OpenType = Com.Objsys.Asn1.Runtime.Asn1OpenType;
	using Asn1RuntimeException = Com.Objsys.Asn1.Runtime.Asn1RuntimeException;
	using Asn1Tag = Com.Objsys.Asn1.Runtime.Asn1Tag;
	using Asn1Type = Com.Objsys.Asn1.Runtime.Asn1Type;
	using Asn1Util = Com.Objsys.Asn1.Runtime.Asn1Util;
	using IntHolder = Com.Objsys.Asn1.Runtime.IntHolder;

	public class TBSRequest : Asn1Type
	{
		static TBSRequest()
		{
            // Hands the OCSP package's _rtkey to the runtime once, before first use.
            Asn1Type.SetKey2(_ocspValues._rtkey);
		}

	public Version version;
	public GeneralName requestorName;
	public _SeqOfRequest requestList;
	public Extensions requestExtensions;

	public TBSRequest()
	{
	    Init();
	}

	public TBSRequest(Version version_, GeneralName requestorName_, _SeqOfRequest requestList_, Extensions requestExtensions_)
	{
	    version = version_;
	    requestorName = requestorName_;
	    requestList = requestList_;
	    requestExtensions = requestExtensions_;
	}

	/// <summary>
	/// Only the list is given here. Version is 0 and the name and extensions stay null, so Encode
	/// emits just the list inside the SEQUENCE.
	/// </summary>
	public TBSRequest(_SeqOfRequest requestList_)
	{
	    version = new Version(0);
	    this.requestList = requestList_;
	}

	public TBSRequest(long version_, GeneralName requestorName_, _SeqOfRequest requestList_, Extensions requestExtensions_)
	{
	    version = new Version(version_);
	    requestorName = requestorName_;
	    requestList = requestList_;
	    requestExtensions = requestExtensions_;
	}

	public void Init()
	{
	    // Version defaults to 0, not null, so a request without a [0] element still has a version,
	    // and Encode can call Equals on it.
	    version = new Version(0);
	    requestorName = null;
	    requestList = null;
	    requestExtensions = null;
	}

	public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
	{
	    int bufferLength = explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;
	    Init();
	    {
		    Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, bufferLength);
		    IntHolder lenHolder = new IntHolder();
		    // Context class 0x80 with constructed bit 0x20 and number 0 matches the optional [0]
		    // wrapper. If that wrapper is absent, version keeps the 0 from Init.
		    if (context.MatchElemTag(0x0080, 0x0020, 0, lenHolder, true))
		    {
			    // ByteCount is sampled before and after the inner decode so the bytes consumed can
			    // be compared with the wrapper length. For example, a [0] of length 3 around 02 01
			    // 01 must consume exactly 3. The check is skipped when the holder reads -9999.
			    int len_2 = buffer.ByteCount;
			    version = new Version();
			    version.Decode(buffer, true, lenHolder.mValue);
			    if (buffer.ByteCount - len_2 != lenHolder.mValue && lenHolder.mValue != -9999)
			    {
				    throw new Asn1InvalidLengthException();
			    }
		    }if (context.MatchElemTag(0x0080, 0x0020, 1, lenHolder, true))
		    {
			    int len_2 = buffer.ByteCount;
			    requestorName = new GeneralName();
			    requestorName.Decode(buffer, true, lenHolder.mValue);
			    if (buffer.ByteCount - len_2 != lenHolder.mValue && lenHolder.mValue != -9999)
			    {
				    throw new Asn1InvalidLengthException();
			    }
		    }if (context.MatchElemTag(0x0000, 0x0020, 16, lenHolder, false))
		    {
			    requestList = new _SeqOfRequest();
			    requestList.Decode(buffer, true, lenHolder.mValue);
		    }
		    else
		    {
			    throw new Asn1MissingRequiredException(buffer);
		    }
		    if (context.MatchElemTag(0x0080, 0x0020, 2, lenHolder, true))
		    {
			    int len_3 = buffer.ByteCount;
			    requestExtensions = new Extensions();
			    requestExtensions.Decode(buffer, true, lenHolder.mValue);
			    if (buffer.ByteCount - len_3 != lenHolder.mValue && lenHolder.mValue != -9999)
			    {
				    throw new Asn1InvalidLengthException();
			    }
		    }
	    }
	}

	public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
	{
	    int totelmtlen_2, encodedLength = 0;

	    // Optional elements are written only when non-null, inner value first and then its context
	    // header. For example, 10 bytes of extensions plus a two-byte [2] header count as 12.
	    if (requestExtensions != null)
	    {
		    totelmtlen_2 = requestExtensions.Encode(buffer, true);
		    totelmtlen_2 += buffer.EncodeTagAndLength(0x0080, 0x0020, 2, totelmtlen_2);
		    encodedLength += totelmtlen_2;
	    }

	    // requestList is written without a null check, so it must be set before encoding.
	    totelmtlen_2 = requestList.Encode(buffer, true);
	    encodedLength += totelmtlen_2;

	    if (requestorName != null)
	    {
		    totelmtlen_2 = requestorName.Encode(buffer, true);
		    totelmtlen_2 += buffer.EncodeTagAndLength(0x0080, 0x0020, 1, totelmtlen_2);
		    encodedLength += totelmtlen_2;
	    }

	    // A version equal to 0 is omitted. Any other value gets the [0] wrapper, written after the
	    // other elements so that it ends up first in the output.
	    if (!version.Equals((long)(0)))
	    {
		    totelmtlen_2 = version.Encode(buffer, true);
		    totelmtlen_2 += buffer.EncodeTagAndLength(0x0080, 0x0020, 0, totelmtlen_2);
		    encodedLength += totelmtlen_2;
	    }

	    if (explicitTagging)
	    {
		    encodedLength += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, encodedLength);
	    }

	    return encodedLength;
	}

	public override void Print(TextWriter _out, string _varName, int _level)
	{
	    Indent(_out, _level);
	    _out.WriteLine(_varName + " EXPLICIT {");
	    if (version != null)
	    {
		    version.Print(_out, "version", _level + 1);
	    }

	    if (requestorName != null)
	    {
		    requestorName.Print(_out, "requestorName", _level + 1);
	    }

	    if (requestList != null)
	    {
		    requestList.Print(_out, "requestList", _level + 1);
	    }

	    if (requestExtensions != null)
	    {
		    requestExtensions.Print(_out, "requestExtensions", _level + 1);
	    }

	    Indent(_out, _level);
	    _out.WriteLine("}");
	}
	} // End of class TBSRequest
}
