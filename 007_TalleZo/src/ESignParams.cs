/*
 * Holds signing options in a string-keyed dictionary whose keys are the signing library's
 * parameter constants, so the dictionary can be handed to the library as is. The public
 * constructor always stores the signer policy's Policy under the certificate validation key. The
 * optional properties add or remove entries. Timestamp settings are stored as the library's
 * TSSettings object and turned back into a new wrapper on each read, so changes to a returned
 * wrapper only take effect once it is assigned back.
 */
using Esya = tr.gov.galrebex.renvevik.esya.api.cmssignature.attribute.EParameters;

namespace TalleZo
{
    public class ESignParams
    {
        /// <summary>
        /// Single store for every option; the properties below read and write this dictionary
        /// directly.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, object> _params = new System.Collections.Generic.Dictionary<string, object>();
        /// <summary>
        /// Private, so every public instance goes through the constructor that sets the validation
        /// policy.
        /// </summary>
        private ESignParams() { }
        public ESignParams(ISignerPolicy signerPolicy, TimestampSettings tsSettings = null)
        {
            if (signerPolicy == null) throw new System.ArgumentNullException(nameof(signerPolicy));
            // A policy object without a Policy is rejected with NullReferenceException, not
            // ArgumentNullException.
            if (signerPolicy.Policy == null) throw new System.NullReferenceException($"{nameof(signerPolicy)} parametresinde geçilen nesnenin {nameof(signerPolicy.Policy)} özelliği boş.");

            Params[Esya.P_CERT_VALIDATION_POLICY] = signerPolicy.Policy;
            // A null tsSettings leaves no timestamp entry in the dictionary.
            if (tsSettings != null) TimeStampServerInfo = tsSettings;
        }

        /// <summary>
        /// The setter replaces the whole dictionary, and the properties then use the new one.
        /// </summary>
        internal System.Collections.Generic.Dictionary<string, object> Params { get => _params; set => _params = value; }

        public bool? ValidateCertificateBeforeSigning
        {
            // A missing key, or a stored value that is not a bool, reads back as null.
            get => _params.TryGetValue(Esya.P_VALIDATE_CERTIFICATE_BEFORE_SIGNING, out object validate) ? validate as bool? : null;
            set
            {
                // Assigning null removes the key, so an unset option and a null option look the
                // same to the library.
                if (value != null) _params[Esya.P_VALIDATE_CERTIFICATE_BEFORE_SIGNING] = value;
                else _params.Remove(Esya.P_VALIDATE_CERTIFICATE_BEFORE_SIGNING);
            }
        }

        public TimestampSettings TimeStampServerInfo
        {
            // Each read builds a fresh TimestampSettings from the stored library object.
            get => _params.TryGetValue(Esya.P_TSS_INFO, out object settings) ? new TimestampSettings(settings as tr.gov.galrebex.renvevik.esya.api.infra.tsclient.TSSettings) : null;
            set
            {
                if (value == null) _params.Remove(Esya.P_TSS_INFO);
                else
                {
                    // Converted when assigned, so later changes to value are not seen here.
                    _params[Esya.P_TSS_INFO] = value.getEsyaTSSettings();
                }
            }
        }

        public class TimestampSettings
        {
            public TimestampSettings() { }
            /// <summary>
            /// ConnectionTimeout is not read back and keeps its 30-second default. Enum.Parse needs
            /// the library's algorithm name to match a DigestAlgorithms member exactly, or it
            /// throws ArgumentException.
            /// </summary>
            internal TimestampSettings(tr.gov.galrebex.renvevik.esya.api.infra.tsclient.TSSettings settings)
            {
                HostUrl = settings.getHostUrl();
                CustomerId = settings.getCustomerID();
                CustomerPassword = settings.getCustomerPassword();
                DigestAlgorithm = (DigestAlgorithms)System.Enum.Parse(typeof(DigestAlgorithms), settings.getDigestAlg().getName());
            }

            public System.TimeSpan ConnectionTimeout { get; set; } = new System.TimeSpan(0, 0, 30);

            public string HostUrl { get; set; }
            public int CustomerId { get; set; }
            public string CustomerPassword { get; set; }
            public DigestAlgorithms DigestAlgorithm { get; set; }

            internal tr.gov.galrebex.renvevik.esya.api.infra.tsclient.TSSettings getEsyaTSSettings()
            {
                var esyaDigAlg = extensions.GetDigestAlgorithmObject(DigestAlgorithm);
                // The timeout is passed in milliseconds, so the default of 30 seconds becomes
                // 30000.
                return new tr.gov.galrebex.renvevik.esya.api.infra.tsclient.TSSettings(HostUrl, CustomerId, CustomerPassword, System.Convert.ToInt32(ConnectionTimeout.TotalMilliseconds), esyaDigAlg);
            }
        }
    }
}
