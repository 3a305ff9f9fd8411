using tr.gov.galrebex.renvevik.esya.api.crypto.alg;

namespace tr.gov.galrebex.renvevik.esya.api.infra.tsclient
{
    /// <summary>
    /// Where and how to ask for timestamps: the RFC 3161 server URL, the customer account, the
    /// time-out and the digest algorithm of the message imprint (null means SHA-256).
    /// </summary>
    public class TSSettings
    {
        /// <summary>Time-out used when none is given.</summary>
        public const int DEFAULT_TIMEOUT_MS = 30000;

        private readonly string mHostUrl;
        private readonly int mCustomerId;
        private readonly string mCustomerPassword;
        private readonly int mTimeOutMs;
        private readonly DigestAlg mDigestAlg;

        public TSSettings(string aHostUrl, int aCustomerId, string aCustomerPassword, DigestAlg aDigestAlg)
            : this(aHostUrl, aCustomerId, aCustomerPassword, DEFAULT_TIMEOUT_MS, aDigestAlg)
        { }

        public TSSettings(string aHostUrl, int aCustomerId, string aCustomerPassword, int aTimeOutMs, DigestAlg aDigestAlg)
        {
            mHostUrl = aHostUrl;
            mCustomerId = aCustomerId;
            mCustomerPassword = aCustomerPassword;
            mTimeOutMs = aTimeOutMs;
            mDigestAlg = aDigestAlg;
        }

        public string getHostUrl()
        {
            return mHostUrl;
        }

        public int getCustomerID()
        {
            return mCustomerId;
        }

        public string getCustomerPassword()
        {
            return mCustomerPassword;
        }

        public DigestAlg getDigestAlg()
        {
            return mDigestAlg;
        }

        internal int getTimeOutMs()
        {
            return mTimeOutMs;
        }
    }
}
