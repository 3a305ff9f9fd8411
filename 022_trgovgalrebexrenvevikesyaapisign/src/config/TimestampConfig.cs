using tr.gov.galrebex.renvevik.esya.api.crypto.alg;
using tr.gov.galrebex.renvevik.esya.api.infra.tsclient;

namespace tr.gov.galrebex.renvevik.esya.api.signature.config
{
    /// <summary>
    /// The time-stamp server used by upgrades to ES-T. The user is the server's numeric customer
    /// id (anything else counts as 0).
    /// </summary>
    public class TimestampConfig
    {
        private readonly TSSettings mSettings;

        public TimestampConfig(string aHost, string aUser, string aPassword, DigestAlg aDigestAlg)
        {
            int customerId;
            int.TryParse(aUser, out customerId);
            mSettings = new TSSettings(aHost, customerId, aPassword, aDigestAlg);
        }

        internal TSSettings getSettings()
        {
            return mSettings;
        }
    }
}
