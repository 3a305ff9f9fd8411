using System;
using System.IO;
using System.Collections;
using Com.Objsys.Asn1.Runtime;
using tr.gov.galrebex.renvevik.esya.asn.ess;
using tr.gov.galrebex.renvevik.esya.asn.crmf;
namespace tr.gov.galrebex.renvevik.esya.asn.attrcert{
/// <summary>
/// SEQUENCE OF Targets. A null elements array is skipped by Print, but Encode and getLength throw
/// on it.
/// </summary>
public class ProxyInfo : Asn1Type {

		public Targets[] elements;

		static ProxyInfo()
		{
			SetKey2(_attrcertValues._rtkey);
		}
		/**
		 * Constructor for the ProxyInfo class
		 */
		public ProxyInfo() {
			elements = null;
		}
		/**
		 * Constructor for the ProxyInfo class which sets the internal
		 * sequence array to the passed in size.
		 *
		 * @param numRecords  Size of internal sequence array.
		 */
		public ProxyInfo(int numRecords) {
			elements = new Targets[numRecords];
		}
		/**
		 * Constructor for the ProxyInfo class which sets the internal
		 * sequence array to the passed in array.
		 *
		 * @param elements_  Targets type.
		 */
		public ProxyInfo(Targets[] elements_) {
			elements = elements_;
		}
		public int getLength() {
			return elements.Length;
		}
		/// <summary>
		/// Reads Targets items until the enclosing length is used up. Empty content gives a
		/// zero-length array, never null.
		/// </summary>
		public override void Decode (Asn1BerDecodeBuffer buffer,
			bool explicitTagging, int implicitLength)
		{
			int llen = (explicitTagging) ?
				MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;
			ArrayList vList = new ArrayList();
			Asn1BerDecodeContext seqContext = new Asn1BerDecodeContext (buffer, llen);
			Targets typevar2;
			int seqcount = 0;
			while (!seqContext.Expired()) {
				typevar2 = new Targets();
				// Each item is matched with its own SEQUENCE tag, so the count passed as implicit
				// length does not size the item.
				typevar2.Decode (buffer, true, seqcount);
				vList.Add(typevar2);
			}
			elements = new Targets[vList.Count];
			Asn1Util.ToArray (vList, elements);
		} //Decode
		public override int Encode (Asn1BerEncodeBuffer buffer,
							bool explicitTagging) {
			int totalEncodedLen=0, i;

			// The encode buffer fills from the end, so items are encoded last to first to come out
			// in array order.
			for (i = elements.Length - 1; i >= 0; i--) {
			int encodedLen = elements[i].Encode(buffer, true);
			totalEncodedLen += encodedLen ;
			}
			if (explicitTagging) {
			totalEncodedLen += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalEncodedLen); }
			return (totalEncodedLen);
		} //Encode

		public override void Print (TextWriter _out, string _varName,
									int _level) {
			if (elements != null) {
				for (int i = 0; i < elements.Length; i++) {
					String s = _varName + "[" + i + "]";
					elements[i].Print (_out, s, _level);
				}
			}

			return;
		}
}
}
