// Part of the stand-in for WSE 3.0 (Microsoft.Web.Services3.dll): the key algorithms and formatters of
// Microsoft.Web.Services3.Security.Cryptography that 028_ZenlaNia derives from. A MessageSignature signs with
// the SignatureFormatter of its signing key.
using System.IO;
using System.Security.Cryptography;

namespace Microsoft.Web.Services3.Security.Cryptography
{
    public abstract class KeyAlgorithm
    {
        public abstract EncryptionFormatter EncryptionFormatter { get; }

        public abstract KeyExchangeFormatter KeyExchangeFormatter { get; }

        public abstract SignatureFormatter SignatureFormatter { get; }
    }

    public abstract class SymmetricKeyAlgorithm : KeyAlgorithm
    {
        public abstract byte[] KeyBytes { get; set; }

        public abstract int KeySize { get; }

        public abstract SymmetricAlgorithm Key { get; set; }

        public abstract void GenerateKey();
    }

    public abstract class EncryptionFormatter
    {
    }

    public abstract class KeyExchangeFormatter
    {
    }

    /// <summary>Makes and checks signature values; AlgorithmURI names the XML-DSig SignatureMethod.</summary>
    public abstract class SignatureFormatter
    {
        public abstract string AlgorithmURI { get; }

        public abstract byte[] Sign(Stream data);

        public abstract byte[] Sign(byte[] data);

        public abstract bool Verify(byte[] signature, Stream data);

        public abstract bool Verify(byte[] signature, byte[] data);
    }

    public abstract class KeyedHashSignatureFormatter : SignatureFormatter
    {
        public abstract byte[] Key { get; set; }
    }

    /// <summary>The key of an X.509 token: RSA PKCS#1 v1.5 signatures with SHA-1 (WSE's default).</summary>
    internal sealed class RsaKeyAlgorithm : KeyAlgorithm
    {
        private readonly System.Security.Cryptography.X509Certificates.X509Certificate2 mCertificate;

        internal RsaKeyAlgorithm(System.Security.Cryptography.X509Certificates.X509Certificate2 aCertificate)
        {
            mCertificate = aCertificate;
        }

        public override EncryptionFormatter EncryptionFormatter { get { return null; } }

        /// <summary>
        /// This gives null in this stub. In WSE, the RSA key of an X.509 token supplies a
        /// key-exchange formatter, which wraps the symmetric key when a message is encrypted for
        /// that token.
        /// </summary>
        public override KeyExchangeFormatter KeyExchangeFormatter { get { return null; } }

        public override SignatureFormatter SignatureFormatter { get { return new RsaSha1SignatureFormatter(mCertificate); } }

        private sealed class RsaSha1SignatureFormatter : SignatureFormatter
        {
            private readonly System.Security.Cryptography.X509Certificates.X509Certificate2 mCertificate;

            internal RsaSha1SignatureFormatter(System.Security.Cryptography.X509Certificates.X509Certificate2 aCertificate)
            {
                mCertificate = aCertificate;
            }

            public override string AlgorithmURI { get { return "http://www.w3.org/2000/09/xmldsig#rsa-sha1"; } }

            public override byte[] Sign(Stream data)
            {
                MemoryStream buffer = new MemoryStream();
                data.CopyTo(buffer);
                return Sign(buffer.ToArray());
            }

            public override byte[] Sign(byte[] data)
            {
                if (!mCertificate.HasPrivateKey)
                    throw new CryptographicException("The token's certificate has no private key to sign with.");
                return ((RSA)mCertificate.PrivateKey).SignData(data, HashAlgorithmName.SHA1, RSASignaturePadding.Pkcs1);
            }

            public override bool Verify(byte[] signature, Stream data)
            {
                MemoryStream buffer = new MemoryStream();
                data.CopyTo(buffer);
                return Verify(signature, buffer.ToArray());
            }

            public override bool Verify(byte[] signature, byte[] data)
            {
                return ((RSA)mCertificate.PublicKey.Key).VerifyData(data, signature, HashAlgorithmName.SHA1, RSASignaturePadding.Pkcs1);
            }
        }
    }
}
