/*
 * Carries the inputs for a mobile signing request between a caller and an IMobileSigner.
 */
namespace TalleZo.MobileSignature
{
    using TalleZo.MobileSignatureService;
    using static TalleZo.MobileSign;
    using tr.gov.galrebex.renvevik.esya.api.cmssignature.signature;

    public class MobileSignRequestDto
    {
        public string OriginalFilePath { get; set; }

        public byte[] ContentData { get; set; }

        public string PhoneNumber { get; set; }

        public GsmOperator GsmOperator { get; set; }

        public string DisplayText { get; set; }

        public BaseSignedData BaseSignedData { get; set; }

        /// <summary>
        /// Same type that VodafoneMobilSigner.GetFingerPrint returns; VodafoneMobilSigner.Sign
        /// forwards it unchanged to the service.
        /// </summary>
        public VodafoneFingerPrintResult VodafoneFingerPrintResult { get; set; }
    }
}
