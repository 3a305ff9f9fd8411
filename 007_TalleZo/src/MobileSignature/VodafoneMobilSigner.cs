/*
 * Hands Vodafone fingerprinting and signing to a SOAP service. Each call opens a fresh
 * MobileSignatureServiceSoapClient, closes it in finally, writes any failure to the console and
 * rethrows it. The VodafoneFingerPrintResult that GetFingerPrint returns is the value Sign later
 * sends from the request DTO, together with the phone number and display text.
 */
namespace TalleZo.MobileSignature
{
    using System;
    using TalleZo.MobileSignature.Interfaces;
    using TalleZo.MobileSignatureService;

    public class VodafoneMobilSigner : IMobileSigner
    {
        public object GetFingerPrint(string phoneNumber, MobileSign.GsmOperator gsmOperator, string contentHashData)
        {
            VodafoneFingerPrintResult fp = null;
            MobileSignatureServiceSoapClient client = null;
            try
            {
                client = new MobileSignatureServiceSoapClient();
                // The gsmOperator argument is not sent; only the phone number and hash reach the
                // service.
                fp = client.GetVodafoneFingerPrint(phoneNumber, contentHashData);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
            finally
            {
                // Null-conditional because the client constructor may throw before client is
                // assigned.
                client?.Close();
            }

            return fp;
        }

        public byte[] Sign(MobileSignRequestDto reqDto)
        {
            MobileSignatureServiceSoapClient client = null;
            var signedData = string.Empty;
            try
            {
                var req = getMobileSignReq(reqDto);
                client = new MobileSignatureServiceSoapClient();
                signedData = client.GetVodafoneSignature(req);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
            finally
            {
                client?.Close();
            }
            

            // The service answers with Base64 text; decoding yields the raw signature bytes, and
            // text that is not valid Base64 throws FormatException here.
            return Convert.FromBase64String(signedData);
        }

        public Type FingerPritnResultType => typeof(VodafoneFingerPrintResult);

        /// <summary>
        /// Only these three DTO fields are sent; ContentData, OriginalFilePath and BaseSignedData
        /// are not read.
        /// </summary>
        private VodafoneMobileSignReq getMobileSignReq(MobileSignRequestDto dto)
        {
            return new VodafoneMobileSignReq()
            {
                FingerPrintResult = dto.VodafoneFingerPrintResult,
                PhoneNumber = dto.PhoneNumber,
                DisplayText = dto.DisplayText
            };
        }
    }
}
