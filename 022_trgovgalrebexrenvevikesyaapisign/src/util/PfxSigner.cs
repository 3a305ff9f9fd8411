/*
 * Loads a PKCS#12 file once in the constructor, keeps the private key of its first key entry, and
 * signs byte arrays with it through BouncyCastle. The algorithm name given at construction is
 * parsed again on each sign call to build the BouncyCastle signer name.
 */
using System.IO;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using tr.gov.galrebex.renvevik.esya.api.common.crypto;
using tr.gov.galrebex.renvevik.esya.api.crypto.alg;

namespace tr.gov.galrebex.renvevik.esya.api.signature.util
{
    /// <summary>
    /// Signs with the first private key of a PKCS#12 (.pfx) file. The algorithm is a name such as
    /// "RSA-with-SHA256".
    /// </summary>
    public class PfxSigner : BaseSigner
    {
        private readonly string mSignatureAlg;
        private readonly AsymmetricKeyParameter mKey;

        public PfxSigner(string aSignatureAlg, string aPfxFile, string aPassword)
        {
            mSignatureAlg = aSignatureAlg;
            Pkcs12Store store = new Pkcs12StoreBuilder().Build();
            // A null password is loaded as an empty one, and the file is closed as soon as the
            // store has read it.
            using (Stream stream = File.OpenRead(aPfxFile))
                store.Load(stream, (aPassword ?? "").ToCharArray());
            foreach (string alias in store.Aliases)
            {
                // Aliases that hold only certificates are skipped; the first key entry in alias
                // order wins and the loop stops.
                if (!store.IsKeyEntry(alias))
                    continue;
                mKey = store.GetKey(alias).Key;
                break;
            }
            if (mKey == null)
                throw new SignatureException();
        }

        public byte[] sign(byte[] aData)
        {
            SignatureAlg alg = SignatureAlg.fromName(mSignatureAlg);
            // The BouncyCastle name is the digest name with its hyphens removed, then "WITH", then
            // the asymmetric name; for example, a digest named "SHA-256" with "RSA" gives
            // "SHA256WITHRSA".
            ISigner signer = SignerUtilities.GetSigner(alg.getDigestAlg().getName().Replace("-", "") + "WITH" + alg.getAsymmetricAlg().getName());
            signer.Init(true, mKey);
            signer.BlockUpdate(aData, 0, aData.Length);
            return signer.GenerateSignature();
        }

        public string getSignatureAlgorithmStr()
        {
            return mSignatureAlg;
        }

        public IAlgorithmParameterSpec getAlgorithmParameterSpec()
        {
            return null;
        }
    }
}
