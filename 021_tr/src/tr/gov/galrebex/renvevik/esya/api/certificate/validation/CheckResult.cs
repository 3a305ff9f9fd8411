namespace tr.gov.galrebex.renvevik.esya.api.certificate.validation
{
    /// <summary>
    /// One check made while validating a certificate: what was checked, what came out, and whether
    /// it passed.
    /// </summary>
    public class CheckResult
    {
        private readonly string mCheckText;
        private readonly string mResultText;
        private readonly bool mSuccessful;

        internal CheckResult(string aCheckText, string aResultText, bool aSuccessful)
        {
            mCheckText = aCheckText;
            mResultText = aResultText;
            mSuccessful = aSuccessful;
        }

        public string getCheckText()
        {
            return mCheckText;
        }

        public string getResultText()
        {
            return mResultText;
        }

        public bool isSuccessful()
        {
            return mSuccessful;
        }

        public override string ToString()
        {
            return mCheckText + ": " + mResultText;
        }
    }
}
