/*
 * Holds a BER bit string whose named positions 0 to 5 are given by the static constants, from
 * unmarked up to topSecret. Every constructor leaves storage to the Asn1BitString base and sets
 * trimZeroBits, and each one, like the static constructor, calls Asn1Type.SetKey2 with the same
 * key.
 */
using System;
using System.Collections;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.attrcert
{
public class ClassList : Asn1BitString {
    public static readonly int unmarked;
    public static readonly int unclassified;
    public static readonly int restricted;
    public static readonly int confidential;
    public static readonly int secret;
    public static readonly int topSecret;
    static ClassList()
    {
        unmarked = 0;
        unclassified = 1;
        restricted = 2;
        confidential = 3;
        secret = 4;
        topSecret = 5;
        Asn1Type.SetKey2(_attrcertValues._rtkey);
    }
    public ClassList()  {
        // Starts from one zero byte of backing storage.
        mValue = new byte[1];
        trimZeroBits = true;
        Asn1Type.SetKey2(_attrcertValues._rtkey);
    }
    /// <summary>
    /// Counts every byte of data as eight bits, so a 2-byte array gives a 16-bit value.
    /// </summary>
    public ClassList(byte[] data)  : this (data.Length * 8, data) {
    }
    public ClassList(int numbits_, byte[] data) : base (numbits_, data) {
        trimZeroBits = true;
        Asn1Type.SetKey2(_attrcertValues._rtkey);
    }
    public ClassList(bool[] bitValues) : base (bitValues) {
        trimZeroBits = true;
        Asn1Type.SetKey2(_attrcertValues._rtkey);
    }
    public ClassList(String value_) : base (value_) {
        trimZeroBits = true;
        Asn1Type.SetKey2(_attrcertValues._rtkey);
    }
    public ClassList(BitArray bitArray) : base (bitArray) {
        trimZeroBits = true;
        Asn1Type.SetKey2(_attrcertValues._rtkey);
    }
}
} //namespace
