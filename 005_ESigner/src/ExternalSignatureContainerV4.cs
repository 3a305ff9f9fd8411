/*
 * Produces a detached CAdES-BES signature for a PDF. BuildCryptoDictionary makes the iTextSharp
 * signature dictionary, and Sign hashes the signed byte ranges, which arrive as a stream, then has
 * the signing library build the CMS around that digest. The hash is computed with .NET hash
 * classes and handed over through SignableDigest, which carries only the precomputed value, so the
 * library never reads the PDF content itself.
 */
using System;
using System.Collections.Generic;
using System.IO;
using iTextSharp.text.pdf;
using tr.gov.galrebex.renvevik.esya.api.cmssignature;
using tr.gov.galrebex.renvevik.esya.api.cmssignature.attribute;
using tr.gov.galrebex.renvevik.esya.api.cmssignature.signature;
using tr.gov.galrebex.renvevik.esya.api.common.crypto;
using tr.gov.galrebex.renvevik.esya.api.crypto.alg;
using DigestAlg = tr.gov.galrebex.renvevik.esya.api.crypto.alg.DigestAlg;

namespace ESigner
{
    /// <summary>
    /// External signature container for ESYA CAdES-BES PDF signing.
    /// </summary>
    internal class ExternalSignatureContainerV4
    {

        private readonly BaseSigner _signer;
        private readonly tr.gov.galrebex.renvevik.esya.api.asn.x509.ECertificate _cert;
        private readonly string _digestAlgorithm;

        /// <summary>
        /// Constructs a <see cref="ExternalSignatureContainerV4"/> instance from given parameters.
        /// </summary>
        /// <param name="signer">a signer that holds the signing key</param>
        /// <param name="cert">signing certificate</param>
        /// <param name="alg">used for hashing the digest. Possible digest algorithms are defined in DigestAlg enumeration</param>
        public ExternalSignatureContainerV4(BaseSigner signer, tr.gov.galrebex.renvevik.esya.api.asn.x509.ECertificate cert, string alg)
        {
            _signer = signer ?? throw new ArgumentNullException("signer");
            _cert = cert ?? throw new ArgumentNullException("cert");
            _digestAlgorithm = alg ?? throw new ArgumentNullException("alg");
        }

        public PdfSignature BuildCryptoDictionary()
        {

            // The dictionary uses Adobe.PPKLite as filter and ETSI.CAdES.detached as subfilter.
            // The date set here is local time, while Sign later adds a UTC signing-time attribute.
            var filter = new PdfName("ETSI.CAdES.detached");
            var sig = new PdfSignature(PdfName.AdobePpklite, filter);

            // initial value of signing date.
            sig.Date = new PdfDate(DateTime.Now);
            return sig;

        }

        public byte[] Sign(Stream data)
        {
            if (data == null)
                throw new ArgumentNullException("data");

            var attributeList = new List<IAttribute>
		        {
			        new SigningTimeAttr(DateTime.UtcNow)
                };

            // The name given to the constructor is resolved here. Its canonical name is used both
            // to pick the .NET hash and as the key under which SignableDigest stores the value, so
            // the two must agree.
            var digestAlgValue = DigestAlg.fromName(_digestAlgorithm);

            var digest = ComputePdfByteRangeHash(data, digestAlgValue.getName());
            var signableDigest = new SignableDigest(digestAlgValue.getName(), digest);

            var signedData = new BaseSignedData();
            signedData.addContent(signableDigest, false);

            // The BES signer entry asks for _cert to be validated before signing, against the
            // policy chosen just below.
            var signParameters = new Dictionary<string, object>
            {
                {EParameters.P_VALIDATE_CERTIFICATE_BEFORE_SIGNING, true}
            };
            if (_cert.isMaliMuhurCertificate())
            {
                signParameters[EParameters.P_CERT_VALIDATION_POLICY]
                    = Constants.GetMMPolicy(); //mali muhurler icin
            }
            else
            {
                signParameters[EParameters.P_CERT_VALIDATION_POLICY]
                    = Constants.GetPolicy();
            }
            signedData.addSigner(ESignatureType.TYPE_BES, _cert, _signer, attributeList, signParameters);

            return signedData.getEncoded();
        }


        /// <summary>
        /// Hashes the stream from its current position to its end in 8192-byte chunks, leaving the
        /// stream fully consumed. Dropping hyphens and upper-casing turns "SHA-256" into "SHA256".
        /// Only SHA-256, SHA-384 and SHA-512 are accepted; any other name, SHA-224 included, throws
        /// NotSupportedException.
        /// </summary>
        private static byte[] ComputePdfByteRangeHash(Stream input, string digestName)
        {
            if (input == null) throw new ArgumentNullException("input");

            string alg = digestName.Replace("-", "").ToUpperInvariant();
            System.Security.Cryptography.HashAlgorithm md = null;

            switch (alg)
            {
                case "SHA256": md = System.Security.Cryptography.SHA256.Create(); break;
                case "SHA384": md = System.Security.Cryptography.SHA384.Create(); break;
                case "SHA512": md = System.Security.Cryptography.SHA512.Create(); break;
                default: throw new NotSupportedException("Desteklenmeyen digest: " + digestName);
            }

            using (md)
            {
                byte[] buf = new byte[8192];
                int r;
                while ((r = input.Read(buf, 0, buf.Length)) > 0)
                    md.TransformBlock(buf, 0, r, null, 0);
                // The empty final block completes the hash; without it, reading md.Hash fails.
                md.TransformFinalBlock(Array.Empty<byte>(), 0, 0);
                return md.Hash;
            }
        }
    }

    /// <summary>
    /// Carries only a precomputed digest. getAsInputStream and getContentData return null, and
    /// getMessageDigest returns the stored value only when asked for the same algorithm name it was
    /// stored under, otherwise null.
    /// </summary>
    public class SignableDigest : ISignable
    {
        private readonly Dictionary<string, byte[]> _digestValues = new Dictionary<string, byte[]>();
        public SignableDigest(string aDigestAlg, byte[] digestValue)
        {
            _digestValues.Add(aDigestAlg, digestValue);
        }
        public Stream getAsInputStream()
        {
            return null;
        }

        public byte[] getContentData()
        {
            return null;
        }

        public byte[] getMessageDigest(DigestAlg aDigestAlg)
        {
            if (_digestValues.ContainsKey(aDigestAlg.getName()))
                return _digestValues[aDigestAlg.getName()];
            else
                return null;
        }
    }
}
