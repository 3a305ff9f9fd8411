/*
 * Wraps a status query reply and reads the MSISDN, the status and the signature bytes from it on
 * demand. None of the getters checks for null, so each one assumes the reply carries the part it
 * reads.
 */
using tr.gov.galrebex.renvevik.esya.api.common;
using tr.gov.galrebex.renvevik.esya.api.common.schema1_2;
using tr.gov.galrebex.renvevik.esya.api.infra.mobile;
using tr.gov.galrebex.renvevik.esya.api.webservice.mssclient.transaction.status;
using tr.gov.galrebex.renvevik.esya.api.webservice.mssclient.renvezo.stub.status;


namespace tr.gov.galrebex.renvevik.esya.api.webservice.mssclient.renvezo.status
{
    public class RenveZoStatusResponse : IStatusResponse
    {
        private readonly MSS_StatusRespType mStatusResponse;

        public RenveZoStatusResponse(MSS_StatusRespType aStatusResponse)
        {
            mStatusResponse = aStatusResponse;
        }

        public string getMSISDN()
        {
            return mStatusResponse.MobileUser.MSISDN;
        }

        public Status getStatus()
        {
            return new Status(mStatusResponse.Status.StatusCode.Value,
                mStatusResponse.Status.StatusMessage);

        }

        public byte[] getSignature()
        {
            // This throws when the reply has no MSS_Signature, whereas RenveZoSignatureResponse
            // returns null in that case.
            return mStatusResponse.MSS_Signature.Base64Signature;
        }
    }
}
