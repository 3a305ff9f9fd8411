/*
 * Produces a spaced fingerprint string for a phone number, operator and content hash through the
 * external FingerPrintCalculator; this signer cannot sign, and Sign always throws
 * NotSupportedException.
 */
namespace TalleZo.MobileSignature
{
    using System;
    using System.Linq;
    using tr.gov.galrebex.renvevik.esya.api.infra.mobile;
    using TalleZo.MobileSignature.Interfaces;
    using ElveVio.Models.FingerPrintCalculator;

    public class EsyaMobilSigner : IMobileSigner
    {
        public object GetFingerPrint(string phoneNumber, MobileSign.GsmOperator gsmOperator, string contentHashData)
        {
            // The operator is cast by its underlying numeric value into the library's Operator
            // enum.
            var calculator = new FingerPrintCalculator(new PhoneNumberAndOperator(phoneNumber, (Operator)gsmOperator), contentHashData, null,
                false, null);
            var fingerPrintText = calculator.GetFingerPrintHexString();
            // Cuts the hex text into 4-character groups; Length/4 truncates, so for a 9-character
            // text only two groups come out and the last character is dropped.
            var parsedText = Enumerable.Range(0, fingerPrintText.Length/4)
                .Select(x => fingerPrintText.Substring(x*4, 4)).ToArray();

            // Joins with single spaces, e.g. "A1B2C3D4" becomes "A1B2 C3D4", matching the string
            // type that FingerPritnResultType reports.
            return string.Join(" ", parsedText);
        }

        public byte[] Sign(MobileSignRequestDto reqDto)
        {
            throw new System.NotSupportedException();
        }

        public Type FingerPritnResultType => typeof (string);
    }
}
