/*
 * Holds the to-be-signed body of a certificate revocation list and converts it to and from BER.
 * Decode first clears every field through Init, then reads the fields in a fixed order. It
 * requires signature, issuer and thisUpdate, and leaves version, nextUpdate, revokedCertificates
 * and crlExtensions null when their tags do not appear. Encode walks the same fields in reverse
 * and skips null optional ones, because each tag and length is written after its contents. Equals,
 * GetHashCode and Print each go over the seven fields in declaration order.
 */
namespace tr.gov.galrebex.renvevik.esya.asn.x509 {
	public class TBSCertList : Com.Objsys.Asn1.Runtime.Asn1Type {
		/// <summary>
		/// Optional; null means no version INTEGER was read, and Encode then writes none.
		/// </summary>
		public Version? version;

		public AlgorithmIdentifier signature;

		public Name issuer;

		public Time thisUpdate;

		public Time? nextUpdate;

		public _SeqOfTBSCertList_revokedCertificates_element? revokedCertificates;

		public Extensions? crlExtensions;

		/// <summary>
		/// Runs once before the class is first used, handing _ExplicitValues._rtkey to the base
		/// SetKey2.
		/// </summary>
		static TBSCertList() {
			SetKey2(_ExplicitValues._rtkey
					);
		}

		public TBSCertList() {
			this.Init();
		}

		public TBSCertList(
				Version? version_,
				AlgorithmIdentifier signature_,
				Name issuer_,
				Time thisUpdate_,
				Time? nextUpdate_,
				_SeqOfTBSCertList_revokedCertificates_element? revokedCertificates_,
				Extensions? crlExtensions_
			) {
			this.version = version_;
			this.signature = signature_;
			this.issuer = issuer_;
			this.thisUpdate = thisUpdate_;
			this.nextUpdate = nextUpdate_;
			this.revokedCertificates = revokedCertificates_;
			this.crlExtensions = crlExtensions_;
		}

		/// <summary>
		/// Sets only the required fields; the four optional ones keep their default null and are
		/// left out by Encode.
		/// </summary>
		public TBSCertList(
				AlgorithmIdentifier signature_,
				Name issuer_,
				Time thisUpdate_
			) {
			this.signature = signature_;
			this.issuer = issuer_;
			this.thisUpdate = thisUpdate_;
		}

		/// <summary>
		/// Takes the version as a plain number and wraps it in a new Version.
		/// </summary>
		public TBSCertList(
				long version_,
				AlgorithmIdentifier signature_,
				Name issuer_,
				Time thisUpdate_,
				Time? nextUpdate_,
				_SeqOfTBSCertList_revokedCertificates_element? revokedCertificates_,
				Extensions? crlExtensions_
			) {
			this.version = new Version(version_);
			this.signature = signature_;
			this.issuer = issuer_;
			this.thisUpdate = thisUpdate_;
			this.nextUpdate = nextUpdate_;
			this.revokedCertificates = revokedCertificates_;
			this.crlExtensions = crlExtensions_;
		}

		/// <summary>
		/// Decode calls this before reading, so an object reused for a second decode does not keep
		/// optional fields from the first.
		/// </summary>
		public void Init() {
			this.version = null;
			this.signature = null;
			this.issuer = null;
			this.thisUpdate = null;
			this.nextUpdate = null;
			this.revokedCertificates = null;
			this.crlExtensions = null;
		}

		/// <summary>
		/// Fields are compared pair by pair, and a null field on this side matches only a null on
		/// the other.
		/// </summary>
		public override bool Equals(object obj) {
			if(this == obj) {
				return(true);
			}
			if(!(obj is TBSCertList)) {
				return(false);
			}
			TBSCertList cmp = (TBSCertList)obj;
			if(this.version == null) {
				if(cmp.version != null) {
					return false;
				}
			} else if(!this.version.Equals(cmp.version)) {
				return false;
			}
			if(this.signature == null) {
				if(cmp.signature != null) {
					return false;
				}
			} else if(!this.signature.Equals(cmp.signature)) {
				return false;
			}
			if(this.issuer == null) {
				if(cmp.issuer != null) {
					return false;
				}
			} else if(!this.issuer.Equals(cmp.issuer)) {
				return false;
			}
			if(this.thisUpdate == null) {
				if(cmp.thisUpdate != null) {
					return false;
				}
			} else if(!this.thisUpdate.Equals(cmp.thisUpdate)) {
				return false;
			}
			if(this.nextUpdate == null) {
				if(cmp.nextUpdate != null) {
					return false;
				}
			} else if(!this.nextUpdate.Equals(cmp.nextUpdate)) {
				return false;
			}
			if(this.revokedCertificates == null) {
				if(cmp.revokedCertificates != null) {
					return false;
				}
			} else if(!this.revokedCertificates.Equals(cmp.revokedCertificates)) {
				return false;
			}
			if(this.crlExtensions == null) {
				if(cmp.crlExtensions != null) {
					return false;
				}
			} else if(!this.crlExtensions.Equals(cmp.crlExtensions)) {
				return false;
			}
			return true;
		}

		/// <summary>
		/// Folds each non-null field in as 31 * result + hash, starting from 1. With only signature
		/// hash 5 and issuer hash 7 set, the result is 31 * (31 + 5) + 7 = 1123. Null fields are
		/// skipped, and overflow wraps in C#'s default unchecked context.
		/// </summary>
		public override int GetHashCode() {
			int result = 1;
			if(this.version != null) {
				result = 31 * result + this.version.GetHashCode();
			}
			if(this.signature != null) {
				result = 31 * result + this.signature.GetHashCode();
			}
			if(this.issuer != null) {
				result = 31 * result + this.issuer.GetHashCode();
			}
			if(this.thisUpdate != null) {
				result = 31 * result + this.thisUpdate.GetHashCode();
			}
			if(this.nextUpdate != null) {
				result = 31 * result + this.nextUpdate.GetHashCode();
			}
			if(this.revokedCertificates != null) {
				result = 31 * result + this.revokedCertificates.GetHashCode();
			}
			if(this.crlExtensions != null) {
				result = 31 * result + this.crlExtensions.GetHashCode();
			}
			return(result);
		}

		public override void Decode(
				Com.Objsys.Asn1.Runtime.Asn1BerDecodeBuffer buffer,
				bool explicitTagging,
				int implicitLength
			) {
			// With explicit tagging the outer SEQUENCE tag must be present and its length bounds
			// the context; otherwise the caller's implicitLength is used.
			int decodeLength = explicitTagging
					? MatchTag(buffer, Com.Objsys.Asn1.Runtime.Asn1Tag.SEQUENCE)
					: implicitLength;
			this.Init();
			Com.Objsys.Asn1.Runtime.Asn1BerDecodeContext context =
					new Com.Objsys.Asn1.Runtime.Asn1BerDecodeContext(buffer, decodeLength);
			Com.Objsys.Asn1.Runtime.IntHolder lenh = new Com.Objsys.Asn1.Runtime.IntHolder();
			// Universal primitive tag 2 is INTEGER; when it is absent, version stays null and
			// reading moves on to signature.
			if(context.MatchElemTag(0, 0, 2, lenh, false)) {
				this.version = new Version();
				this.version.Decode(buffer, true, lenh.mValue);
			}
			// Signature, issuer and revokedCertificates all use the universal constructed SEQUENCE
			// tag 16, so they are told apart only by position. Reordering these checks would
			// assign bytes to the wrong field.
			if(context.MatchElemTag(0, Com.Objsys.Asn1.Runtime.Asn1Tag.CONS, 16, lenh, false)) {
				this.signature = new AlgorithmIdentifier();
				this.signature.Decode(buffer, true, lenh.mValue);
			} else {
				throw new Com.Objsys.Asn1
						.Runtime.Asn1MissingRequiredException(buffer);
			}
			if(context.MatchElemTag(0, Com.Objsys.Asn1.Runtime.Asn1Tag.CONS, 16, lenh, false)) {
				this.issuer = new Name();
				this.issuer.Decode(buffer, true, lenh.mValue);
			} else {
				throw new Com.Objsys.Asn1
						.Runtime.Asn1MissingRequiredException(buffer);
			}
			// thisUpdate is required: an exhausted context, or a tag other than UTCTime (23) or
			// GeneralizedTime (24), raises the missing-required error.
			if(!context.Expired()) {
				Com.Objsys.Asn1.Runtime.Asn1Tag tmpTag = buffer.PeekTag();
				if(tmpTag.Equals(0, 0, 23) || tmpTag.Equals(0, 0, 24)) {
					this.thisUpdate = new Time();
					this.thisUpdate.Decode(buffer, true, lenh.mValue);
				} else {
					throw new Com.Objsys.Asn1
							.Runtime.Asn1MissingRequiredException(buffer);
				}
			} else {
				throw new Com.Objsys.Asn1
						.Runtime.Asn1MissingRequiredException(buffer);
			}
			// nextUpdate is optional: any other tag leaves it null and is left for the
			// revoked-certificate check.
			if(!context.Expired()) {
				Com.Objsys.Asn1.Runtime.Asn1Tag tmpTag = buffer.PeekTag();
				if(tmpTag.Equals(0, 0, 23) || tmpTag.Equals(0, 0, 24)) {
					this.nextUpdate = new Time();
					this.nextUpdate.Decode(buffer, true, lenh.mValue);
				}
			}
			if(context.MatchElemTag(0, Com.Objsys.Asn1.Runtime.Asn1Tag.CONS, 16, lenh, false)) {
				this.revokedCertificates =
						new _SeqOfTBSCertList_revokedCertificates_element();
				this.revokedCertificates.Decode(buffer, true, lenh.mValue);
			}
			// The extensions sit inside an explicit context tag [0]. The bytes the inner decode
			// consumes must equal that wrapper's length, so a 20-byte wrapper whose Extensions
			// read 18 bytes throws.
			if(context.MatchElemTag(Com.Objsys.Asn1.Runtime.Asn1Tag.CTXT,
					Com.Objsys.Asn1.Runtime.Asn1Tag.CONS, 0, lenh, true)) {
				int lensave = buffer.ByteCount;
				this.crlExtensions = new Extensions();
				this.crlExtensions.Decode(buffer, true, lenh.mValue);
				if((buffer.ByteCount - lensave != lenh.mValue) && (lenh.mValue != -9999)) {
					throw new Com.Objsys.Asn1.Runtime.Asn1InvalidLengthException();
				}
			}
		}

		public override int Encode(
				Com.Objsys.Asn1.Runtime.Asn1BerEncodeBuffer buffer,
				bool explicitTagging
			) {
			// Fields go in the reverse of decode order, and each header follows its contents,
			// matching a buffer filled from the back. thisUpdate, issuer and signature are written
			// without null checks.
			int encodeLength = 0, lenbytes;
			if(this.crlExtensions != null) {
				lenbytes = this.crlExtensions.Encode(buffer, true);
				// Wraps the encoded extensions in the [0] constructed header, using their byte
				// count as its length.
				lenbytes += buffer.EncodeTagAndLength(Com.Objsys.Asn1.Runtime.Asn1Tag.CTXT,
						Com.Objsys.Asn1.Runtime.Asn1Tag.CONS, 0, lenbytes);
				encodeLength += lenbytes;
			}
			if(this.revokedCertificates != null) {
				lenbytes = this.revokedCertificates.Encode(buffer, true);
				encodeLength += lenbytes;
			}
			if(this.nextUpdate != null) {
				lenbytes = this.nextUpdate.Encode(buffer, true);
				encodeLength += lenbytes;
			}
			lenbytes = this.thisUpdate.Encode(buffer, true);
			encodeLength += lenbytes;
			lenbytes = this.issuer.Encode(buffer, true);
			encodeLength += lenbytes;
			lenbytes = this.signature.Encode(buffer, true);
			encodeLength += lenbytes;
			if(this.version != null) {
				lenbytes = this.version.Encode(buffer, true);
				encodeLength += lenbytes;
			}
			if(explicitTagging) {
				encodeLength += buffer.EncodeTagAndLength(Com.Objsys.Asn1.Runtime.Asn1Tag.SEQUENCE
						, encodeLength);
			}
			return(encodeLength);
		}

		/// <summary>
		/// Writes the name line at _level, each non-null field at _level + 1, and a closing line at
		/// _level.
		/// </summary>
		public override void Print(System.IO.TextWriter _out, string _varName, int _level) {
			Indent(_out, _level);
			_out.WriteLine(_varName + ja.jd.A());
			if(this.version != null) {
				this.version.Print(_out, ja.jd.bc(), _level + 1);
			}
			if(this.signature != null) {
				this.signature.Print(_out, ja.jd.u(), _level + 1);
			}
			if(this.issuer != null) {
				this.issuer.Print(_out, ja.jd.bd(), _level + 1);
			}
			if(this.thisUpdate != null) {
				this.thisUpdate.Print(_out, ja.jd.bH(), _level + 1);
			}
			if(this.nextUpdate != null) {
				this.nextUpdate.Print(_out, ja.jd.bh(), _level + 1);
			}
			if(this.revokedCertificates != null) {
				this.revokedCertificates.Print(_out, ja.jd.bI(), _level + 1);
			}
			if(this.crlExtensions != null) {
				this.crlExtensions.Print(_out, ja.jd.bi(), _level + 1);
			}
			Indent(_out, _level);
			_out.WriteLine(ja.jd.b());
		}
	}
}
