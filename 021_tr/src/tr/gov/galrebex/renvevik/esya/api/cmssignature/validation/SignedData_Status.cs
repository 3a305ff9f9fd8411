namespace tr.gov.galrebex.renvevik.esya.api.cmssignature.validation
{
    public enum SignedData_Status
    {
        /// <summary>Every signer and counter-signer validated.</summary>
        ALL_VALID,
        /// <summary>At least one signer or counter-signer did not validate.</summary>
        NOT_ALL_VALID
    }
}
