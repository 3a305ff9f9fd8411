/*
 * Holds a SEQUENCE OF CertResponse as a plain array and converts it to and from BER. Decode
 * collects elements until the enclosing length is used up and then copies them into a new array.
 * Encode walks the array backwards, so the first element ends up first in the output.
 */
namespace tr.gov.galrebex.renvevik.esya.asn.cmp
{
	//
	// This type implements an ASN.1 SEQUENCE OF type.
	//
	public class _SeqOfCertResponse : Com.Objsys.Asn1.Runtime.Asn1Type {

		public CertResponse[] elements;

		/*
		 * Initialize run-time key.
		 */
		static _SeqOfCertResponse() {
			SetKey2(_cmpValues._rtkey);
		}

		public _SeqOfCertResponse () {
			elements = null;
		}

		/// <summary>
		/// Creates numRecords null slots, and each one must be filled before Encode.
		/// </summary>
		public _SeqOfCertResponse (int numRecords) {
			elements = new CertResponse[numRecords];
		}

		public _SeqOfCertResponse (CertResponse[] elements_) {
			elements = elements_;
		}

		/// <summary>
		/// Fails on a null array, as left by the parameterless constructor.
		/// </summary>
		public int getLength () {
			return elements.Length;
		}

		public override void Decode (Com.Objsys.Asn1.Runtime.Asn1BerDecodeBuffer buffer, bool	explicitTagging, int implicitLength) {

			// look for tag only if explicit tagging

			int len = explicitTagging ? MatchTag(buffer, Com.Objsys.Asn1.Runtime.Asn1Tag.SEQUENCE) : implicitLength; 

			System.Collections.ArrayList values = new System.Collections.ArrayList();
			Com.Objsys.Asn1.Runtime.Asn1BerDecodeContext lcontext = new Com.Objsys.Asn1.Runtime.Asn1BerDecodeContext (buffer, len);

			CertResponse element;
			int i = 0;
			// An empty sequence gives a zero-length array rather than null.
			while (!lcontext.Expired())
			{
				element = new CertResponse ();

				element.Decode (buffer, true, i);

				values.Add(element);
			}
			elements = new CertResponse [values.Count];

			System.Collections.ArrayList tempAux = values;
			object[] tempAuxArray = elements;
			Com.Objsys.Asn1.Runtime.Asn1Util.ToArray(tempAux , tempAuxArray);
		}

		public override int Encode (Com.Objsys.Asn1.Runtime.Asn1BerEncodeBuffer buffer, bool explicitTagging)	{

			int bytesEncoded = 0;

			for (int i = elements.Length-1; i >= 0; i--)
			{
				int length = elements[i].Encode(buffer, true);
				bytesEncoded += length;
			}
			if (explicitTagging) {
				bytesEncoded += buffer.EncodeTagAndLength(
					Com.Objsys.Asn1.Runtime.Asn1Tag.SEQUENCE,
					bytesEncoded
					);
			}
			return bytesEncoded;
		}

		public override void Print (System.IO.TextWriter _out, string _varName, int _level) {
			if (elements != null) {
				for (int i = 0; i < elements.Length; i++) {
					// Each element is printed under an indexed name, e.g. x[0] and x[1], at the
					// same level and without enclosing braces.
					string lvarName = _varName + "[" + i.ToString() + "]";
					elements[i].Print( _out, lvarName, _level);
				}
			}
		}
	}
}
