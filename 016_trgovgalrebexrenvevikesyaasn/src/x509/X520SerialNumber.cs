/*
 * A PrintableString limited to 1 to 64 characters: Decode checks the limit after the base decode,
 * Encode checks it before the base encode, and both throw Asn1ConsVioException with the actual
 * length.
 */
using System;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.x509 {

    public class X520SerialNumber : Asn1PrintableString {

        static X520SerialNumber() {
            Asn1Type.SetKey2(_ExplicitValues._rtkey);
        }

        public X520SerialNumber() {
        }
        public X520SerialNumber(String value_) : base(value_) {
        }

        public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength) {
            base.Decode(buffer, explicitTagging, implicitLength);
            if (Length < 0x1 || Length > 0x40) {
                throw new Asn1ConsVioException(ja.jd.v(), Length);
            }
        }

        public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging) {
            // Checked first, so an out-of-range value such as an empty string or 65 characters
            // writes nothing to the buffer.
            if (Length < 0x1 || Length > 0x40) {
                throw new Asn1ConsVioException(ja.jd.v(), Length);
            }
            return base.Encode(buffer, explicitTagging);
        }
    }
}
