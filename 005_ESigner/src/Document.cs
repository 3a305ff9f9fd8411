/*
 * Holds one item to be signed, together with the algorithms and the signature type and mode to
 * use. Each of the four factory methods calls its own private constructor, and which content
 * fields end up set depends on the path taken: a precomputed digest, a file path, raw bytes, or an
 * XML document with the node to sign under. Fields that the chosen path does not set stay null.
 * Every member except OmmitXMLDeclaration is get-only and fixed at construction.
 */
using System.Collections.Generic;
using System.Xml;

namespace ESigner {

    public class Document {
        /// <summary>
        /// SIGNATURE_PADES is an alias with the same value 3 as PADES, so a comparison against
        /// either name matches the same documents.
        /// </summary>
        public enum SignatureTypes { CADES = 1, XADES = 2, PADES = 3, SIGNATURE_PADES = PADES }
        /// <summary>
        /// EXTERNAL_OLD (027's XML and PDF signing) is a BES signature whose value is made outside the
        /// document library: for PADES, the iText 4 PreClose/Close reservation that SignAsPades uses.
        /// </summary>
        public enum SignModes { BES = 1, T = 2, C = 3, X = 4, XL = 5, A = 6, EXTERNAL_OLD = 7 }

        /// <summary>
        /// This is the only writable member, a public field that stays false unless a caller sets
        /// it after construction.
        /// </summary>
        public bool OmmitXMLDeclaration = false;
        public string DataId { get; }
        public string DocumentName { get; }
        public string DigestValue { get; }
        public string DigestAlgoritm { get; }
        public string SignatureAlgorithm { get; }
        public string Path { get; }
        public byte[] Data { get; }
        public XmlDocument XmlDocument { get; }
        public XmlNode ParentNode { get; }
        /// <summary>
        /// Set only by CreateForSignXML, and it stores the caller's own dictionary, so later
        /// changes made by the caller are seen through this property.
        /// </summary>
        public Dictionary<string, string> XadesParams { get; }

        /// <summary>
        /// Only DigestValue carries the content here; Path, Data and XmlDocument stay null, and the
        /// type and mode are always CADES and BES whatever the caller wants.
        /// </summary>
        public static Document CreateForSignDigest(string dataId, string documentName, 
            string digestValue, string digestAlgoritm, string signatureAlgorithm) {
            return new Document(dataId, documentName, digestValue, digestAlgoritm, signatureAlgorithm);
        }

        /// <summary>
        /// Unlike the digest and XML paths, the file and byte paths keep whatever signature type
        /// and mode the caller passes.
        /// </summary>
        public static Document CreateForSignFile(string dataId, string path, string documentName, 
            string digestAlgoritm, string signatureAlgorithm, 
            SignatureTypes signatureType, SignModes signMode ) {
            return new Document(dataId, path, documentName, digestAlgoritm, signatureAlgorithm, signatureType, signMode);
        }

        /// <summary>
        /// The byte array is kept by reference, not copied, so changing it after construction
        /// changes what Data returns.
        /// </summary>
        public static Document CreateForSignFileData(string dataId, byte[] data, string documentName, 
            string digestAlgoritm, string signatureAlgorithm, 
            SignatureTypes signatureType, SignModes signMode) {
            return new Document (dataId, data, documentName, digestAlgoritm, signatureAlgorithm, signatureType, signMode);
        }

        /// <summary>
        /// The XML path fixes SignatureType to XADES, and there is no parameter to choose another
        /// type.
        /// </summary>
        public static Document CreateForSignXML(string dataId, XmlDocument doc, XmlNode parent, string documentName, 
            string digestAlgoritm, string signatureAlgorithm, 
            SignModes signMode, Dictionary<string, string> xadesParams) {
            return new Document(dataId, doc, parent, documentName, digestAlgoritm, signatureAlgorithm, signMode, xadesParams);
        }

        public SignatureTypes SignatureType { get; } = SignatureTypes.CADES;
        public SignModes SignMode { get; } = SignModes.BES;

        // CreateForSignDigest
        private Document(string dataId, string documentName,
            string digestValue, string digestAlgoritm, string signatureAlgorithm) {
            DataId = dataId;
            DocumentName = documentName;
            DigestValue = digestValue;

            DigestAlgoritm = digestAlgoritm;
            SignatureAlgorithm = signatureAlgorithm;
            SignatureType = SignatureTypes.CADES;
            SignMode = SignModes.BES;
        }

        // CreateForSignFile
        private Document(string dataId, string path, string documentName, string digestAlgoritm, string signatureAlgorithm, 
            SignatureTypes signatureType, SignModes signMode) {
            DataId = dataId;
            Path = path;
            DocumentName = documentName;

            DigestAlgoritm = digestAlgoritm;
            SignatureAlgorithm = signatureAlgorithm;
            SignatureType = signatureType;
            SignMode = signMode;
        }

        // CreateForSignFileData
        private Document(string dataId, byte[] data, string documentName, string digestAlgoritm, string signatureAlgorithm, 
            SignatureTypes signatureType, SignModes signMode) {
            DataId = dataId;
            Data = data;
            DocumentName = documentName;

            DigestAlgoritm = digestAlgoritm;
            SignatureAlgorithm = signatureAlgorithm;
            SignatureType = signatureType;
            SignMode = signMode;
        }

        // CreateForSignXML
        private Document(string dataId, XmlDocument xmlDoc, XmlNode parentNode, string documentName, string digestAlgoritm, 
            string signatureAlgorithm, 
            SignModes signMode, Dictionary<string, string> xadesParams) {
            DataId = dataId;
            DocumentName = documentName;
            XmlDocument = xmlDoc;
            ParentNode = parentNode;

            DigestAlgoritm = digestAlgoritm;
            SignatureAlgorithm = signatureAlgorithm;
            SignMode = signMode;
            XadesParams = xadesParams;
            SignatureType = SignatureTypes.XADES;
        }
    }
}
