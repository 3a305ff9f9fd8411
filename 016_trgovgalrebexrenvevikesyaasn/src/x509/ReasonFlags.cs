/*
 * A BIT STRING whose named bit positions are static readonly ints, from 0 for unused through 8 for
 * aACompromise. Every constructor sets trimZeroBits, and both the static and the instance
 * constructors call Asn1Type.SetKey2.
 */
using System.Collections;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.x509
{
public class ReasonFlags : Asn1BitString {
		public static readonly int unused;
		public static readonly int keyCompromise;
		public static readonly int cACompromise;
		public static readonly int affiliationChanged;
		public static readonly int superseded;
		public static readonly int cessationOfOperation;
		public static readonly int certificateHold;
		public static readonly int privilegeWithdrawn;
		public static readonly int aACompromise;
	static ReasonFlags()  {
		unused = 0;
		keyCompromise = 1;
		cACompromise = 2;
		affiliationChanged = 3;
		superseded = 4;
		cessationOfOperation = 5;
		certificateHold = 6;
		privilegeWithdrawn = 7;
		aACompromise = 8;
		Asn1Type.SetKey2(_ImplicitValues._rtkey);
	}

	public ReasonFlags() {
		// Two bytes hold 16 bits, enough for the highest named position, 8.
		mValue = new byte[2];
		trimZeroBits = true;
		Asn1Type.SetKey2(_ImplicitValues._rtkey);
	}

	/// <summary>
	/// The bit count covers the whole array: 2 bytes give 16 bits.
	/// </summary>
	public ReasonFlags(byte[] data) : this(((data.Length) * 8), data) {
	}

	public ReasonFlags(int numbits_, byte[] data) : base(numbits_, data) {
		trimZeroBits = true;
		Asn1Type.SetKey2(_ImplicitValues._rtkey);
	}

	public ReasonFlags(bool[] bitValues) : base(bitValues) {
		trimZeroBits = true;
		Asn1Type.SetKey2(_ImplicitValues._rtkey);
	}

	public ReasonFlags(string value_) : base(value_) {
		trimZeroBits = true;
		Asn1Type.SetKey2(_ImplicitValues._rtkey);
	}

	public ReasonFlags(System.Collections.BitArray bitArray) : base(bitArray) {
		trimZeroBits = true;
		Asn1Type.SetKey2(_ImplicitValues._rtkey);
	}
}
}
