/*
 * Supplies object identifiers for CMS and ETSI 101733 attributes as integer arc arrays, plus eight
 * sequence-of wrapper types. Each wrapper BER-decodes, encodes and prints an array of one element
 * type. Each wrapper's static constructor passes the _rtkey array of one value class to
 * Asn1Type.SetKey2 before the class is first used. Decode reads a SEQUENCE header, or takes a
 * length from the caller, and then decodes elements until that length is used up. Encode writes
 * the elements last to first, then the header, and returns the byte count.
 */
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.cms
{
	//
	//	Compiler set to generate outer type definitions in order to
	//	provide debugging support.
	//
	
	using System;
	using System.IO;
	using Com.Objsys.Asn1.Runtime;
	
	/// <summary>
	/// Static arcs for CMS content types and signed attributes. Instances carry no state, so no
	/// object is needed to reach them. Every user shares each array, and readonly fixes only the
	/// reference, so code must not change the arcs in place.
	/// </summary>
	public class _cmsValues {
		/**
		* Default constructor.
		*/
		public _cmsValues ()
		{
		}

		/// <summary>
		/// Prefix of id_ri_ocsp_response, which is these eight arcs followed by a final 2.
		/// </summary>
		public static readonly int[] id_ri = {1, 3, 6, 1, 5, 5, 7, 16};
		public static readonly int[] id_ri_ocsp_response = {1, 3, 6, 1, 5, 5, 7, 16, 2};
		public static readonly int[] id_ct_contentInfo = {1, 2, 840, 113549, 1, 9, 16, 1, 6};
		public static readonly int[] id_data = {1, 2, 840, 113549, 1, 7, 1};
		/// <summary>
		/// The content types id_data through id_encryptedData share six arcs and differ only in
		/// their last arc: 1, 2, 3, 5 and 6.
		/// </summary>
		public static readonly int[] id_signedData = {1, 2, 840, 113549, 1, 7, 2};
		public static readonly int[] id_envelopedData = {1, 2, 840, 113549, 1, 7, 3};
		public static readonly int[] id_digestedData = {1, 2, 840, 113549, 1, 7, 5};
		public static readonly int[] id_encryptedData = {1, 2, 840, 113549, 1, 7, 6};
		public static readonly int[] id_ct_authData = {1, 2, 840, 113549, 1, 9, 16, 1, 2};
		public static readonly int[] id_ct_authEnvelopedData = {1, 2, 840, 113549, 1, 9, 16, 1, 23};
		public static readonly int[] id_contentType = {1, 2, 840, 113549, 1, 9, 3};
		public static readonly int[] id_messageDigest = {1, 2, 840, 113549, 1, 9, 4};
		public static readonly int[] id_signingTime = {1, 2, 840, 113549, 1, 9, 5};
		public static readonly int[] id_countersignature = {1, 2, 840, 113549, 1, 9, 6};
		/// <summary>
		/// Same arcs as _etsi101733Values.id_aa_signatureTimeStampToken, so an arc-by-arc
		/// comparison treats the two as one identifier.
		/// </summary>
		public static readonly int[] id_timeStamp = {1, 2, 840, 113549, 1, 9, 16, 2, 14};
		/// <summary>
		/// id_aa is the eight-arc prefix of id_timeStamp, id_aa_encrypKeyPref and both
		/// signing-certificate identifiers, each of which adds one more arc.
		/// </summary>
		public static readonly int[] id_aa = {1, 2, 840, 113549, 1, 9, 16, 2};
		public static readonly int[] smimeCapabilities = {1, 2, 840, 113549, 1, 9, 15};
		public static readonly int[] id_aa_encrypKeyPref = {1, 2, 840, 113549, 1, 9, 16, 2, 11};
		public static readonly int[] id_aa_signingCertificate = {1, 2, 840, 113549, 1, 9, 16, 2, 12};
		public static readonly int[] id_aa_signingCertificateV2 = {1, 2, 840, 113549, 1, 9, 16, 2, 47};
		public static readonly int[] id_sha256 = {2, 16, 840, 1, 101, 3, 4, 2, 1};

		// runtime key placeholder
		public static readonly byte[] _rtkey = new byte[64];

	}
	
	/// <summary>
	/// Holds only a 64-byte _rtkey array. None of the wrappers here pass it to SetKey2; they use
	/// the _cmsValues or _etsi101733Values array instead.
	/// </summary>
	public class _dercmsValues {
		/**
		* Default constructor.
		*/
		public _dercmsValues ()
		{
		}

		// runtime key placeholder
		public static readonly byte[] _rtkey = new byte[64];

	}
	
	/// <summary>
	/// Arcs for ETSI 101733 signature attributes, policy qualifiers and commitment types. Its
	/// _rtkey is the array that six of the eight wrappers below hand to SetKey2.
	/// </summary>
	public class _etsi101733Values {
		/**
		* Default constructor.
		*/
		public _etsi101733Values ()
		{
		}

		public static readonly int[] id_aa_ets_otherSigCert = {1, 2, 840, 113549, 1, 9, 16, 2, 19};
		public static readonly int[] id_aa_ets_sigPolicyId = {1, 2, 840, 113549, 1, 9, 16, 2, 15};
		public static readonly int[] id_spq_ets_uri = {1, 2, 840, 113549, 1, 9, 16, 5, 1};
		public static readonly int[] id_spq_ets_unotice = {1, 2, 840, 113549, 1, 9, 16, 5, 2};
		public static readonly int[] id_aa_ets_contentTimestamp = {1, 2, 840, 113549, 1, 9, 16, 2, 20};
		/// <summary>
		/// Unlike most values in this class, this one and the archiveTimestampV3, ATSHashIndex and
		/// longTermValidation values have six arcs beginning 0, 4, 0, 1733 and differ only in their
		/// last arc.
		/// </summary>
		public static readonly int[] id_aa_ets_mimeType = {0, 4, 0, 1733, 2, 1};
		/// <summary>
		/// Duplicates the arcs of _cmsValues.id_timeStamp.
		/// </summary>
		public static readonly int[] id_aa_signatureTimeStampToken = {1, 2, 840, 113549, 1, 9, 16, 2, 14};
		public static readonly int[] id_aa_ets_certificateRefs = {1, 2, 840, 113549, 1, 9, 16, 2, 21};
		public static readonly int[] id_aa_ets_revocationRefs = {1, 2, 840, 113549, 1, 9, 16, 2, 22};
		public static readonly int[] id_aa_ets_certValues = {1, 2, 840, 113549, 1, 9, 16, 2, 23};
		public static readonly int[] id_aa_ets_revocationValues = {1, 2, 840, 113549, 1, 9, 16, 2, 24};
		public static readonly int[] id_aa_ets_escTimeStamp = {1, 2, 840, 113549, 1, 9, 16, 2, 25};
		public static readonly int[] id_aa_ets_certCRLTimestamp = {1, 2, 840, 113549, 1, 9, 16, 2, 26};
		public static readonly int[] id_aa_ets_archiveTimestamp = {1, 2, 840, 113549, 1, 9, 16, 2, 27};
		public static readonly int[] id_aa_ets_archiveTimestampV3 = {0, 4, 0, 1733, 2, 4};
		public static readonly int[] id_aa_ATSHashIndex = {0, 4, 0, 1733, 2, 5};
		public static readonly int[] id_aa_ets_longTermValidation = {0, 4, 0, 1733, 2, 2};
		public static readonly int[] id_aa_er_internal = {1, 2, 840, 113549, 1, 9, 16, 2, 49};
		public static readonly int[] id_aa_er_external = {1, 2, 840, 113549, 1, 9, 16, 2, 50};
		public static readonly int[] id_aa_ets_attrCertificateRefs = {1, 2, 840, 113549, 1, 9, 16, 2, 44};
		public static readonly int[] id_aa_ets_attrRevocationRefs = {1, 2, 840, 113549, 1, 9, 16, 2, 45};
		public static readonly int[] id_aa_contentIdentifier = {1, 2, 840, 113549, 1, 9, 16, 2, 7};
		public static readonly int[] id_aa_contentReference = {1, 2, 840, 113549, 1, 9, 16, 2, 10};
		public static readonly int[] id_aa_contentHint = {1, 2, 840, 113549, 1, 9, 16, 2, 4};
		/// <summary>
		/// The six id_cti_ets_* values share eight arcs and differ by a last arc of 1 through 6.
		/// </summary>
		public static readonly int[] id_cti_ets_proofOfOrigin = {1, 2, 840, 113549, 1, 9, 16, 6, 1};
		public static readonly int[] id_cti_ets_proofOfReceipt = {1, 2, 840, 113549, 1, 9, 16, 6, 2};
		public static readonly int[] id_cti_ets_proofOfDelivery = {1, 2, 840, 113549, 1, 9, 16, 6, 3};
		public static readonly int[] id_cti_ets_proofOfSender = {1, 2, 840, 113549, 1, 9, 16, 6, 4};
		public static readonly int[] id_cti_ets_proofOfApproval = {1, 2, 840, 113549, 1, 9, 16, 6, 5};
		public static readonly int[] id_cti_ets_proofOfCreation = {1, 2, 840, 113549, 1, 9, 16, 6, 6};
		public static readonly int[] id_aa_ets_commitmentType = {1, 2, 840, 113549, 1, 9, 16, 2, 16};
		public static readonly int[] id_aa_ets_signerLocation = {1, 2, 840, 113549, 1, 9, 16, 2, 17};
		public static readonly int[] id_aa_ets_signerAttr = {1, 2, 840, 113549, 1, 9, 16, 2, 18};

		// runtime key placeholder
		public static readonly byte[] _rtkey = new byte[64];

	}
	
	/// <summary>
	/// Sequence of x509 AlgorithmIdentifier values. The elements field is null until a constructor
	/// or Decode sets it.
	/// </summary>
	public class _SeqOfAlgorithmIdentifier : Asn1Type {
    
		/// <summary>
		/// C# runs this static constructor once, before the first instance is made or a static
		/// member is read, so SetKey2 has already been called by the time Decode or Encode runs.
		/// </summary>
		static _SeqOfAlgorithmIdentifier() {
			Com.Objsys.Asn1.Runtime.Asn1Type.SetKey2(_etsi101733Values._rtkey);
		}
	
		public _SeqOfAlgorithmIdentifier() {
            elements = null;
        }
        /// <summary>
        /// Creates numRecords empty slots. Every slot must be filled before Encode, which calls
        /// Encode on each entry.
        /// </summary>
        public _SeqOfAlgorithmIdentifier(int numRecords) {
            elements = new tr.gov.galrebex.renvevik.esya.asn.x509.AlgorithmIdentifier[numRecords];
        }

        /// <summary>
        /// Stores the caller's array itself, not a copy, so later changes to that array show in
        /// this object.
        /// </summary>
        public _SeqOfAlgorithmIdentifier(tr.gov.galrebex.renvevik.esya.asn.x509.AlgorithmIdentifier[] elements_) {
            elements = elements_;
        }
		
		/// <summary>
		/// Reads elements.Length directly, so it throws NullReferenceException after the default
		/// constructor until elements is assigned.
		/// </summary>
		public int getLength() { return elements.Length; }

        public tr.gov.galrebex.renvevik.esya.asn.x509.AlgorithmIdentifier[] elements;
		
		/// <summary>
		/// Reads a SEQUENCE OF AlgorithmIdentifier and replaces elements with a new array. With
		/// explicitTagging the SEQUENCE tag is matched first and its length bounds the contents;
		/// otherwise implicitLength is taken as the content length.
		/// </summary>
		public override void Decode
			(Asn1BerDecodeBuffer buffer,
			bool explicitTagging,
			int implicitLength)
		{
			int decLen = explicitTagging ?
				MatchTag (buffer, Asn1Tag.SEQUENCE) : implicitLength;
			
			/* decode set-of/sequence-of contents (sequence of components) */
			System.Collections.ArrayList elemList = new System.Collections.ArrayList ();
			// The context tracks how much of decLen has been consumed, so the loop stops at the
			// end of this sequence and leaves any data after it in the buffer.
			Asn1BerDecodeContext dc1 =
				new Asn1BerDecodeContext (buffer, decLen);
			tr.gov.galrebex.renvevik.esya.asn.x509.AlgorithmIdentifier elem1;
			int eoc_index = 0;
			// Zero-length contents skip the loop and leave elements as an empty array, not null.
			while (!dc1.Expired ()) {			
				elem1 = new tr.gov.galrebex.renvevik.esya.asn.x509.AlgorithmIdentifier ();
				// Each element is decoded with its own tag (explicitTagging true), and eoc_index,
				// which stays 0, is passed as the implicit length.
				elem1.Decode (buffer, true, eoc_index);
				elemList.Add (elem1);
			}
			// The array is sized to the decoded count and filled from the list in decode order. If
			// an element decode throws, this line is never reached and the previous elements array
			// is kept.
			elements = new tr.gov.galrebex.renvevik.esya.asn.x509.AlgorithmIdentifier[elemList.Count];
			Asn1Util.ToArray 
				((System.Collections.ICollection)elemList, 
				(object[])elements);
		}
		
		/// <summary>
		/// Returns the number of bytes written: the sum of the element encodings plus, with
		/// explicitTagging, the SEQUENCE tag and length.
		/// </summary>
		public override int Encode
			(Asn1BerEncodeBuffer buffer,
			bool explicitTagging)
		{
			int totLen = 0;
			
			/* encode set-of/sequence-of contents */
			int i1, elemLen;
			// Walking from the last index down, then writing the header, fits a buffer filled back
			// to front. The output then holds the header first and the elements in array order.
			// The header also needs totLen, which is only known once every element is written.
			for (i1 = elements.Length - 1; i1 >= 0; i1--) {
				elemLen = elements[i1].Encode (buffer, true);
				totLen += elemLen;			
			}
			
			/* encode sequence header [implicit definite form] */
			if (explicitTagging) {
				// Example: two elements of 5 and 7 bytes give totLen 12. A SEQUENCE tag plus a
				// short-form length of 12 adds 2 bytes, so 14 is returned. Without explicitTagging
				// 12 is returned and the caller writes the tag.
				totLen += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totLen);
			}
			
			return totLen;
		}
		//
		//	Print method to dump data in ASN.1 value notation.
		//
		public override void Print(TextWriter _out, string _varName, int _level) {
			{
				// A null elements prints nothing. Each element prints under the name _varName[i]
				// (for a name "algs", that is "algs[0]", "algs[1]") at the same indent level as
				// the sequence.
				if (elements != null) {
					for (int i = 0; i < elements.Length; i++) {
						String varName = _varName + '[' + i + ']';
						this.elements[i].Print(_out, varName, _level);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Sequence of ocsp BasicOCSPResponse values, built with the same decode, encode and print
	/// steps as the AlgorithmIdentifier wrapper.
	/// </summary>
	public class _SeqOfBasicOCSPResponse : Asn1Type {
    
		/// <summary>
		/// Hands SetKey2 the same _etsi101733Values._rtkey array as the AlgorithmIdentifier
		/// wrapper, once before first use.
		/// </summary>
		static _SeqOfBasicOCSPResponse() {
			Com.Objsys.Asn1.Runtime.Asn1Type.SetKey2(_etsi101733Values._rtkey);
		}
	
		public _SeqOfBasicOCSPResponse() {
            elements = null;
        }
        public _SeqOfBasicOCSPResponse(int numRecords) {
            elements = new tr.gov.galrebex.renvevik.esya.asn.ocsp.BasicOCSPResponse[numRecords];
        }

        /// <summary>
        /// Keeps a reference to elements_; no copy is made.
        /// </summary>
        public _SeqOfBasicOCSPResponse(tr.gov.galrebex.renvevik.esya.asn.ocsp.BasicOCSPResponse[] elements_) {
            elements = elements_;
        }
		
		public int getLength() { return elements.Length; }

        public tr.gov.galrebex.renvevik.esya.asn.ocsp.BasicOCSPResponse[] elements;
		
		/// <summary>
		/// Decodes responses one after another until decLen is used up. elements is replaced only
		/// after the whole loop succeeds.
		/// </summary>
		public override void Decode
			(Asn1BerDecodeBuffer buffer,
			bool explicitTagging,
			int implicitLength)
		{
			int decLen = explicitTagging ?
				MatchTag (buffer, Asn1Tag.SEQUENCE) : implicitLength;
			
			/* decode set-of/sequence-of contents (sequence of components) */
			System.Collections.ArrayList elemList = new System.Collections.ArrayList ();
			Asn1BerDecodeContext dc1 =
				new Asn1BerDecodeContext (buffer, decLen);
			tr.gov.galrebex.renvevik.esya.asn.ocsp.BasicOCSPResponse elem1;
			int eoc_index = 0;
			while (!dc1.Expired ()) {			
				elem1 = new tr.gov.galrebex.renvevik.esya.asn.ocsp.BasicOCSPResponse ();
				elem1.Decode (buffer, true, eoc_index);
				elemList.Add (elem1);
			}
			elements = new tr.gov.galrebex.renvevik.esya.asn.ocsp.BasicOCSPResponse[elemList.Count];
			Asn1Util.ToArray 
				((System.Collections.ICollection)elemList, 
				(object[])elements);
		}
		
		public override int Encode
			(Asn1BerEncodeBuffer buffer,
			bool explicitTagging)
		{
			int totLen = 0;
			
			/* encode set-of/sequence-of contents */
			int i1, elemLen;
			// Encoded last to first, so the responses come out in array order when the buffer is
			// read from its start.
			for (i1 = elements.Length - 1; i1 >= 0; i1--) {
				elemLen = elements[i1].Encode (buffer, true);
				totLen += elemLen;			
			}
			
			/* encode sequence header [implicit definite form] */
			if (explicitTagging) {
				// The header is added only with explicitTagging; a caller using implicit tagging
				// gets the content length alone and must add its own tag.
				totLen += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totLen);
			}
			
			return totLen;
		}
		//
		//	Print method to dump data in ASN.1 value notation.
		//
		public override void Print(TextWriter _out, string _varName, int _level) {
			{
				// Prints nothing when elements is null; otherwise each response prints as
				// _varName[i].
				if (elements != null) {
					for (int i = 0; i < elements.Length; i++) {
						String varName = _varName + '[' + i + ']';
						this.elements[i].Print(_out, varName, _level);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Sequence of x509 CertificateList values, with the same layout and coding steps as the
	/// wrappers above.
	/// </summary>
	public class _SeqOfCertificateList : Asn1Type {
    
		/// <summary>
		/// Uses the _etsi101733Values._rtkey array for SetKey2.
		/// </summary>
		static _SeqOfCertificateList() {
			Com.Objsys.Asn1.Runtime.Asn1Type.SetKey2(_etsi101733Values._rtkey);
		}
	
		public _SeqOfCertificateList() {
            elements = null;
        }
        public _SeqOfCertificateList(int numRecords) {
            elements = new tr.gov.galrebex.renvevik.esya.asn.x509.CertificateList[numRecords];
        }

        public _SeqOfCertificateList(tr.gov.galrebex.renvevik.esya.asn.x509.CertificateList[] elements_) {
            elements = elements_;
        }
		
		public int getLength() { return elements.Length; }

        public tr.gov.galrebex.renvevik.esya.asn.x509.CertificateList[] elements;
		
		public override void Decode
			(Asn1BerDecodeBuffer buffer,
			bool explicitTagging,
			int implicitLength)
		{
			// Without explicitTagging, the length comes only from implicitLength and no tag is
			// read here.
			int decLen = explicitTagging ?
				MatchTag (buffer, Asn1Tag.SEQUENCE) : implicitLength;
			
			/* decode set-of/sequence-of contents (sequence of components) */
			System.Collections.ArrayList elemList = new System.Collections.ArrayList ();
			Asn1BerDecodeContext dc1 =
				new Asn1BerDecodeContext (buffer, decLen);
			tr.gov.galrebex.renvevik.esya.asn.x509.CertificateList elem1;
			int eoc_index = 0;
			// Lists are decoded until the context built from decLen expires; a sequence with no
			// contents yields an empty array.
			while (!dc1.Expired ()) {			
				elem1 = new tr.gov.galrebex.renvevik.esya.asn.x509.CertificateList ();
				elem1.Decode (buffer, true, eoc_index);
				elemList.Add (elem1);
			}
			elements = new tr.gov.galrebex.renvevik.esya.asn.x509.CertificateList[elemList.Count];
			Asn1Util.ToArray 
				((System.Collections.ICollection)elemList, 
				(object[])elements);
		}
		
		public override int Encode
			(Asn1BerEncodeBuffer buffer,
			bool explicitTagging)
		{
			int totLen = 0;
			
			/* encode set-of/sequence-of contents */
			int i1, elemLen;
			// A null entry anywhere in elements throws on its Encode call, so each slot made by
			// the numRecords constructor must be set first.
			for (i1 = elements.Length - 1; i1 >= 0; i1--) {
				elemLen = elements[i1].Encode (buffer, true);
				totLen += elemLen;			
			}
			
			/* encode sequence header [implicit definite form] */
			if (explicitTagging) {
				// Adds the SEQUENCE tag and length around the summed list encodings.
				totLen += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totLen);
			}
			
			return totLen;
		}
		//
		//	Print method to dump data in ASN.1 value notation.
		//
		public override void Print(TextWriter _out, string _varName, int _level) {
			{
				if (elements != null) {
					for (int i = 0; i < elements.Length; i++) {
						String varName = _varName + '[' + i + ']';
						this.elements[i].Print(_out, varName, _level);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Sequence of CrlValidatedID values from this namespace, coded like the wrappers above.
	/// </summary>
	public class _SeqOfCrlValidatedID : Asn1Type {
    
		static _SeqOfCrlValidatedID() {
			Com.Objsys.Asn1.Runtime.Asn1Type.SetKey2(_etsi101733Values._rtkey);
		}
	
		public _SeqOfCrlValidatedID() {
            elements = null;
        }
        public _SeqOfCrlValidatedID(int numRecords) {
            elements = new CrlValidatedID[numRecords];
        }

        public _SeqOfCrlValidatedID(CrlValidatedID[] elements_) {
            elements = elements_;
        }
		
		public int getLength() { return elements.Length; }

        public CrlValidatedID[] elements;
		
		public override void Decode
			(Asn1BerDecodeBuffer buffer,
			bool explicitTagging,
			int implicitLength)
		{
			// Takes the content length from the matched SEQUENCE tag, or from the caller when
			// tagging is implicit.
			int decLen = explicitTagging ?
				MatchTag (buffer, Asn1Tag.SEQUENCE) : implicitLength;
			
			/* decode set-of/sequence-of contents (sequence of components) */
			System.Collections.ArrayList elemList = new System.Collections.ArrayList ();
			Asn1BerDecodeContext dc1 =
				new Asn1BerDecodeContext (buffer, decLen);
			CrlValidatedID elem1;
			int eoc_index = 0;
			while (!dc1.Expired ()) {			
				elem1 = new CrlValidatedID ();
				elem1.Decode (buffer, true, eoc_index);
				elemList.Add (elem1);
			}
			// Replaces any earlier elements array only once every entry has decoded.
			elements = new CrlValidatedID[elemList.Count];
			Asn1Util.ToArray 
				((System.Collections.ICollection)elemList, 
				(object[])elements);
		}
		
		public override int Encode
			(Asn1BerEncodeBuffer buffer,
			bool explicitTagging)
		{
			int totLen = 0;
			
			/* encode set-of/sequence-of contents */
			int i1, elemLen;
			// Sums each entry's byte count in reverse index order; the total feeds the header
			// length below.
			for (i1 = elements.Length - 1; i1 >= 0; i1--) {
				elemLen = elements[i1].Encode (buffer, true);
				totLen += elemLen;			
			}
			
			/* encode sequence header [implicit definite form] */
			if (explicitTagging) {
				totLen += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totLen);
			}
			
			return totLen;
		}
		//
		//	Print method to dump data in ASN.1 value notation.
		//
		public override void Print(TextWriter _out, string _varName, int _level) {
			{
				if (elements != null) {
					for (int i = 0; i < elements.Length; i++) {
						String varName = _varName + '[' + i + ']';
						this.elements[i].Print(_out, varName, _level);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Sequence of ESSCertID values. Unlike the etsi-keyed wrappers, it passes _cmsValues._rtkey to
	/// SetKey2, and its Decode also consumes an end-of-contents tag.
	/// </summary>
	public class _SeqOfESSCertID : Asn1Type {
    
		static _SeqOfESSCertID() {
			Com.Objsys.Asn1.Runtime.Asn1Type.SetKey2(_cmsValues._rtkey);
		}
	
		public _SeqOfESSCertID() {
            elements = null;
        }
        public _SeqOfESSCertID(int numRecords) {
            elements = new ESSCertID[numRecords];
        }

        public _SeqOfESSCertID(ESSCertID[] elements_) {
            elements = elements_;
        }
		
		public int getLength() { return elements.Length; }

        public ESSCertID[] elements;
		
		public override void Decode
			(Asn1BerDecodeBuffer buffer,
			bool explicitTagging,
			int implicitLength)
		{
			// decLen is the value MatchTag returns here and is checked again after the loop.
			int decLen = explicitTagging ?
				MatchTag (buffer, Asn1Tag.SEQUENCE) : implicitLength;
			
			/* decode set-of/sequence-of contents (sequence of components) */
			System.Collections.ArrayList elemList = new System.Collections.ArrayList ();
			Asn1BerDecodeContext dc1 =
				new Asn1BerDecodeContext (buffer, decLen);
			ESSCertID elem1;
			int eoc_index = 0;
			while (!dc1.Expired ()) {			
				elem1 = new ESSCertID ();
				elem1.Decode (buffer, true, eoc_index);
				elemList.Add (elem1);
			}
			elements = new ESSCertID[elemList.Count];
			Asn1Util.ToArray 
				((System.Collections.ICollection)elemList, 
				(object[])elements);
			// When this method matched the outer tag and MatchTag returned -9999, the contents are
			// followed by an end-of-contents tag. That tag is matched here so the buffer is left
			// just past this sequence. With implicit tagging, decLen is the caller's value and
			// this step is skipped.
			if (explicitTagging && decLen == -9999) {
				/* decode end-of-contents octets */
				MatchTag (buffer, Asn1Tag.EOC);
			}
		}
		
		public override int Encode
			(Asn1BerEncodeBuffer buffer,
			bool explicitTagging)
		{
			int totLen = 0;
			
			/* encode set-of/sequence-of contents */
			int i1, elemLen;
			// Encodes entries last to first, so they keep array order in the output.
			for (i1 = elements.Length - 1; i1 >= 0; i1--) {
				elemLen = elements[i1].Encode (buffer, true);
				totLen += elemLen;			
			}
			
			/* encode sequence header [implicit definite form] */
			if (explicitTagging) {
				totLen += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totLen);
			}
			
			return totLen;
		}
		//
		//	Print method to dump data in ASN.1 value notation.
		//
		public override void Print(TextWriter _out, string _varName, int _level) {
			{
				if (elements != null) {
					for (int i = 0; i < elements.Length; i++) {
						String varName = _varName + '[' + i + ']';
						this.elements[i].Print(_out, varName, _level);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Sequence of ESSCertIDv2 values, handled exactly like _SeqOfESSCertID, including the
	/// _cmsValues key and the end-of-contents step.
	/// </summary>
	public class _SeqOfESSCertIDv2 : Asn1Type {
    
		static _SeqOfESSCertIDv2() {
			Com.Objsys.Asn1.Runtime.Asn1Type.SetKey2(_cmsValues._rtkey);
		}
	
		public _SeqOfESSCertIDv2() {
            elements = null;
        }
        public _SeqOfESSCertIDv2(int numRecords) {
            elements = new ESSCertIDv2[numRecords];
        }

        public _SeqOfESSCertIDv2(ESSCertIDv2[] elements_) {
            elements = elements_;
        }
		
		public int getLength() { return elements.Length; }

        public ESSCertIDv2[] elements;
		
		public override void Decode
			(Asn1BerDecodeBuffer buffer,
			bool explicitTagging,
			int implicitLength)
		{
			// The returned length drives both the decode context and the end-of-contents check
			// below.
			int decLen = explicitTagging ?
				MatchTag (buffer, Asn1Tag.SEQUENCE) : implicitLength;
			
			/* decode set-of/sequence-of contents (sequence of components) */
			System.Collections.ArrayList elemList = new System.Collections.ArrayList ();
			Asn1BerDecodeContext dc1 =
				new Asn1BerDecodeContext (buffer, decLen);
			ESSCertIDv2 elem1;
			int eoc_index = 0;
			while (!dc1.Expired ()) {			
				elem1 = new ESSCertIDv2 ();
				elem1.Decode (buffer, true, eoc_index);
				elemList.Add (elem1);
			}
			elements = new ESSCertIDv2[elemList.Count];
			Asn1Util.ToArray 
				((System.Collections.ICollection)elemList, 
				(object[])elements);
			// Matches the closing end-of-contents tag only when the outer tag was read here and
			// MatchTag returned -9999.
			if (explicitTagging && decLen == -9999) {
				/* decode end-of-contents octets */
				MatchTag (buffer, Asn1Tag.EOC);
			}
		}
		
		public override int Encode
			(Asn1BerEncodeBuffer buffer,
			bool explicitTagging)
		{
			int totLen = 0;
			
			/* encode set-of/sequence-of contents */
			int i1, elemLen;
			for (i1 = elements.Length - 1; i1 >= 0; i1--) {
				elemLen = elements[i1].Encode (buffer, true);
				totLen += elemLen;			
			}
			
			/* encode sequence header [implicit definite form] */
			if (explicitTagging) {
				// Example: one 20-byte entry gives totLen 20, and the tag and short-form length
				// bring the result to 22.
				totLen += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totLen);
			}
			
			return totLen;
		}
		//
		//	Print method to dump data in ASN.1 value notation.
		//
		public override void Print(TextWriter _out, string _varName, int _level) {
			{
				if (elements != null) {
					for (int i = 0; i < elements.Length; i++) {
						String varName = _varName + '[' + i + ']';
						this.elements[i].Print(_out, varName, _level);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Sequence of OcspResponsesID values from this namespace, keyed with _etsi101733Values._rtkey.
	/// </summary>
	public class _SeqOfOcspResponsesID : Asn1Type {
    
		static _SeqOfOcspResponsesID() {
			Com.Objsys.Asn1.Runtime.Asn1Type.SetKey2(_etsi101733Values._rtkey);
		}
	
		public _SeqOfOcspResponsesID() {
            elements = null;
        }
        public _SeqOfOcspResponsesID(int numRecords) {
            elements = new OcspResponsesID[numRecords];
        }

        /// <summary>
        /// Shares the passed array with the caller.
        /// </summary>
        public _SeqOfOcspResponsesID(OcspResponsesID[] elements_) {
            elements = elements_;
        }
		
		public int getLength() { return elements.Length; }

        public OcspResponsesID[] elements;
		
		public override void Decode
			(Asn1BerDecodeBuffer buffer,
			bool explicitTagging,
			int implicitLength)
		{
			int decLen = explicitTagging ?
				MatchTag (buffer, Asn1Tag.SEQUENCE) : implicitLength;
			
			/* decode set-of/sequence-of contents (sequence of components) */
			System.Collections.ArrayList elemList = new System.Collections.ArrayList ();
			Asn1BerDecodeContext dc1 =
				new Asn1BerDecodeContext (buffer, decLen);
			OcspResponsesID elem1;
			int eoc_index = 0;
			// Decodes one OcspResponsesID per pass until decLen bytes are consumed.
			while (!dc1.Expired ()) {			
				elem1 = new OcspResponsesID ();
				elem1.Decode (buffer, true, eoc_index);
				elemList.Add (elem1);
			}
			elements = new OcspResponsesID[elemList.Count];
			Asn1Util.ToArray 
				((System.Collections.ICollection)elemList, 
				(object[])elements);
		}
		
		public override int Encode
			(Asn1BerEncodeBuffer buffer,
			bool explicitTagging)
		{
			int totLen = 0;
			
			/* encode set-of/sequence-of contents */
			int i1, elemLen;
			for (i1 = elements.Length - 1; i1 >= 0; i1--) {
				elemLen = elements[i1].Encode (buffer, true);
				totLen += elemLen;			
			}
			
			/* encode sequence header [implicit definite form] */
			if (explicitTagging) {
				// Header written after the contents, because its length value is the summed
				// totLen.
				totLen += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totLen);
			}
			
			return totLen;
		}
		//
		//	Print method to dump data in ASN.1 value notation.
		//
		public override void Print(TextWriter _out, string _varName, int _level) {
			{
				if (elements != null) {
					for (int i = 0; i < elements.Length; i++) {
						String varName = _varName + '[' + i + ']';
						this.elements[i].Print(_out, varName, _level);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Sequence of OtherCertID values from this namespace, with the same decode, encode and print
	/// steps as the other etsi-keyed wrappers.
	/// </summary>
	public class _SeqOfOtherCertID : Asn1Type {
    
		static _SeqOfOtherCertID() {
			Com.Objsys.Asn1.Runtime.Asn1Type.SetKey2(_etsi101733Values._rtkey);
		}
	
		public _SeqOfOtherCertID() {
            elements = null;
        }
        public _SeqOfOtherCertID(int numRecords) {
            elements = new OtherCertID[numRecords];
        }

        public _SeqOfOtherCertID(OtherCertID[] elements_) {
            elements = elements_;
        }
		
		public int getLength() { return elements.Length; }

        public OtherCertID[] elements;
		
		public override void Decode
			(Asn1BerDecodeBuffer buffer,
			bool explicitTagging,
			int implicitLength)
		{
			// Explicit tagging reads the SEQUENCE tag and its length; implicit tagging trusts
			// implicitLength.
			int decLen = explicitTagging ?
				MatchTag (buffer, Asn1Tag.SEQUENCE) : implicitLength;
			
			/* decode set-of/sequence-of contents (sequence of components) */
			System.Collections.ArrayList elemList = new System.Collections.ArrayList ();
			Asn1BerDecodeContext dc1 =
				new Asn1BerDecodeContext (buffer, decLen);
			OtherCertID elem1;
			int eoc_index = 0;
			while (!dc1.Expired ()) {			
				elem1 = new OtherCertID ();
				elem1.Decode (buffer, true, eoc_index);
				elemList.Add (elem1);
			}
			// An input with no entries leaves an empty array; a failed entry decode leaves the
			// previous array unchanged.
			elements = new OtherCertID[elemList.Count];
			Asn1Util.ToArray 
				((System.Collections.ICollection)elemList, 
				(object[])elements);
		}
		
		public override int Encode
			(Asn1BerEncodeBuffer buffer,
			bool explicitTagging)
		{
			int totLen = 0;
			
			/* encode set-of/sequence-of contents */
			int i1, elemLen;
			// Encodes from the last entry down; every entry must be non-null.
			for (i1 = elements.Length - 1; i1 >= 0; i1--) {
				elemLen = elements[i1].Encode (buffer, true);
				totLen += elemLen;			
			}
			
			/* encode sequence header [implicit definite form] */
			if (explicitTagging) {
				totLen += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totLen);
			}
			
			return totLen;
		}
		//
		//	Print method to dump data in ASN.1 value notation.
		//
		public override void Print(TextWriter _out, string _varName, int _level) {
			{
				if (elements != null) {
					for (int i = 0; i < elements.Length; i++) {
						String varName = _varName + '[' + i + ']';
						// Each entry prints under its indexed name at the caller's level, with no
						// added indentation.
						this.elements[i].Print(_out, varName, _level);
					}
				}
			}
		}
	}
}
