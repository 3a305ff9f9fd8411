/*
 * The overall status and the per-signer text produced by SignedDataValidation.verify; both are
 * fixed when the result is made.
 */
namespace tr.gov.galrebex.renvevik.esya.api.cmssignature.validation
{
    public class SignedDataValidationResult
    {
        private readonly SignedData_Status mStatus;
        private readonly string mDescription;

        /// <summary>
        /// Internal, so results are only created inside this assembly, by the validation code.
        /// </summary>
        internal SignedDataValidationResult(SignedData_Status aStatus, string aDescription)
        {
            mStatus = aStatus;
            mDescription = aDescription;
        }

        public SignedData_Status getSDStatus()
        {
            return mStatus;
        }

        /// <summary>One line for each signer (counter-signers indented) with what failed.</summary>
        public string getDescription()
        {
            return mDescription;
        }

        public override string ToString()
        {
            return mDescription;
        }
    }
}
