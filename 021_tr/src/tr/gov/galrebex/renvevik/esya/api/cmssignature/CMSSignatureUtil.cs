/*
 * Adds to a SignedData the certificate and digest algorithm that a signer info needs, each only if
 * it is not already present. Both methods copy the existing elements into a list, look for a
 * match, and on a miss write back a new array with the item appended. A missing set is created
 * first.
 */
using System.Collections.Generic;
using Org.BouncyCastle.Utilities;
using tr.gov.galrebex.renvevik.esya.api.asn.cms;
using tr.gov.galrebex.renvevik.esya.api.asn.x509;
using AlgorithmIdentifier = tr.gov.galrebex.renvevik.esya.asn.x509.AlgorithmIdentifier;
using Certificate = tr.gov.galrebex.renvevik.esya.asn.x509.Certificate;
using CertificateChoices = tr.gov.galrebex.renvevik.esya.asn.cms.CertificateChoices;
using CertificateSet = tr.gov.galrebex.renvevik.esya.asn.cms.CertificateSet;
using DigestAlgorithmIdentifiers = tr.gov.galrebex.renvevik.esya.asn.cms.DigestAlgorithmIdentifiers;
using SignedData = tr.gov.galrebex.renvevik.esya.asn.cms.SignedData;

namespace tr.gov.galrebex.renvevik.esya.api.cmssignature
{
    /// <summary>
    /// Additions to a SignedData that a signer info brought in from elsewhere needs: its
    /// certificate and its digest algorithm (each added only when missing).
    /// </summary>
    public static class CMSSignatureUtil
    {
        public static void addCerIfNotExist(ESignedData aSignedData, ECertificate aCert)
        {
            SignedData signedData = aSignedData.getObject();
            byte[] encoded = aCert.getBytes();
            List<CertificateChoices> choices = new List<CertificateChoices>();
            // A null set or null element array counts as empty.
            if (signedData.certificates != null && signedData.certificates.elements != null)
                choices.AddRange(signedData.certificates.elements);
            foreach (CertificateChoices choice in choices)
            {
                // Only plain certificate choices are compared, but other choice kinds are still
                // kept in the rewritten array.
                Certificate certificate = choice.GetElement() as Certificate;
                // A match requires byte-identical encodings, so the same certificate encoded
                // differently would be added a second time.
                if (certificate != null && Arrays.AreEqual(AsnCoder.encode(certificate), encoded))
                    return;
            }
            CertificateChoices added = new CertificateChoices();
            added.Set_certificate(aCert.getObject());
            choices.Add(added);
            if (signedData.certificates == null)
                signedData.certificates = new CertificateSet();
            // The array is replaced rather than grown in place, so existing elements keep their
            // order with the new certificate last.
            signedData.certificates.elements = choices.ToArray();
        }

        public static void addDigestAlgIfNotExist(ESignedData aSignedData, EAlgorithmIdentifier aDigestAlg)
        {
            SignedData signedData = aSignedData.getObject();
            List<AlgorithmIdentifier> algorithms = new List<AlgorithmIdentifier>();
            if (signedData.digestAlgorithms != null && signedData.digestAlgorithms.elements != null)
                algorithms.AddRange(signedData.digestAlgorithms.elements);
            foreach (AlgorithmIdentifier algorithm in algorithms)
            {
                // Only the algorithm OID is compared; any parameters are ignored.
                if (AsnCoder.oid(algorithm.algorithm) == aDigestAlg.getAlgorithmOID())
                    return;
            }
            algorithms.Add(aDigestAlg.getObject());
            if (signedData.digestAlgorithms == null)
                signedData.digestAlgorithms = new DigestAlgorithmIdentifiers();
            signedData.digestAlgorithms.elements = algorithms.ToArray();
        }
    }
}
