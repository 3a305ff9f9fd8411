/*
 * Holds a list of 1 to 4 TeletexDomainDefinedAttribute items as a BER SEQUENCE OF. Decode reads
 * items until the SEQUENCE content runs out, and only then checks the count. Encode checks the
 * count first and writes the items from last to first. Equals and GetHashCode go over the items by
 * position, and Print prints each item under an indexed name.
 */
namespace tr.gov.galrebex.renvevik.esya.asn.x509 {
	public class TeletexDomainDefinedAttributes : Com.Objsys.Asn1.Runtime.Asn1Type {
		/// <summary>
		/// Null means no list. Encode calls Encode on every slot, so each slot must hold an item by
		/// then.
		/// </summary>
		public TeletexDomainDefinedAttribute?[]? elements;

		static TeletexDomainDefinedAttributes() {
			SetKey2(_ExplicitValues._rtkey
					);
		}

		public TeletexDomainDefinedAttributes() {
			this.elements = null;
		}

		/// <summary>
		/// Creates numRecords null slots that must be filled before Encode.
		/// </summary>
		public TeletexDomainDefinedAttributes(
				int numRecords
			) {
			this.elements = new TeletexDomainDefinedAttribute[numRecords];
		}

		public TeletexDomainDefinedAttributes(
				TeletexDomainDefinedAttribute[] elements_
			) {
			this.elements = elements_;
		}

		public int getLength() {
			return this.elements.Length;
		}

		public override bool Equals(object obj) {
			if(this == obj) {
				return(true);
			}
			if(!(obj is TeletexDomainDefinedAttributes)) {
				return(false);
			}
			// Two null arrays count as equal. Otherwise the lengths must match, and a null slot
			// matches only a null slot at the same index.
			TeletexDomainDefinedAttribute?[]? cmp = ((TeletexDomainDefinedAttributes)obj).elements;
			if(this.elements == null && cmp != null) {
				return false;
			}
			if(this.elements != null && cmp == null) {
				return false;
			}
			if(this.elements == null && cmp == null) {
				return true;
			}
			if(this.elements.Length != cmp.Length) {
				return false;
			}
			for(int i = 0; i < this.elements.Length; i++) {
				if(this.elements[i] == null && cmp[i] != null) {
					return false;
				}
                if (cmp[i] == null && this.elements[i] != null)
                {
                    return false;
                }
                if ((cmp[i] != null || this.elements[i] != null) &&
						!this.elements[i].Equals(cmp[i])) {
                    return false;
                }
			}
			return true;
		}

		/// <summary>
		/// Null slots are skipped, so [a, null] and [null, a] both hash to 31 + hash(a).
		/// </summary>
		public override int GetHashCode() {
			int result = 1;
			if(this.elements != null) {
				for(int i = 0; i < this.elements.Length; i++) {
					if(this.elements[i] != null) {
						result = 31 * result + this.elements[i].GetHashCode();
					}
				}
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
			System.Collections.ArrayList values = new System.Collections.ArrayList();
			Com.Objsys.Asn1.Runtime.Asn1BerDecodeContext context =
					new Com.Objsys.Asn1.Runtime.Asn1BerDecodeContext(buffer, decodeLength);
			TeletexDomainDefinedAttribute val;
			// lenh stays 0 because each item is decoded with explicit tagging and reads its own
			// SEQUENCE header.
			int lenh = 0;
			while(!context.Expired()) {
				val = new TeletexDomainDefinedAttribute();
				val.Decode(buffer, true, lenh);
				values.Add(val);
			}
			this.elements = new TeletexDomainDefinedAttribute[values.Count];
			Com.Objsys.Asn1.Runtime.Asn1Util.ToArray(values, this.elements);
			// The count is checked only after every item is decoded, so a five-item list is read
			// in full before the constraint error.
			if(this.elements.Length < 1 || this.elements.Length > 4) {
				throw new Com.Objsys.Asn1.Runtime.Asn1ConsVioException(ja.jd.h(),
						this.elements.Length);
			}
		}

		public override int Encode(
				Com.Objsys.Asn1.Runtime.Asn1BerEncodeBuffer buffer,
				bool explicitTagging
			) {
			int encodeLength = 0, lenbytes;
			if(this.elements.Length < 1 || this.elements.Length > 4) {
				throw new Com.Objsys.Asn1.Runtime.Asn1ConsVioException(ja.jd.h(),
						this.elements.Length);
			}
			// Writing the last item first makes the back-filled buffer hold the items in array
			// order.
			for(int i = this.elements.Length - 1; i >= 0; i--) {
				lenbytes = this.elements[i].Encode(buffer, true);
				encodeLength += lenbytes;
			}
			if(explicitTagging) {
				encodeLength += buffer.EncodeTagAndLength(Com.Objsys.Asn1.Runtime.Asn1Tag.SEQUENCE
						, encodeLength);
			}
			return(encodeLength);
		}

		public override void Print(System.IO.TextWriter _out, string _varName, int _level) {
			if(this.elements != null) {
				for(int i = 0; i < this.elements.Length; i++) {
					// Each item is printed at the same level, with no header line, under _varName
					// joined to ja.jd.I(), the index and ja.jd.i().
					string newVarName = _varName + ja.jd.I() + i + ja.jd.i();
					this.elements[i].Print(_out, newVarName, _level);
				}
			}
		}
	}
}
