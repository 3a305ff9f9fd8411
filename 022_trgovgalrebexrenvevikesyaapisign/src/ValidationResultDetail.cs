namespace tr.gov.galrebex.renvevik.esya.api.signature
{
    /// <summary>
    /// Numbering 0, 1, 2 is that of 007's ValidationResultType, which casts this enum.
    /// </summary>
    public enum ResultType
    {
        VALID,
        INVALID,
        INCOMPLETE
    }

    /// <summary>
    /// One check of a validation: what was checked (getCheckMessage), how it came out
    /// (getCheckResult) and its result type.
    /// </summary>
    public interface ValidationResultDetail
    {
        string getCheckMessage();

        string getCheckResult();

        ResultType getResultType();
    }
}
