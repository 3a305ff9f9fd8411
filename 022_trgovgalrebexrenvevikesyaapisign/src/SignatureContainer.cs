using System.Collections.Generic;
using System.IO;
using tr.gov.galrebex.renvevik.esya.api.asn.x509;

namespace tr.gov.galrebex.renvevik.esya.api.signature
{
    /// <summary>
    /// A signed file of one format (CMS, XML or PDF) with its signatures.
    /// </summary>
    public interface SignatureContainer
    {
        /// <summary>A new top-level signature of aCert; it is made by its sign call.</summary>
        Signature createSignature(ECertificate aCert);

        List<Signature> getSignatures();

        ContainerValidationResult verifyAll();

        void write(Stream aStream);
    }
}
