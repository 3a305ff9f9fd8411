using iTextSharp.text.pdf.security;
using Org.BouncyCastle.Crypto;
using tr.gov.galrebex.renvevik.esya.api.infra.tsclient;

namespace TalleZo
{
    /// <summary>
    /// Time stemp sunucusuna bağlanmaya yarayan obje. Baglanılacak timestamp sunucusuna config üzerinden belirtilir.
    /// </summary>
    public class IzTsClient : TSClient, ITSAClient
    {
        /// <summary>
        /// Settings used both to pick the hash algorithm and to reach the timestamp server.
        /// </summary>
        private TSSettings _config;

        /// <summary>
        /// Time stemp sunucusuna bağlanmaya yarayan obje. Baglanılacak timestamp sunucusuna config üzerinden belirtilir.
        /// </summary>
        /// <param name="config">Tanımlanacak ayarlar, eğer null ise default değerler kullanılacak.</param>
        public IzTsClient(TSSettings config = null)
        {
            // Falls back to the application-wide timestamp settings when no config is given.
            if (config == null)
                config = AppSettings.TimeStamp.GetTSSettings();


            _config = config;
        }

        /// <summary>
        /// MessageDigest referens dönüyor
        /// </summary>
        /// <returns>Message Digest</returns>
        IDigest ITSAClient.GetMessageDigest()
        {
            // The algorithm name may be null; both null and unknown names fall back to SHA-256.
            var algName = _config.getDigestAlg()?.getName();

            // The match is case-insensitive, so "sha-512" also selects SHA-512.
            switch (algName?.ToUpper())
            {
                case "SHA-256":
                    return new Org.BouncyCastle.Crypto.Digests.Sha256Digest();
                case "SHA-512":
                    return new Org.BouncyCastle.Crypto.Digests.Sha512Digest();
                default:
                    return new Org.BouncyCastle.Crypto.Digests.Sha256Digest();
            }
        }

        /// <summary>
        /// TimeStamp'i timestamp serverdan getiriyor
        /// </summary>
        /// <param name="imprint">Server parametresi</param>
        /// <returns>Timestamp tokeni</returns>
        byte[] ITSAClient.GetTimeStampToken(byte[] imprint)
        {
            // The settings are reapplied before every request, so each token uses this instance's
            // config.
            base.setDefaultSettings(_config);
            // iText expects the DER-encoded ContentInfo of the token, not the raw response.
            return base.timestamp(imprint).getContentInfo().getEncoded();
        }

        /// <summary>
        /// TimeStamp token boyutu
        /// </summary>
        /// <returns>Token boyutu</returns>
        int ITSAClient.GetTokenSizeEstimate()
        {
            // This is a size estimate used for space reservation; a token larger than 4096 bytes
            // would not fit the reserved space.
            return 4096;
        }
    }
}
