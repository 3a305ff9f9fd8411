using System.Collections.Generic;

namespace tr.gov.galrebex.renvevik.esya.api.signature
{
    /// <summary>
    /// "All valid" must be 0: 007 compares the result type with 0.
    /// </summary>
    public enum ContainerValidationResultType
    {
        ALL_VALID,
        CONTAINS_INVALID,
        CONTAINS_INCOMPLETE
    }

    /// <summary>
    /// Results of every top-level signature of a container.
    /// </summary>
    public interface ContainerValidationResult
    {
        ContainerValidationResultType getResultType();

        Dictionary<Signature, SignatureValidationResult> getSignatureValidationResults();
    }
}
