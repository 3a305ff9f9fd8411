/*
 * Queries a SOAP status service about one signing transaction and wraps the reply. The constructor
 * checks the license and copies the parameters into a single request object. sendRequest then
 * writes both transaction IDs onto that object, calls the client and returns a
 * RalrovanStatusResponse. The client and request object are reused for every send, so setMSSParams
 * and setServiceUrl affect all later queries.
 */
using System;
using log4net;
using System.Reflection;
using tr.gov.galrebex.renvevik.esya.api.common;
using tr.gov.galrebex.renvevik.esya.api.webservice.mssclient.ralrovan.stub;
using tr.gov.galrebex.renvevik.esya.api.webservice.mssclient.transaction.status;
using tr.gov.galrebex.renvevik.esya.api.webservice.mssclient.wrapper;

namespace tr.gov.galrebex.renvevik.esya.api.webservice.mssclient.ralrovan.status
{
    public class RalrovanStatusRequest : IStatusRequest
    {
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private MSSParams mMSSParams;
        /// <summary>
        /// Both objects are created once per instance, so values written to mStatusRequest persist
        /// from one sendRequest to the next.
        /// </summary>
        private readonly MSS_StatusQueryPortTypeClient mClient = new MSS_StatusQueryPortTypeClient();
        private readonly MSS_StatusReqType mStatusRequest = new MSS_StatusReqType();

        public RalrovanStatusRequest(MSSParams aParams)
        {
            // The license check comes first, so if it throws, no parameters are set.
            EMSSPClientUtil.CheckLicense();

            logger.Debug(RENVEVIKLocalizer.Instance.GetLocalized("RENVEVIKStatusRequestConstruct"));
            setMSSParams(aParams);
            logger.Debug(RENVEVIKLocalizer.Instance.GetLocalized("RENVEVIKStatusRequestConstructSuccess"));            
        }
        public void setMSSParams(MSSParams aParams) {
            mMSSParams = aParams;
            initStatusRequestParams();
        }

        public void setServiceUrl(string aServiceUrl)
        {
            mClient.Endpoint.Address = new System.ServiceModel.EndpointAddress((aServiceUrl));
        }

        /// <summary>
        /// AP_Info and MSSP_Info are replaced wholesale, so an AP_TransID left by an earlier send
        /// is lost until sendRequest sets it again.
        /// </summary>
        private void initStatusRequestParams()
        {
            mStatusRequest.MajorVersion = mMSSParams.MajorVersion;
            mStatusRequest.MinorVersion = mMSSParams.MinorVersion;

            // doldur AP_Info
            mStatusRequest.AP_Info = new MessageAbstractTypeAP_Info();
            mStatusRequest.AP_Info.AP_ID = mMSSParams.AP_ID;
            mStatusRequest.AP_Info.AP_PWD = mMSSParams.PWD;
            // Instant is stamped when the parameters are set, not when a query is sent.
            mStatusRequest.AP_Info.Instant = DateTime.Now;

            // doldur MSSP_Info
            mStatusRequest.MSSP_Info = new MessageAbstractTypeMSSP_Info();
            mStatusRequest.MSSP_Info.MSSP_ID = new MeshMemberType();
            mStatusRequest.MSSP_Info.MSSP_ID.DNSName = mMSSParams.DnsName;
        }

        public IStatusResponse sendRequest(String aMsspTransId, String aApTransId)
        {
            logger.Debug(RENVEVIKLocalizer.Instance.GetLocalized("RalrovanStatusRequestSendStart"));
            mStatusRequest.MSSP_TransID = aMsspTransId;
            // AP_Info cannot be null here, because the constructor runs initStatusRequestParams
            // first.
            mStatusRequest.AP_Info.AP_TransID = aApTransId;

            try
            {
                MSS_StatusRespType statusResponse = mClient.MSS_StatusQuery(mStatusRequest);

                logger.Debug(RENVEVIKLocalizer.Instance.GetLocalized("RalrovanStatusRequestSendSuccess"));

                return new RalrovanStatusResponse(statusResponse);
            }
            catch (Exception e)
            {
                // Any failure in the call or in wrapping the reply is logged and rethrown as
                // ESYAException, with the original as the inner exception.
                string errMsg = RENVEVIKLocalizer.Instance.GetLocalized("RalrovanStatusRequestSendError");
                logger.Error(errMsg, e);
                throw new ESYAException(errMsg, e);
            }
        }
    }
}
