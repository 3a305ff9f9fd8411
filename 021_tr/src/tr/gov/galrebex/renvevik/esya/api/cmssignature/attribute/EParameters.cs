namespace tr.gov.galrebex.renvevik.esya.api.cmssignature.attribute
{
    /// <summary>
    /// Keys of the parameter map given to BaseSignedData.addSigner, Signer.addCounterSigner and
    /// SignedDataValidation.verify, with the type of value stored under each.
    /// </summary>
    public static class EParameters
    {
        /// <summary>bool: validate the signer certificate before signing.</summary>
        public const string P_VALIDATE_CERTIFICATE_BEFORE_SIGNING = "P_VALIDATE_CERTIFICATE_BEFORE_SIGNING";

        /// <summary>certificate.validation.policy.ValidationPolicy used to validate certificates.</summary>
        public const string P_CERT_VALIDATION_POLICY = "P_CERT_VALIDATION_POLICY";

        /// <summary>infra.tsclient.TSSettings of the timestamp server (ES-T and above).</summary>
        public const string P_TSS_INFO = "P_TSS_INFO";

        /// <summary>cmssignature.ISignable: the content of a detached signature.</summary>
        public const string P_EXTERNAL_CONTENT = "P_EXTERNAL_CONTENT";

        /// <summary>bool: only the references the signature itself carries are used in validation.</summary>
        public const string P_FORCE_STRICT_REFERENCE_USE = "P_FORCE_STRICT_REFERENCE_USE";
    }
}
