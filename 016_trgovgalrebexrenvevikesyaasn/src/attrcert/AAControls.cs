/*
 * Holds the controls of an AAControls value and converts them to and from BER. It has four
 * members, all optional, and permitUnSpecified defaults to true. Decode reads the members in
 * declared order, and takes each one only if its tag comes next, so absent members keep the values
 * Init gave them. Encode writes the members last to first, since each tag and length goes after
 * its contents, and it leaves out permitUnSpecified when that holds the default. Decode and Encode
 * both reject a negative pathLenConstraint.
 */
using System;

namespace tr.gov.galrebex.renvevik.esya.asn.attrcert
{
	//
	// This type implements the ASN.1 type "AAControls".
	//
	public class AAControls : Com.Objsys.Asn1.Runtime.Asn1Type {
	
		/// <summary>
		/// Optional; when present it must be zero or more, so 0 is accepted while -1 raises a
		/// constraint violation on both decode and encode.
		/// </summary>
		public Com.Objsys.Asn1.Runtime.Asn1Integer pathLenConstraint;
		public AttrSpec permittedAttrs;
		public AttrSpec excludedAttrs;
		/// <summary>
		/// Init sets this to true, and a true value counts as the default, so Encode leaves it out.
		/// </summary>
		public Com.Objsys.Asn1.Runtime.Asn1Boolean permitUnSpecified;

		/*
		 * Initialize run-time key.
		 */
		static AAControls() {
			SetKey2(_attrcertValues._rtkey);
		}

		/*
		 * Constructor
		 */
		public AAControls () {
			Init();
		}

		public AAControls (Com.Objsys.Asn1.Runtime.Asn1Integer pathLenConstraint_, AttrSpec permittedAttrs_, AttrSpec excludedAttrs_, Com.Objsys.Asn1.Runtime.Asn1Boolean permitUnSpecified_) {
			pathLenConstraint = pathLenConstraint_;
			permittedAttrs = permittedAttrs_;
			excludedAttrs = excludedAttrs_;
			permitUnSpecified = permitUnSpecified_;
		}

		/// <summary>
		/// Wraps the plain long and bool in runtime types; pass null for permittedAttrs or
		/// excludedAttrs to leave them absent.
		/// </summary>
		public AAControls (long pathLenConstraint_, AttrSpec permittedAttrs_, AttrSpec excludedAttrs_, bool permitUnSpecified_) {
			pathLenConstraint = new Com.Objsys.Asn1.Runtime.Asn1Integer (
				pathLenConstraint_);
			permittedAttrs = permittedAttrs_;
			excludedAttrs = excludedAttrs_;
			permitUnSpecified = new Com.Objsys.Asn1.Runtime.Asn1Boolean (
				permitUnSpecified_);
		}

		public void Init () {
			pathLenConstraint = null;
			permittedAttrs = null;
			excludedAttrs = null;
			// Resets to the default true, so a decoded value with no BOOLEAN member reads as true.
			permitUnSpecified = new Com.Objsys.Asn1.Runtime.Asn1Boolean ((bool)true);
		}

		public override void Decode (Com.Objsys.Asn1.Runtime.Asn1BerDecodeBuffer buffer, bool	explicitTagging, int implicitLength) {
			// look for tag only if explicit tagging
			int totalLength = explicitTagging ? MatchTag(
				buffer,
				Com.Objsys.Asn1.Runtime.Asn1Tag.SEQUENCE) : implicitLength;

			Init();
			Com.Objsys.Asn1.Runtime.Asn1BerDecodeContext context = new Com.Objsys.Asn1.Runtime.Asn1BerDecodeContext (buffer, totalLength);
			Com.Objsys.Asn1.Runtime.IntHolder length = new Com.Objsys.Asn1.Runtime.IntHolder ();
			// Universal primitive tag 2 (INTEGER); the member is optional, so no match just leaves
			// it null.
			if (context.MatchElemTag ((short)0, (short)0, 2, length, (bool)false)) {
				pathLenConstraint = new Com.Objsys.Asn1.Runtime.Asn1Integer ();
				pathLenConstraint.Decode (buffer, true, length.mValue);

				if (pathLenConstraint.mValue < 0) {
					throw new Com.Objsys.Asn1.Runtime.Asn1ConsVioException (
						"AAControls.pathLenConstraint",
						pathLenConstraint.mValue);
				}
			}
			// Context tag [0], constructed, takes the place of AttrSpec's own tag, so the contents
			// are decoded implicitly with the matched length.
			if (context.MatchElemTag ((short)128, (short)32, 0, length, true)) {
				int l1 = ((Com.Objsys.Asn1.Runtime.Asn1DecodeBuffer)buffer).ByteCount;
				permittedAttrs = new AttrSpec ();
				permittedAttrs.Decode (buffer, false, length.mValue);

				// Checks that the bytes consumed equal the declared length, e.g. ByteCount 100
				// before and 110 after for a length of 10; indefinite lengths are exempt.
				if (((Com.Objsys.Asn1.Runtime.Asn1DecodeBuffer)buffer).ByteCount - l1 != length.mValue &&
						length.mValue != Com.Objsys.Asn1.Runtime.Asn1Type.INDEFINITE_LENGTH) {
					throw new Com.Objsys.Asn1.Runtime.Asn1InvalidLengthException ();
				}
			}
			if (context.MatchElemTag ((short)128, (short)32, 1, length, true)) {
				int l2 = ((Com.Objsys.Asn1.Runtime.Asn1DecodeBuffer)buffer).ByteCount;
				excludedAttrs = new AttrSpec ();
				excludedAttrs.Decode (buffer, false, length.mValue);

				if (((Com.Objsys.Asn1.Runtime.Asn1DecodeBuffer)buffer).ByteCount - l2 != length.mValue &&
						length.mValue != Com.Objsys.Asn1.Runtime.Asn1Type.INDEFINITE_LENGTH) {
					throw new Com.Objsys.Asn1.Runtime.Asn1InvalidLengthException ();
				}
			}
			// Universal tag 1 (BOOLEAN) is looked for last because permitUnSpecified is the final
			// member.
			if (context.MatchElemTag ((short)0, (short)0, 1, length, false)) {
				permitUnSpecified = new Com.Objsys.Asn1.Runtime.Asn1Boolean ();
				permitUnSpecified.Decode (buffer, true, length.mValue);
			}
		}

		public override int Encode (Com.Objsys.Asn1.Runtime.Asn1BerEncodeBuffer buffer, bool explicitTagging) {
			int totalEncodedLength = 0;
			int length;

			// A false value is written as a three-byte BOOLEAN (tag, length and one content byte);
			// true is the default and is omitted.
			if (!(permitUnSpecified.Equals ((bool)true))) {
				length = permitUnSpecified.Encode (buffer, true);
				totalEncodedLength += length;
			}
			if (excludedAttrs != null) {
				length = excludedAttrs.Encode (buffer, false);
				length += buffer.EncodeTagAndLength ((short)128, (short)32, 1, length);
				totalEncodedLength += length;
			}
			if (permittedAttrs != null) {
				length = permittedAttrs.Encode (buffer, false);
				length += buffer.EncodeTagAndLength ((short)128, (short)32, 0, length);
				totalEncodedLength += length;
			}
			if (pathLenConstraint != null) {
				if (pathLenConstraint.mValue < 0) {
					throw new Com.Objsys.Asn1.Runtime.Asn1ConsVioException ("AAControls.pathLenConstraint", pathLenConstraint.mValue);
				}

				length = pathLenConstraint.Encode (buffer, true);
				totalEncodedLength += length;
			}
			// The SEQUENCE header wraps every member byte counted so far, e.g. 3 content bytes
			// grow to 5 with a short-form tag and length.
			if (explicitTagging) {
				totalEncodedLength += buffer.EncodeTagAndLength ( Com.Objsys.Asn1.Runtime.Asn1Tag.SEQUENCE, totalEncodedLength);
			}
			return totalEncodedLength;
		}

		public override void Print (System.IO.TextWriter _out, string _varName, int _level) {
   
			Indent (_out, _level);
			_out.WriteLine (_varName + " ::= {");

			if (pathLenConstraint != null) {
				pathLenConstraint.Print (_out, "pathLenConstraint", _level + 1);
			}

			if (permittedAttrs != null) {
				permittedAttrs.Print (_out, "permittedAttrs", _level + 1);
			}

			if (excludedAttrs != null) {
				excludedAttrs.Print (_out, "excludedAttrs", _level + 1);
			}

			if (permitUnSpecified != null) {
				permitUnSpecified.Print (_out, "permitUnSpecified", _level + 1);
			}
			Indent (_out, _level);
		
			_out.WriteLine ("}");
		}
	}
}
/* end of file */
