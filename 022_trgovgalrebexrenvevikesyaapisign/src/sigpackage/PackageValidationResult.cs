using System.Collections.Generic;

namespace tr.gov.galrebex.renvevik.esya.api.signature.sigpackage
{
    /// <summary>
    /// Aggregate outcome of checking every signature in a package.
    /// </summary>
    public interface PackageValidationResult
    {
        /// <returns>Validation result type of this package</returns>
        PackageValidationResultType getResultType();

        /// <returns>Doc names of all signatures and their respective validation </returns>
        IDictionary<SignatureContainerEntry, ContainerValidationResult> getAllResults();
    }

    /// <summary>
    /// A single summary value for the whole package. Per-signature detail is in getAllResults.
    /// </summary>
    public enum PackageValidationResultType
    {
        /** Package validation is successful. (ie. All signatures validated true.)*/
        ALL_VALID,

        /** Some of the signatures in the package validated false.*/
        CONTAINS_INVALID,

        /** Tried to validate package packageType in a bad state.*/
        CONTAINS_INCOMPLETE
    };

}
