/*
 * Wraps one status reply and reads its parts only when a getter is called. Each getter walks
 * nested objects, so a reply missing MobileUser, Status or MSS_Signature throws at that getter.
 * getSignature also casts the signature item to byte[], which fails if the item holds another
 * type.
 */
using System;
using tr.gov.galrebex.renvevik.esya.api.infra.mobile;
using tr.gov.galrebex.renvevik.esya.api.webservice.mssclient.transaction.status;
using tr.gov.galrebex.renvevik.esya.api.webservice.mssclient.ralrovan.stub;

namespace tr.gov.galrebex.renvevik.esya.api.webservice.mssclient.ralrovan.status
{
    public class RalrovanStatusResponse : IStatusResponse
    {
        private readonly MSS_StatusRespType mMSSStatusRespType;

        public RalrovanStatusResponse(MSS_StatusRespType aStatusResponse)
        {
            mMSSStatusRespType = aStatusResponse;
        }
        public String getMSISDN()
        {
            return mMSSStatusRespType.MobileUser.MSISDN;
        }
        public Status getStatus()
        {
            return new Status(mMSSStatusRespType.Status.StatusCode.Value, mMSSStatusRespType.Status.StatusMessage);
        }
        public byte[] getSignature()
        {
            return (byte[])mMSSStatusRespType.MSS_Signature.Item;
        }
    }
}
