/*
 * Restricts a T61 string to a length of 1 to 256 inclusive. The check runs after Decode and before
 * Encode, and a failure throws Asn1ConsVioException carrying the length.
 */
namespace tr.gov.galrebex.renvevik.esya.asn.x509 {
	public class TeletexCommonName : Com.Objsys.Asn1.Runtime.Asn1T61String {
		static TeletexCommonName() {
			SetKey2(_ExplicitValues._rtkey
					);
		}

		public TeletexCommonName() : base() {
		}

		public TeletexCommonName(
				string value_
			) : base(value_) {
		}

		public override void Decode(
				Com.Objsys.Asn1.Runtime.Asn1BerDecodeBuffer buffer,
				bool explicitTagging,
				int implicitLength
			) {
			base.Decode(buffer, explicitTagging, implicitLength);
			if(this.Length < 1 || this.Length > 256) {
				throw new Com.Objsys.Asn1.Runtime.Asn1ConsVioException(ja.jd.v(),
						this.Length);
			}
		}

		public override int Encode(
				Com.Objsys.Asn1.Runtime.Asn1BerEncodeBuffer buffer,
				bool explicitTagging
			) {
			// Runs before any bytes are written, so a value of length 0 or 257 leaves the buffer
			// untouched.
			if(this.Length < 1 || this.Length > 256) {
				throw new Com.Objsys.Asn1.Runtime.Asn1ConsVioException(ja.jd.v(),
						this.Length);
			}
			return base.Encode(buffer, explicitTagging);
		}
	}
}
