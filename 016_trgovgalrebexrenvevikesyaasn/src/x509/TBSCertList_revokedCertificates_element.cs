/*
 * Holds one revoked-certificate entry: a serial INTEGER, a revocation time and optional entry
 * extensions. It converts the entry to and from BER. Decode clears the fields with Init, requires
 * the INTEGER and then the time, and takes extensions only when a SEQUENCE follows. Encode writes
 * the same parts back to front. Equals, GetHashCode and Print treat the three fields one by one,
 * in the same way as TBSCertList.
 */
namespace tr.gov.galrebex.renvevik.esya.asn.x509 {
	public class TBSCertList_revokedCertificates_element : Com.Objsys.Asn1.Runtime.Asn1Type {
		public Com.Objsys.Asn1.Runtime.Asn1BigInteger userCertificate;

		public Time revocationDate;

		/// <summary>
		/// Optional; null means no entry extensions are encoded.
		/// </summary>
		public Extensions? crlEntryExtensions;

		static TBSCertList_revokedCertificates_element() {
			SetKey2(_ExplicitValues._rtkey
					);
		}

		public TBSCertList_revokedCertificates_element() {
			this.Init();
		}

		public TBSCertList_revokedCertificates_element(
				Com.Objsys.Asn1.Runtime.Asn1BigInteger userCertificate_,
				Time revocationDate_,
				Extensions? crlEntryExtensions_
			) {
			this.userCertificate = userCertificate_;
			this.revocationDate = revocationDate_;
			this.crlEntryExtensions = crlEntryExtensions_;
		}

		/// <summary>
		/// Leaves crlEntryExtensions at its default null, so Encode writes only the serial and the
		/// date.
		/// </summary>
		public TBSCertList_revokedCertificates_element(
				Com.Objsys.Asn1.Runtime.Asn1BigInteger userCertificate_,
				Time revocationDate_
			) {
			this.userCertificate = userCertificate_;
			this.revocationDate = revocationDate_;
		}

		public void Init() {
			this.userCertificate = null;
			this.revocationDate = null;
			this.crlEntryExtensions = null;
		}

		public override bool Equals(object obj) {
			if(this == obj) {
				return(true);
			}
			if(!(obj is TBSCertList_revokedCertificates_element)) {
				return(false);
			}
			TBSCertList_revokedCertificates_element cmp =
					(TBSCertList_revokedCertificates_element)obj;
			if(this.userCertificate == null) {
				if(cmp.userCertificate != null) {
					return false;
				}
			} else if(!this.userCertificate.Equals(cmp.userCertificate)) {
				return false;
			}
			if(this.revocationDate == null) {
				if(cmp.revocationDate != null) {
					return false;
				}
			} else if(!this.revocationDate.Equals(cmp.revocationDate)) {
				return false;
			}
			if(this.crlEntryExtensions == null) {
				if(cmp.crlEntryExtensions != null) {
					return false;
				}
			} else if(!this.crlEntryExtensions.Equals(cmp.crlEntryExtensions)) {
				return false;
			}
			return true;
		}

		/// <summary>
		/// Serial hash 2 and date hash 3 with no extensions give 31 * (31 + 2) + 3 = 1026; null
		/// fields add nothing.
		/// </summary>
		public override int GetHashCode() {
			int result = 1;
			if(this.userCertificate != null) {
				result = 31 * result + this.userCertificate.GetHashCode();
			}
			if(this.revocationDate != null) {
				result = 31 * result + this.revocationDate.GetHashCode();
			}
			if(this.crlEntryExtensions != null) {
				result = 31 * result + this.crlEntryExtensions.GetHashCode();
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
			// Universal primitive tag 2 (INTEGER) must come first; any other leading tag raises
			// the missing-required error.
			if(context.MatchElemTag(0, 0, 2, lenh, false)) {
				this.userCertificate = new Com.Objsys.Asn1.Runtime.Asn1BigInteger();
				this.userCertificate.Decode(buffer, true, lenh.mValue);
			} else {
				throw new Com.Objsys.Asn1
						.Runtime.Asn1MissingRequiredException(buffer);
			}
			// The date must be UTCTime (23) or GeneralizedTime (24). An exhausted context or any
			// other tag counts as a missing date.
			if(!context.Expired()) {
				Com.Objsys.Asn1.Runtime.Asn1Tag tmpTag = buffer.PeekTag();
				if(tmpTag.Equals(0, 0, 23) || tmpTag.Equals(0, 0, 24)) {
					this.revocationDate = new Time();
					this.revocationDate.Decode(buffer, true, lenh.mValue);
				} else {
					throw new Com.Objsys.Asn1
							.Runtime.Asn1MissingRequiredException(buffer);
				}
			} else {
				throw new Com.Objsys.Asn1
						.Runtime.Asn1MissingRequiredException(buffer);
			}
			// Entry extensions are matched by a bare universal SEQUENCE tag, with no context
			// wrapper, unlike crlExtensions in TBSCertList. Without that tag the field stays null.
			if(context.MatchElemTag(0, Com.Objsys.Asn1.Runtime.Asn1Tag.CONS, 16, lenh, false)) {
				this.crlEntryExtensions = new Extensions();
				this.crlEntryExtensions.Decode(buffer, true, lenh.mValue);
			}
		}

		public override int Encode(
				Com.Objsys.Asn1.Runtime.Asn1BerEncodeBuffer buffer,
				bool explicitTagging
			) {
			// Extensions are written first because the buffer fills from the back. revocationDate
			// and userCertificate have no null checks, so both must be set.
			int encodeLength = 0, lenbytes;
			if(this.crlEntryExtensions != null) {
				lenbytes = this.crlEntryExtensions.Encode(buffer, true);
				encodeLength += lenbytes;
			}
			lenbytes = this.revocationDate.Encode(buffer, true);
			encodeLength += lenbytes;
			lenbytes = this.userCertificate.Encode(buffer, true);
			encodeLength += lenbytes;
			if(explicitTagging) {
				encodeLength += buffer.EncodeTagAndLength(Com.Objsys.Asn1.Runtime.Asn1Tag.SEQUENCE
						, encodeLength);
			}
			return(encodeLength);
		}

		/// <summary>
		/// Prints the name line, each present field one level deeper, then a closing line.
		/// </summary>
		public override void Print(System.IO.TextWriter _out, string _varName, int _level) {
			Indent(_out, _level);
			_out.WriteLine(_varName + ja.jd.A());
			if(this.userCertificate != null) {
				this.userCertificate.Print(_out, ja.jd.bJ(), _level + 1);
			}
			if(this.revocationDate != null) {
				this.revocationDate.Print(_out, ja.jd.bj(), _level + 1);
			}
			if(this.crlEntryExtensions != null) {
				this.crlEntryExtensions.Print(_out, ja.jd.bK(), _level + 1);
			}
			Indent(_out, _level);
			_out.WriteLine(ja.jd.b());
		}
	}
}
