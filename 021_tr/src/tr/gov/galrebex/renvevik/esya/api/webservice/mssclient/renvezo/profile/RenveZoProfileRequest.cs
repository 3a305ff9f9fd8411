/*
 * Queries the profile web service for one mobile user and wraps the reply in a
 * RenveZoProfileResponse. The constructor checks the license, points the generated client at the
 * profile URL from MSSParams and applies the connection timeout. It then fills a single request
 * object with the version, the application credentials and the service DNS name. Each sendRequest
 * call writes only the MSISDN and the transaction id into that same object before sending it, so
 * the parts built by setMSSParams must already exist. Any failure in the call is logged and
 * rethrown as ESYAException.
 */
using System;
using System.ServiceModel;
using log4net;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel.Channels;
using tr.gov.galrebex.renvevik.esya.api.asn.x509;
using tr.gov.galrebex.renvevik.esya.api.common;
using tr.gov.galrebex.renvevik.esya.api.common.schema1_2;
using tr.gov.galrebex.renvevik.esya.api.infra.mobile;
using tr.gov.galrebex.renvevik.esya.api.webservice.mssclient.transaction.status;
using tr.gov.galrebex.renvevik.esya.api.webservice.mssclient.renvezo.stub.profile;
using tr.gov.galrebex.renvevik.esya.api.crypto.util;
using tr.gov.galrebex.renvevik.esya.api.webservice.mssclient.transaction.profile;
using tr.gov.galrebex.renvevik.esya.api.webservice.mssclient.wrapper;
using Type = System.Type;

namespace tr.gov.galrebex.renvevik.esya.api.webservice.mssclient.renvezo.profile
{
    public class RenveZoProfileRequest : IProfileRequest
    {
        private static readonly ILog LOGGER = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private MSSParams mMSSParams;
        /// <summary>
        /// One generated client and one request object serve every call on this instance, and
        /// sendRequest overwrites the per-call fields in place.
        /// </summary>
        private readonly MSS_ProfileQueryClient mService = new MSS_ProfileQueryClient();
        private readonly MSS_ProfileReqType mStatusRequest = new MSS_ProfileReqType();

        public RenveZoProfileRequest(MSSParams aParams)
        {
            // The license check runs before any client setup, so a failed check stops
            // construction.
            EMSSPClientUtil.CheckLicense();
            var url = aParams.GetMsspProfileQueryUrl();
            // With no profile URL, the client keeps its own configured endpoint address.
            if (url != null)
            {
                mService.Endpoint.Address = new EndpointAddress(url);
            }
            int timeout = aParams.ConnectionTimeOutMs;
            // Zero or a negative value leaves the client's default operation timeout in place; for
            // example, 15000 becomes a 15-second limit.
            if (timeout > 0)
            {
                mService.InnerChannel.OperationTimeout = TimeSpan.FromMilliseconds(timeout);
            }
            LOGGER.Debug(JLog.getMessage("pre.renvezoprofile.ct"));
            setMSSParams(aParams);
            LOGGER.Debug(JLog.getMessage("post.renvezoprofile.ct"));
        }

        public void setMSSParams(MSSParams aParams)
        {
            mMSSParams = aParams;

            // Rebuilds AP_Info and MobileUser, so any MSISDN or transaction id from an earlier
            // call is dropped.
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
            // Instant is taken when the parameters are set, and sendRequest does not refresh it.
            mStatusRequest.AP_Info.Instant = DateTime.Now;

            mStatusRequest.MSSP_Info = new MessageAbstractTypeMSSP_Info();
            mStatusRequest.MSSP_Info.MSSP_ID = new MeshMemberType();
            mStatusRequest.MSSP_Info.MSSP_ID.DNSName = mMSSParams.DnsName;

            // An empty MobileUser is created here so that sendRequest can assign the MSISDN
            // directly.
            mStatusRequest.MobileUser = new MobileUserType();
        }

        public IProfileResponse sendRequest(string aMSISDN, string aApTransId)
        {
            LOGGER.Debug(JLog.getMessage("op.profile.pre.renvezoprofile"));

            // These two fields are the only per-call data; everything else comes from
            // setMSSParams.
            mStatusRequest.MobileUser.MSISDN = aMSISDN;
            mStatusRequest.AP_Info.AP_TransID = aApTransId;

            try
            {
                MSS_ProfileRespType status = mService.MSS_ProfileQuery(mStatusRequest);

                LOGGER.Debug(JLog.getMessage("op.profile.post.renvezoprofile"));
                return new RenveZoProfileResponse(status);

            }
            catch (Exception e)
            {
                // The wrapped exception carries the same message that is logged, with the original
                // exception as its cause.
                String message = JLog.getMessage("op.profile.err.renvezoprofile");
                LOGGER.Error(message, e);
                throw new ESYAException(message, e);
            }
        }

    }
}
