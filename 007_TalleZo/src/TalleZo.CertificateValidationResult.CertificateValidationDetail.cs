/*
 * Copies the check text, result text and success flag of one library CheckResult into a plain
 * object whose setters are internal.
 */
using tr.gov.galrebex.renvevik.esya.api.certificate.validation;

namespace TalleZo
{
    public partial class CertificateValidationResult
    {
        public class CertificateValidationDetail
        {
            /// <summary>
            /// Leaves Success false and both strings null.
            /// </summary>
            internal CertificateValidationDetail()
            {

            }
            internal CertificateValidationDetail(CheckResult checkResult)
            {
                CheckText = checkResult.getCheckText();
                Result = checkResult.getResultText();
                Success = checkResult.isSuccessful();
            }

            public bool Success { get; internal set; }
            public string Result { get; internal set; }
            public string CheckText { get; internal set; }
        }
    }
}
