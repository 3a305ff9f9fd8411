/*
 * Carries a validation outcome as a nullable bool: true, false or no value.
 */
namespace TalleZo
{
    public interface ICertificateValidationResult
    {
        bool? IsValidationSuccess { get; }
    }
}
