using System;
using System.IO;
using System.Collections;
using Com.Objsys.Asn1.Runtime;
using tr.gov.galrebex.renvevik.esya.asn.ess;
using tr.gov.galrebex.renvevik.esya.asn.crmf;
namespace tr.gov.galrebex.renvevik.esya.asn.attrcert{
/// <summary>
/// SEQUENCE OF Target choices. Encode and getLength need a non-null elements array, while Print
/// skips a null one.
/// </summary>
public class Targets : Asn1Type {

		public Target[] elements;

		static Targets()
		{
			SetKey2(_attrcertValues._rtkey);
		}
		/**
		 * Constructor for the Targets class
		 */
		public Targets() {
			elements = null;
		}
		/**
		 * Constructor for the Targets class which sets the internal
		 * sequence array to the passed in size.
		 *
		 * @param numRecords  Size of internal sequence array.
		 */
		public Targets(int numRecords) {
			elements = new Target[numRecords];
		}
		/**
		 * Constructor for the Targets class which sets the internal
		 * sequence array to the passed in array.
		 *
		 * @param elements_  Target type.
		 */
		public Targets(Target[] elements_) {
			elements = elements_;
		}
		public int getLength() {
			return elements.Length;
		}
		/// <summary>
		/// Reads Target items until the enclosing length is used up. Empty content yields a
		/// zero-length array.
		/// </summary>
		public override void Decode (Asn1BerDecodeBuffer buffer,
			bool explicitTagging, int implicitLength)
		{
			int llen = (explicitTagging) ?
				MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;
			ArrayList vList = new ArrayList();
			Asn1BerDecodeContext seqContext = new Asn1BerDecodeContext (buffer, llen);
			Target typevar2;
			int seqcount = 0;
			while (!seqContext.Expired()) {
				typevar2 = new Target();
				// Target.Decode reads each item's context tag itself, so the count passed here
				// does not size the item.
				typevar2.Decode (buffer, true, seqcount);
				vList.Add(typevar2);
			}
			elements = new Target[vList.Count];
			Asn1Util.ToArray (vList, elements);
		} //Decode

		public override int Encode (Asn1BerEncodeBuffer buffer,
							bool explicitTagging) {
			int totalEncodedLen=0, i;
			// Encoded from the last item to the first because the buffer fills from the end, which
			// keeps array order in the output.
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
