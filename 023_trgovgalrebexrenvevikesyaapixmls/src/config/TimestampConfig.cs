/*
 * Turns the attributes of a timestamp-server config element into the TSSettings used to reach a
 * time-stamp server; the values are read afresh on every getSettings call.
 */
using System.Xml;
using tr.gov.galrebex.renvevik.esya.api.crypto.alg;
using tr.gov.galrebex.renvevik.esya.api.infra.tsclient;

namespace tr.gov.galrebex.renvevik.esya.api.xmlsignature.config
{
    /// <summary>
    /// The time-stamp server of the config file (element timestamp-server: url, customer-id,
    /// password, digest-alg, timeout-ms).
    /// </summary>
    public class TimestampConfig : BaseConfigElement
    {
        public TimestampConfig(XmlElement aElement) : base(aElement)
        { }

        internal TSSettings getSettings()
        {
            int customerId, timeout;
            // A missing or non-numeric customer-id leaves customerId at 0, since TryParse sets its
            // out value to 0 when it fails.
            int.TryParse(attribute("customer-id"), out customerId);
            // A missing or unparsable timeout-ms falls back to TSSettings.DEFAULT_TIMEOUT_MS
            // rather than staying 0.
            if (!int.TryParse(attribute("timeout-ms"), out timeout))
                timeout = TSSettings.DEFAULT_TIMEOUT_MS;
            string alg = attribute("digest-alg");
            // An absent or empty digest-alg means SHA-256; any other name is resolved by
            // DigestAlg.fromName.
            DigestAlg digestAlg = string.IsNullOrEmpty(alg) ? DigestAlg.SHA256 : DigestAlg.fromName(alg);
            return new TSSettings(attribute("url"), customerId, attribute("password"), timeout, digestAlg);
        }
    }
}
