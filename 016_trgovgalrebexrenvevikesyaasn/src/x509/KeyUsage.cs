/*
 * Names the bit positions of a bit string subtype, from 0 for digitalSignature to 8 for
 * decipherOnly. It builds values from bytes, bools, a string or a BitArray, and every constructor
 * sets trimZeroBits.
 */
using System;
using System.Collections;
using Com.Objsys.Asn1.Runtime;


namespace tr.gov.galrebex.renvevik.esya.asn.x509 {
public class KeyUsage:Asn1BitString {

	static KeyUsage() {
		Asn1Type.SetKey2(_ImplicitValues._rtkey);
	}
	
	public KeyUsage() {
		// Two bytes give room for bit positions 0 through 8.
		this.mValue = new byte[2];
		this.trimZeroBits = true;
		Asn1Type.SetKey2(_ImplicitValues._rtkey);
	}
	
	/// <summary>
	/// Uses every bit of the array; for example, 2 bytes give a bit count of 16.
	/// </summary>
	public KeyUsage (byte[] data) : this(data.Length * 8, data) {}
	
	public KeyUsage (int numbits_, byte[] data) : base(numbits_, data) {
		this.trimZeroBits = true;
		Asn1Type.SetKey2(_ImplicitValues._rtkey);
	}
	
	public KeyUsage (bool[] bitValues) : base(bitValues) {
		this.trimZeroBits = true;
		Asn1Type.SetKey2(_ImplicitValues._rtkey);
	}
	
	public KeyUsage (String value_) : base(value_) {
		this.trimZeroBits = true;
		Asn1Type.SetKey2(_ImplicitValues._rtkey);
	}
	
	public KeyUsage (BitArray bitArray) : base(bitArray) {
		this.trimZeroBits = true;
		Asn1Type.SetKey2(_ImplicitValues._rtkey);
	}
	
	public static readonly int digitalSignature = 0;

	public static readonly int nonRepudiation = 1;

	public static readonly int keyEncipherment = 2;

	public static readonly int dataEncipherment = 3;

	public static readonly int keyAgreement = 4;

	public static readonly int keyCertSign = 5;

	public static readonly int cRLSign = 6;

	public static readonly int encipherOnly = 7;

	public static readonly int decipherOnly = 8;

}
} // end namespace
