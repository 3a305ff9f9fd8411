/*
 * Carries the PIN and the list position of the certificate to log in with.
 */
namespace SmartCardSignature
{
    public class SmartCardModel
    {
        public string PinCode { get; set; }
        public int CertificateId { get; set; }

    }
}
