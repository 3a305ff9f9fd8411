/*
 * A read-only view over a signing reply that exposes its status, signature bytes, transaction id
 * and MSISDN straight from the stored response. It does no parsing of its own; each getter reads
 * the stub object at the moment it is called.
 */
using System;
using tr.gov.galrebex.renvevik.esya.api.common;
using tr.gov.galrebex.renvevik.esya.api.common.schema1_2;
using tr.gov.galrebex.renvevik.esya.api.infra.mobile;
using tr.gov.galrebex.renvevik.esya.api.webservice.mssclient.transaction.signature;
using tr.gov.galrebex.renvevik.esya.api.webservice.mssclient.renvezo.stub.signature;

namespace tr.gov.galrebex.renvevik.esya.api.webservice.mssclient.renvezo.signature
{
    public class RenveZoSignatureResponse : ISignatureResponse
    {
        private readonly MSS_SignatureRespType mSignatureResponse;

        public RenveZoSignatureResponse(MSS_SignatureRespType aResponse)
        {
            mSignatureResponse = aResponse;
        }

        public Status getStatus()
        {
            // Assumes the reply has a Status with a StatusCode; unlike the profile response, this
            // getter has no null check.
            return new Status(mSignatureResponse.Status.StatusCode.Value,
                mSignatureResponse.Status.StatusMessage);
        }

        public byte[] getSignature()
        {
            SignatureType signatureType = mSignatureResponse.MSS_Signature;
            // A reply without MSS_Signature yields null instead of throwing.
            if (signatureType == null)
            {
                return null;
            }
            return mSignatureResponse.MSS_Signature.Base64Signature;
        }

        public byte[] getRawSignature()
        {
            // This always returns null; only the signature from MSS_Signature is available.
            return null;
        }

        public String getTransId()
        {
            return mSignatureResponse.MSSP_TransID;
        }

        public String getMSISDN()
        {
            return mSignatureResponse.MobileUser.MSISDN;
        }
    }
}
