/*
 * The contract a mobile-signature service client fulfils: signing one item or a list of items, and
 * reporting the signing certificate, its signing-certificate attributes, the signer identifier and
 * the digest algorithm.
 */
using System.Collections.Generic;
using tr.gov.galrebex.renvevik.esya.api.asn.cms;
using tr.gov.galrebex.renvevik.esya.api.asn.x509;
using tr.gov.galrebex.renvevik.esya.api.common.crypto;
using tr.gov.galrebex.renvevik.esya.api.crypto.alg;
using tr.gov.galrebex.renvevik.esya.asn.cms;

namespace tr.gov.galrebex.renvevik.esya.api.infra.mobile
{
    /// <summary>
    /// Connection to a mobile-signature service (the caller implements it over its own web-service
    /// client); MobileSigner hands the signing over to it.
    /// </summary>
    public interface MSSPClientConnector
    {
        void setCertificateInitials(UserIdentifier aUserID);

        /// <summary>
        /// MobileSigner passes the digest of the to-be-signed bytes with SIGNHASH, the algorithm
        /// name in SignatureAlg form (such as "RSA-with-SHA256") and a certificate that may be
        /// null.
        /// </summary>
        byte[] sign(byte[] dataToBeSigned, SigningMode aMode, UserIdentifier aUserID, ECertificate aSigningCert, string informativeText, string aSigningAlg, IAlgorithmParameterSpec aParams);

        List<MultiSignResult> sign(List<byte[]> dataToBeSigned, SigningMode aMode, UserIdentifier aUserID, ECertificate aSigningCert, List<string> informativeText, string aSigningAlg, IAlgorithmParameterSpec aParams);

        ECertificate getSigningCert();

        SigningCertificate getSigningCertAttr();

        SigningCertificateV2 getSigningCertAttrv2();

        ESignerIdentifier getSignerIdentifier();

        DigestAlg getDigestAlg();
    }
}
