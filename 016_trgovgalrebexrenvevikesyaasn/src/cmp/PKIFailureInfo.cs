/*
 * Represents a bit string of failure flags, where each named static field gives the bit position
 * of one condition, from 0 to 26. The static constructor assigns those positions. Every instance
 * constructor sets trimZeroBits and passes _cmpValues._rtkey to Asn1Type.SetKey2.
 */
using System;
using System.Collections;
using System.Numerics;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.cmp
{
public class PKIFailureInfo: Asn1BitString {

/// <summary>
/// The position fields are static readonly values assigned in the static constructor, not
/// compile-time constants, so they cannot serve as case labels.
/// </summary>
public static readonly int badAlg;

public static readonly int badMessageCheck;

public static readonly int badRequest;

public static readonly int badTime;

public static readonly int badCertId;

public static readonly int badDataFormat;

public static readonly int wrongAuthority;

public static readonly int incorrectData;

public static readonly int missingTimeStamp;

public static readonly int badPOP;

public static readonly int certRevoked;

public static readonly int certConfirmed;

public static readonly int wrongIntegrity;

public static readonly int badRecipientNonce;

public static readonly int timeNotAvailable;

public static readonly int unacceptedPolicy;

public static readonly int unacceptedExtension;

public static readonly int addInfoNotAvailable;

public static readonly int badSenderNonce;

public static readonly int badCertTemplate;

public static readonly int signerNotTrusted;

public static readonly int transactionIdInUse;

public static readonly int unsupportedVersion;

public static readonly int notAuthorized;

public static readonly int systemUnavail;

public static readonly int systemFailure;

public static readonly int duplicateCertReq;
static PKIFailureInfo()
{
badAlg = 0;
badMessageCheck = 1;
badRequest = 2;
badTime = 3;
badCertId = 4;
badDataFormat = 5;
wrongAuthority = 6;
incorrectData = 7;
missingTimeStamp = 8;
badPOP = 9;
certRevoked = 10;
certConfirmed = 11;
wrongIntegrity = 12;
badRecipientNonce = 13;
timeNotAvailable = 14;
unacceptedPolicy = 15;
unacceptedExtension = 16;
addInfoNotAvailable = 17;
badSenderNonce = 18;
badCertTemplate = 19;
signerNotTrusted = 20;
transactionIdInUse = 21;
unsupportedVersion = 22;
notAuthorized = 23;
systemUnavail = 24;
systemFailure = 25;
duplicateCertReq = 26;
Asn1Type.SetKey2(_cmpValues._rtkey);}

public PKIFailureInfo( )
{
	// Four bytes give 32 bit slots, enough for positions 0 through 26, which need 27 bits.
	this.mValue = new byte[4];
	this.trimZeroBits = true;
	Asn1Type.SetKey2(_cmpValues._rtkey);
}

/// <summary>
/// The bit count is the byte count times eight. A 3-byte array yields 24 bits, so positions 24 to
/// 26 (systemUnavail, systemFailure, duplicateCertReq) fall outside it. A null array throws
/// NullReferenceException when its Length is read.
/// </summary>
public PKIFailureInfo(byte[] data): this(data.Length*8, data)
{
}

public PKIFailureInfo(int numbits_, byte[] data): base(numbits_, data)
{
	this.trimZeroBits = true;
	Asn1Type.SetKey2(_cmpValues._rtkey);
}

public PKIFailureInfo(bool[] bitValues): base(bitValues)
{
	this.trimZeroBits = true;
	Asn1Type.SetKey2(_cmpValues._rtkey);
}

public PKIFailureInfo(String value_): base(value_)
{
	this.trimZeroBits = true;
	Asn1Type.SetKey2(_cmpValues._rtkey);
}

public PKIFailureInfo(BitArray bitArray): base(bitArray)
{
	this.trimZeroBits = true;
	Asn1Type.SetKey2(_cmpValues._rtkey);
}
}
}
