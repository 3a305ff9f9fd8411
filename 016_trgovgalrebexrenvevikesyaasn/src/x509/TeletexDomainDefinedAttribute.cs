/*
 * Pairs two T61 strings, a type of length 1 to 8 and a value of length 1 to 128, and converts the
 * pair to and from a BER SEQUENCE. Decode requires both strings in order and checks each length
 * right after reading it. Encode checks each length just before writing that string. Equals and
 * GetHashCode combine the two fields in order, and Print nests them under the given name.
 */
namespace tr.gov.galrebex.renvevik.esya.asn.x509 {
	public class TeletexDomainDefinedAttribute : Com.Objsys.Asn1.Runtime.Asn1Type {
		public Com.Objsys.Asn1.Runtime.Asn1T61String type;

		public Com.Objsys.Asn1.Runtime.Asn1T61String value_;

		static TeletexDomainDefinedAttribute() {
			SetKey2(_ExplicitValues._rtkey
					);
		}

		public TeletexDomainDefinedAttribute() {
			this.Init();
		}

		public TeletexDomainDefinedAttribute(
				Com.Objsys.Asn1.Runtime.Asn1T61String type_,
				Com.Objsys.Asn1.Runtime.Asn1T61String value__
			) {
			this.type = type_;
			this.value_ = value__;
		}

		/// <summary>
		/// Wraps both plain strings in new Asn1T61String objects; their lengths are not checked
		/// until Encode.
		/// </summary>
		public TeletexDomainDefinedAttribute(
				string type_,
				string value__
			) {
			this.type = new Com.Objsys.Asn1.Runtime.Asn1T61String(type_);
			this.value_ = new Com.Objsys.Asn1.Runtime.Asn1T61String(value__);
		}

		/// <summary>
		/// Decode calls this first so that a reused object starts empty.
		/// </summary>
		public void Init() {
			this.type = null;
			this.value_ = null;
		}

		public override bool Equals(object obj) {
			if(this == obj) {
				return(true);
			}
			if(!(obj is TeletexDomainDefinedAttribute)) {
				return(false);
			}
			TeletexDomainDefinedAttribute cmp = (TeletexDomainDefinedAttribute)obj;
			if(this.type == null) {
				if(cmp.type != null) {
					return false;
				}
			} else if(!this.type.Equals(cmp.type)) {
				return false;
			}
			if(this.value_ == null) {
				if(cmp.value_ != null) {
					return false;
				}
			} else if(!this.value_.Equals(cmp.value_)) {
				return false;
			}
			return true;
		}

		/// <summary>
		/// Type hash 4 and value hash 9 give 31 * (31 + 4) + 9 = 1094.
		/// </summary>
		public override int GetHashCode() {
			int result = 1;
			if(this.type != null) {
				result = 31 * result + this.type.GetHashCode();
			}
			if(this.value_ != null) {
				result = 31 * result + this.value_.GetHashCode();
			}
			return(result);
		}

		public override void Decode(
				Com.Objsys.Asn1.Runtime.Asn1BerDecodeBuffer buffer,
				bool explicitTagging,
				int implicitLength
			) {
			int decodeLength = explicitTagging
					? MatchTag(buffer, Com.Objsys.Asn1.Runtime.Asn1Tag.SEQUENCE)
					: implicitLength;
			this.Init();
			Com.Objsys.Asn1.Runtime.Asn1BerDecodeContext context =
					new Com.Objsys.Asn1.Runtime.Asn1BerDecodeContext(buffer, decodeLength);
			Com.Objsys.Asn1.Runtime.IntHolder lenh = new Com.Objsys.Asn1.Runtime.IntHolder();
			// Universal primitive tag 20 is T61String. Both fields use it, so the first match
			// becomes type and the second becomes value.
			if(context.MatchElemTag(0, 0, 20, lenh, false)) {
				this.type = new Com.Objsys.Asn1.Runtime.Asn1T61String();
				this.type.Decode(buffer, true, lenh.mValue);
				// A type of length 9 fails here even though it decoded without error.
				if(this.type.Length < 1 || this.type.Length > 8) {
					throw new Com.Objsys.Asn1.Runtime.Asn1ConsVioException(ja.jd.M(),
							this.type.Length);
				}
			} else {
				throw new Com.Objsys.Asn1
						.Runtime.Asn1MissingRequiredException(buffer);
			}
			if(context.MatchElemTag(0, 0, 20, lenh, false)) {
				this.value_ = new Com.Objsys.Asn1.Runtime.Asn1T61String();
				this.value_.Decode(buffer, true, lenh.mValue);
				if(this.value_.Length < 1 || this.value_.Length > 128) {
					throw new Com.Objsys.Asn1.Runtime.Asn1ConsVioException(ja.jd.m(),
							this.value_.Length);
				}
			} else {
				throw new Com.Objsys.Asn1
						.Runtime.Asn1MissingRequiredException(buffer);
			}
		}

		public override int Encode(
				Com.Objsys.Asn1.Runtime.Asn1BerEncodeBuffer buffer,
				bool explicitTagging
			) {
			// value_ is checked and written before type because the buffer fills from the back. A
			// type that is too long is caught only after value_ is already in the buffer, and both
			// fields must be non-null.
			int encodeLength = 0, lenbytes;
			if(this.value_.Length < 1 || this.value_.Length > 128) {
				throw new Com.Objsys.Asn1.Runtime.Asn1ConsVioException(ja.jd.m(),
						this.value_.Length);
			}
			lenbytes = this.value_.Encode(buffer, true);
			encodeLength += lenbytes;
			if(this.type.Length < 1 || this.type.Length > 8) {
				throw new Com.Objsys.Asn1.Runtime.Asn1ConsVioException(ja.jd.M(),
						this.type.Length);
			}
			lenbytes = this.type.Encode(buffer, true);
			encodeLength += lenbytes;
			if(explicitTagging) {
				encodeLength += buffer.EncodeTagAndLength(Com.Objsys.Asn1.Runtime.Asn1Tag.SEQUENCE
						, encodeLength);
			}
			return(encodeLength);
		}

		public override void Print(System.IO.TextWriter _out, string _varName, int _level) {
			Indent(_out, _level);
			_out.WriteLine(_varName + ja.jd.A());
			if(this.type != null) {
				this.type.Print(_out, ja.jd.g(), _level + 1);
			}
			if(this.value_ != null) {
				this.value_.Print(_out, ja.jd.G(), _level + 1);
			}
			Indent(_out, _level);
			_out.WriteLine(ja.jd.b());
		}
	}
}
