using System;
using tr.gov.galrebex.renvevik.esya.api.asn.x509;
using tr.gov.galrebex.renvevik.esya.api.common.crypto;

namespace SmartCardSignature
{
    /// <summary>Signs one document with the given certificate and card signer and returns the signed document.</summary>
    public interface IDocumentSigner : IDisposable
    {
        byte[] CreateSign(ECertificate cert, BaseSigner baseSigner);
    }
}
