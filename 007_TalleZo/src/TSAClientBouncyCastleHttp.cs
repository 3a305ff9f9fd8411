using iTextSharp.text;
using iTextSharp.text.error_messages;
using iTextSharp.text.log;
using iTextSharp.text.pdf.security;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Digests;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Tsp;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace TalleZo
{
    /// <summary>
    /// RFC 3161 timestamp client for iTextSharp signing that posts the request over HttpClient.
    /// </summary>
    public class TSAClientBouncyCastleHttp : ITSAClient
    {
        /**
        * An implementation of {@link ITSAClient} using BouncyCastle.
        */
        /** The default value for the hash algorithm
        * @since 2.1.3
        */
        public const string DEFAULTHASHALGORITHM = "SHA-256";
        protected internal string tsaURL;
        protected internal string tsaUsername;
        protected internal string tsaPassword;
        /** The default value for the token size
        * @since 2.1.3
        */
        public const int DEFAULTTOKENSIZE = 4096;
        /**
        * Stores extra information about the timestamp token. Optional.
        * @since 2.1.8
        */
        protected ITSAInfoBouncyCastle tsaInfo;
        /**
        * Estimate of the received timestamp token
        * @since 2.1.4
        */
        protected internal int tokenSizeEstimate;
        /**
        * The used message digest
        * @since 2.1.4
        */
        protected internal string digestAlgorithm;
        /// <summary>
        /// Logs under the TSAClientBouncyCastle type name rather than this class.
        /// </summary>
        private static readonly ILogger LOGGER = LoggerFactory.GetLogger(typeof(TSAClientBouncyCastle));
        /**
        * Creates an instance of a TSAClient that will use BouncyCastle.
        * @param url String - Time Stamp Authority URL (i.e. "http://tsatest1.digicert.com/")
        */
        public TSAClientBouncyCastleHttp(string url) : this(url, null, null, DEFAULTTOKENSIZE, DEFAULTHASHALGORITHM) { }

        /**
        * Creates an instance of a TSAClient that will use BouncyCastle.
        * @param url String - Time Stamp Authority URL (i.e. "http://tsatest1.digicert.com/")
        * @param username String - user(account) name
        * @param password String - password
        */
        public TSAClientBouncyCastleHttp(string url, string username, string password) : this(url, username, password, DEFAULTTOKENSIZE, DEFAULTHASHALGORITHM) { }

        /**
       * Creates an instance of a TSAClient that will use BouncyCastle.
       * @param url String - Time Stamp Authority URL (i.e. "http://tsatest1.digicert.com/")
       * @param username String - user(account) name
       * @param password String - password
       * @param tokSzEstimate int - estimate of size received from TSA provider. Used for preallocation. Default: DEFAULTTOKENSIZE
       * @param digestAlgorithm String - message digest algorithm name
       */
        public TSAClientBouncyCastleHttp(string url, string username, string password, int tokSzEstimate, string digestAlgorithm)
        {
            this.tsaURL = url;
            this.tsaUsername = username;
            this.tsaPassword = password;
            this.tokenSizeEstimate = tokSzEstimate;
            this.digestAlgorithm = digestAlgorithm;
        }

        /**
         * Sets the TSA info that inspects the received timestamp token.
         * @param tsaInfo TSA info.
         * @since 2.1.8
         */
        public virtual void SetTSAInfo(ITSAInfoBouncyCastle tsaInfo)
        {
            this.tsaInfo = tsaInfo;
        }

        /**
        * Get the token size estimate.
        * Returned value reflects object's actual token size estimate, increased by a delta value.
        * Token size estimate change may occur as a result of {@link #getTimeStampToken(byte[])} method invocation,
        * which may recalculate token size estimate.
        * @return an estimate of the token size
        */
        public virtual int GetTokenSizeEstimate()
        {
            return tokenSizeEstimate;
        }

        private string GetAllowedDigests(string digestAlgorithm)
        {
            var digestNameToOID = new Dictionary<string, string>
            {
                {"MD2", "1.2.840.113549.2.2"},
                {"MD-2", "1.2.840.113549.2.2"},
                {"MD5", "1.2.840.113549.2.5"},
                {"MD-5", "1.2.840.113549.2.5"},
                {"SHA1", "1.3.14.3.2.26"},
                {"SHA-1", "1.3.14.3.2.26"},
                {"SHA224", "2.16.840.1.101.3.4.2.4"},
                {"SHA-224", "2.16.840.1.101.3.4.2.4"},
                {"SHA256", "2.16.840.1.101.3.4.2.1"},
                {"SHA-256", "2.16.840.1.101.3.4.2.1"},
                {"SHA384", "2.16.840.1.101.3.4.2.2"},
                {"SHA-384", "2.16.840.1.101.3.4.2.2"},
                {"SHA512", "2.16.840.1.101.3.4.2.3"},
                {"SHA-512", "2.16.840.1.101.3.4.2.3"},
                {"RIPEMD128", "1.3.36.3.2.2"},
                {"RIPEMD-128", "1.3.36.3.2.2"},
                {"RIPEMD160", "1.3.36.3.2.1"},
                {"RIPEMD-160", "1.3.36.3.2.1"},
                {"RIPEMD256", "1.3.36.3.2.3"},
                {"RIPEMD-256", "1.3.36.3.2.3"},
                {"GOST3411", "1.2.643.2.2.9"},
            };

            string allowedDigest;
            // Lookup is case-insensitive through upper-casing; an unlisted name yields null, which
            // then reaches the request generator. A null algorithm throws here.
            digestNameToOID.TryGetValue(digestAlgorithm.ToUpperInvariant(), out allowedDigest);
            return allowedDigest;
        }

        public virtual IDigest GetMessageDigest()
        {

            // SHA-256, SHA-384 and SHA-512 are matched with or without the dash, ignoring case; any
            // other name falls back to SHA-256, which can differ from the OID sent in the request.
            switch (digestAlgorithm?.ToUpperInvariant())
            {
                case "SHA-256":
                case "SHA256":
                    return new Sha256Digest();
                case "SHA-384":
                case "SHA384":
                    return new Sha384Digest();
                case "SHA-512":
                case "SHA512":
                    return new Sha512Digest();
                default:
                    return new Sha256Digest();
            }
        }

        /**
        * Returns byte stream of a token received from a TSA provider
        * @param imprint the data to be time stamped
        * @return byte[] - the time stamp token
        * @throws IOException
        */
        public virtual byte[] GetTimeStampToken(byte[] imprint)
        {
            TimeStampRequestGenerator gen = new TimeStampRequestGenerator();
            // Asks the TSA to include its certificate in the token so the signature can be
            // verified without fetching it separately.
            gen.SetCertReq(true);
            // Nonce from clock ticks plus uptime milliseconds; Validate below checks the response
            // echoes it.
            BigInteger nonce = BigInteger.ValueOf(DateTime.Now.Ticks + Environment.TickCount);

            TimeStampRequest request = gen.Generate(GetAllowedDigests(digestAlgorithm), imprint, nonce);
            byte[] requestBytes = request.GetEncoded();

            // Blocks on the async HTTP call; an HTTP failure arrives wrapped in an
            // AggregateException.
            TimeStampResponse response = new TimeStampResponse(GetTSAResponse(requestBytes).Result);
            // Throws if the response nonce, imprint or digest do not match this request.
            response.Validate(request);

            DerBitString failInfo = response.GetFailInfo();
            // A missing failure info counts as success (0).
            int value = failInfo?.IntValue ?? 0;
            if (value != 0)
            {
                throw new IOException(MessageLocalization.GetComposedMessage("invalid.tsa.1.response.code.2", tsaURL, value));
            }

            TimeStampToken tsToken = response.TimeStampToken;
            if (tsToken == null)
            {
                throw new IOException(MessageLocalization.GetComposedMessage("tsa.1.failed.to.return.time.stamp.token.2", tsaURL, response.GetStatusString()));
            }
            TimeStampTokenInfo tsTokenInfo = tsToken.TimeStampInfo; // to view details
            byte[] encoded = tsToken.GetEncoded();

            LOGGER.Info("Timestamp generated: " + tsTokenInfo.GenTime);
            if (tsaInfo != null)
            {
                tsaInfo.InspectTimeStampTokenInfo(tsTokenInfo);
            }
            // Update our token size estimate for the next call (padded to be nice)
            tokenSizeEstimate = encoded.Length + 32;
            return encoded;
        }
        private async Task<byte[]> GetTSAResponse(byte[] requestBytes)
        {
            // Replaces the process-wide protocol setting, affecting every other connection in the
            // process.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            // Setup the web request
            using (var client = new HttpClient())
            {
                var binaryContent = new ByteArrayContent(requestBytes);
                binaryContent.Headers.ContentType =
                    new MediaTypeHeaderValue("application/timestamp-query");

                // Basic auth is sent only when a non-empty username is set; a null password
                // becomes an empty string after the colon.
                if (tsaUsername != null && !tsaUsername.Equals(""))
                {
                    string authInfo = tsaUsername + ":" + tsaPassword;
                    // Uses the machine's default ANSI code page, so non-ASCII credentials depend
                    // on the system locale.
                    authInfo = Convert.ToBase64String(Encoding.Default.GetBytes(authInfo));
                    client.DefaultRequestHeaders.Authorization =
                          new AuthenticationHeaderValue("Basic", authInfo);
                }
                var response = await client.PostAsync(tsaURL, binaryContent);
                // Non-2xx status throws before the body is parsed as a timestamp response.
                response.EnsureSuccessStatusCode();

                return await response.Content.ReadAsByteArrayAsync();
            }
        }
    }
}
