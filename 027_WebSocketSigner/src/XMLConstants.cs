/*
 * Holds the W3C XML Signature algorithm URIs used when building signed XML: RSA and ECDSA with
 * SHA-256 or SHA-384, canonicalization and the SHA-256 digest.
 */
using System;

namespace WebSocketSigner
{
    class XMLConstants
    {
        public static readonly String SignatureAlgorithmRSAWSHA256 = "http://www.w3.org/2001/04/xmldsig-more#rsa-sha256";
        public static readonly String SignatureAlgorithmRSAWSHA384 = "http://www.w3.org/2001/04/xmldsig-more#rsa-sha384";
        public static readonly String SignatureAlgorithmECDSAWSHA256 = "http://www.w3.org/2001/04/xmldsig-more#ecdsa-sha256";
        public static readonly String SignatureAlgorithmECDSAWSHA384 = "http://www.w3.org/2001/04/xmldsig-more#ecdsa-sha384";
        /// <summary>
        /// This is the "WithComments" form of Canonical XML 1.0, so XML comments are included in
        /// what the signature covers.
        /// </summary>
        public static readonly String CanonicalizationMethod = "http://www.w3.org/TR/2001/REC-xml-c14n-20010315#WithComments";
        public static readonly String DigestMethotSHA256 = "http://www.w3.org/2001/04/xmlenc#sha256";
    }
}
