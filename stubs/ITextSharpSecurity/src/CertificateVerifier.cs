// Stands in for iText 5's iTextSharp.text.pdf.security.CertificateVerifier, OcspVerifier and
// LtvVerifier: a chain of checks for a certificate (here: the responder certificate of an OCSP answer).
using System;
using System.Collections.Generic;
using Org.BouncyCastle.Ocsp;
using Org.BouncyCastle.X509;

namespace iTextSharp.text.pdf.security
{
    public class CertificateVerifier
    {
        protected CertificateVerifier verifier;

        public CertificateVerifier(CertificateVerifier verifier)
        {
            this.verifier = verifier;
        }

        /// <summary>The certificate is within its validity at signDate, then the next verifier of the chain asks too.</summary>
        public virtual bool Verify(X509Certificate signCert, X509Certificate issuerCert, DateTime signDate)
        {
            if (!signCert.IsValid(signDate))
                return false;
            return verifier == null || verifier.Verify(signCert, issuerCert, signDate);
        }
    }

    /// <summary>
    /// Checks certificates against the certificates a signed PDF holds (in its signatures and DSS):
    /// the issuer given must be one of them, or be self-issued.
    /// </summary>
    public class LtvVerifier : CertificateVerifier
    {
        private readonly List<X509Certificate> mKnown = new List<X509Certificate>();

        public LtvVerifier(PdfReader reader) : base(null)
        {
            AcroFields fields = reader.AcroFields;
            foreach (string name in fields.GetSignatureNames())
                mKnown.AddRange(fields.VerifySignature(name).Certificates);
        }

        public override bool Verify(X509Certificate signCert, X509Certificate issuerCert, DateTime signDate)
        {
            if (issuerCert != null && !mKnown.Contains(issuerCert) && !issuerCert.IssuerDN.Equivalent(issuerCert.SubjectDN))
                return false;
            return base.Verify(signCert, issuerCert, signDate);
        }
    }

    /// <summary>
    /// An OCSP answer is good when it is signed by the issuer of the certificate it speaks of, or
    /// by a responder certificate that issuer signed and the verifier chain accepts.
    /// </summary>
    public class OcspVerifier : CertificateVerifier
    {
        protected List<BasicOcspResp> ocsps;

        public OcspVerifier(CertificateVerifier verifier, List<BasicOcspResp> ocsps) : base(verifier)
        {
            this.ocsps = ocsps;
        }

        public virtual bool Verify(BasicOcspResp ocspResp, X509Certificate issuerCert, DateTime signDate)
        {
            if (ocspResp.Verify(issuerCert.GetPublicKey()))
                return true;
            foreach (X509Certificate responder in ocspResp.GetCerts())
            {
                try
                {
                    responder.Verify(issuerCert.GetPublicKey());
                }
                catch (Exception)
                {
                    continue;
                }
                if (ocspResp.Verify(responder.GetPublicKey()) && (verifier == null || verifier.Verify(responder, issuerCert, signDate)))
                    return true;
            }
            return false;
        }
    }
}
