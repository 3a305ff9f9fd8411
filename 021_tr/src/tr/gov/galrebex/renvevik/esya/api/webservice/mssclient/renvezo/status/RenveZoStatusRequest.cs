/*
 * Asks the status service about an earlier transaction and wraps the reply in a
 * RenveZoStatusResponse. The constructor checks the license and fills one reusable request object
 * with versions, application credentials and the service DNS name from MSSParams. Unlike the
 * profile and signature requesters, it sets neither the endpoint address nor the timeout from the
 * parameters, so the client keeps its own endpoint until setServiceUrl is called. Each sendRequest
 * writes the two transaction ids into the shared request and sends it. Failures are logged and
 * rethrown as ESYAException.
 */
using log4net;
using System;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Channels;
using tr.gov.galrebex.renvevik.esya.api.asn.x509;
using tr.gov.galrebex.renvevik.esya.api.asn.x509.tool;
using tr.gov.galrebex.renvevik.esya.api.common;
using tr.gov.galrebex.renvevik.esya.api.common.schema1_2;
using tr.gov.galrebex.renvevik.esya.api.infra.mobile;
using tr.gov.galrebex.renvevik.esya.api.webservice.mssclient.transaction.status;
using tr.gov.galrebex.renvevik.esya.api.webservice.mssclient.renvezo.stub.status;
using tr.gov.galrebex.renvevik.esya.api.crypto.util;
using tr.gov.galrebex.renvevik.esya.api.webservice.mssclient.wrapper;
using Type = System.Type;

namespace tr.gov.galrebex.renvevik.esya.api.webservice.mssclient.renvezo.status
{
    public class RenveZoStatusRequest : IStatusRequest
    {

        private static readonly ILog LOGGER = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private MSSParams mMSSParams;
        private readonly MSS_StatusQueryPortTypeClient mService = new MSS_StatusQueryPortTypeClient();
        private readonly MSS_StatusReqType mStatusRequest = new MSS_StatusReqType();

        public RenveZoStatusRequest(MSSParams aParams)
        {
            EMSSPClientUtil.CheckLicense();
            LOGGER.Debug(JLog.getMessage("pre.renvezostatus.ct"));
            setMSSParams(aParams);
            LOGGER.Debug(JLog.getMessage("post.renvezostatus.ct"));
        }

        public void setMSSParams(MSSParams aParams)
        {
            mMSSParams = aParams;

            // Rebuilds AP_Info, so any AP transaction id from an earlier call is cleared until the
            // next sendRequest.
            setStatusQueryRequestFromMMSSParams();
        }

        public void setServiceUrl(String aServiceUrl)
        {
            mService.Endpoint.Address = new EndpointAddress(aServiceUrl);
        }


        private void setStatusQueryRequestFromMMSSParams()
        {
            mStatusRequest.MajorVersion = mMSSParams.MajorVersion;
            mStatusRequest.MinorVersion = mMSSParams.MinorVersion;

            mStatusRequest.AP_Info = new MessageAbstractTypeAP_Info();
            mStatusRequest.AP_Info.AP_ID = mMSSParams.AP_ID;
            mStatusRequest.AP_Info.AP_PWD = mMSSParams.PWD;
            // Instant records when the parameters were set, and sendRequest does not refresh it.
            mStatusRequest.AP_Info.Instant = DateTime.Now;

            mStatusRequest.MSSP_Info = new MessageAbstractTypeMSSP_Info();
            mStatusRequest.MSSP_Info.MSSP_ID = new MeshMemberType();

            mStatusRequest.MSSP_Info.MSSP_ID.DNSName = mMSSParams.DnsName;

        }

        public IStatusResponse sendRequest(String aMsspTransId, String aApTransId)
        {
            LOGGER.Debug(JLog.getMessage("op.status.pre.renvezostatus"));

            // aMsspTransId goes into MSSP_TransID, the same field that
            // RenveZoSignatureResponse.getTransId reads from a signing reply. The AP id goes into
            // the AP_Info that setMSSParams created.
            mStatusRequest.MSSP_TransID = aMsspTransId;
            mStatusRequest.AP_Info.AP_TransID = aApTransId;

            try
            {
                MSS_StatusRespType status = mService.MSS_StatusQuery(mStatusRequest);

                LOGGER.Debug(JLog.getMessage("op.status.post.renvezostatus"));
                return new RenveZoStatusResponse(status);

            }
            catch (Exception e)
            {
                // The logged message and the wrapped exception share one text, with the original
                // exception kept as the cause.
                String message = JLog.getMessage("op.status.err.renvezostatus");
                LOGGER.Error(message, e);
                throw new ESYAException(message, e);
            }
        }

    }
}
