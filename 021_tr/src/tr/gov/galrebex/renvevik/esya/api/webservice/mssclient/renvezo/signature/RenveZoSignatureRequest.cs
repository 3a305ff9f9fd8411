/*
 * Sends a synchronous signing request for one mobile user and wraps the reply in a
 * RenveZoSignatureResponse. The constructor checks the license and sets the endpoint and
 * connection timeout from MSSParams. It then builds the fixed part of a single request object:
 * versions, application credentials, the service DNS name, empty user and data holders, the
 * display encoding and MIME type, the messaging mode and the timeout. sendRequest copies the
 * per-transaction fields from the ISignable into that same object and calls the service. Any
 * failure in the call is logged and rethrown as ESYAException.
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
using tr.gov.galrebex.renvevik.esya.api.webservice.mssclient.transaction.signature;
using tr.gov.galrebex.renvevik.esya.api.webservice.mssclient.renvezo.stub.signature;

using tr.gov.galrebex.renvevik.esya.api.crypto.util;
using tr.gov.galrebex.renvevik.esya.api.infra.certstore;
using tr.gov.galrebex.renvevik.esya.api.webservice.mssclient.wrapper;
using tr.gov.galrebex.renvevik.esya.api.webservice.mssclient.wrapper.signer;
using Type = System.Type;

namespace tr.gov.galrebex.renvevik.esya.api.webservice.mssclient.renvezo.signature
{
    public class RenveZoSignatureRequest : ISignatureRequest
    {

        private static readonly ILog LOGGER = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private MSSParams mMSSParams;
        /// <summary>
        /// The client and the request object live as long as the instance, so every sendRequest
        /// reuses and overwrites the same request.
        /// </summary>
        private readonly MSS_SignaturePortTypeClient mService = new MSS_SignaturePortTypeClient();
        private readonly MSS_SignatureReqType mSignatureRequest = new MSS_SignatureReqType();

        public RenveZoSignatureRequest(MSSParams aParams)
        {
            EMSSPClientUtil.CheckLicense();
            var url = aParams.GetMsspSignatureQueryUrl();
            if (url != null)
            {
                mService.Endpoint.Address = new EndpointAddress(url);
            }
            // A positive value in milliseconds becomes the operation timeout; for example, 60000
            // gives 60 seconds. Zero or less keeps the client default.
            int timeout = aParams.ConnectionTimeOutMs;
            if (timeout > 0)
            {
                mService.InnerChannel.OperationTimeout = TimeSpan.FromMilliseconds(timeout);
            }
            LOGGER.Debug(JLog.getMessage("pre.renvezosignature.ct"));
            setMSSParams(aParams);
            LOGGER.Debug(JLog.getMessage("post.renvezosignature.ct"));
        }

        public void setMSSParams(MSSParams aParams)
        {
            mMSSParams = aParams;

            // Replaces AP_Info, MobileUser and both data holders, which discards data written by
            // an earlier sendRequest.
            setSignatureQueryRequestFromMMSSParams();
        }

        public void setServiceUrl(String aServiceUrl)
        {
            mService.Endpoint.Address = new EndpointAddress(aServiceUrl);
        }


        public ISignatureResponse sendRequest(String aTransId, String aMSISDN, ISignable aSignable)
        {
            LOGGER.Debug(JLog.getMessage("op.signature.pre.renvezosignature"));

            // This runs outside the try block, so an exception from the ISignable, or from a
            // holder that was never created, reaches the caller unwrapped.
            setTransActionDataToStub(aTransId, aMSISDN, aSignable);

            try
            {
                MSS_SignatureRespType signature = mService.MSS_Signature(mSignatureRequest);
                LOGGER.Debug(JLog.getMessage("op.signature.post.renvezosignature"));
                return new RenveZoSignatureResponse(signature);

            }
            catch (Exception e)
            {
                String message = JLog.getMessage("op.signature.err.renvezosignature");
                LOGGER.Error(message, e);
                // The logged message and the wrapped exception share one text, with the original
                // exception kept as the cause.
                throw new ESYAException(message, e);
            }
        }

        private void setTransActionDataToStub(string aTransId, string aMSISDN, ISignable aSignable)
        {
            // Assumes that setSignatureQueryRequestFromMMSSParams has already created AP_Info,
            // MobileUser, DataToBeSigned and DataToBeDisplayed; without them these assignments
            // throw.
            mSignatureRequest.AP_Info.AP_TransID = aTransId;
            mSignatureRequest.MobileUser.MSISDN = aMSISDN;
            mSignatureRequest.DataToBeSigned.Value = aSignable.getValueToBeSigned();
            mSignatureRequest.DataToBeSigned.Encoding = aSignable.getEncoding();
            mSignatureRequest.DataToBeSigned.MimeType = aSignable.getMimeType();

            // Only the display value changes per call; its encoding and MIME type were fixed when
            // the parameters were set.
            mSignatureRequest.DataToBeDisplayed.Value = aSignable.getValueToBeDisplayed();

            // A fresh MSS_Format object is made on each call and carries the URL of the signable's
            // signature type.
            mSignatureRequest.MSS_Format = new mssURIType();
            mSignatureRequest.MSS_Format.mssURI = aSignable.getSignatureType().getSignatureUrl();

            // SignatureProfile is set only when a hash URI is given. When it is null, a profile
            // set by an earlier call on this instance stays in the request.
            if (aSignable.getHashURI() != null)
            {
                mssURIType hashType = new mssURIType();
                hashType.mssURI = aSignable.getHashURI();
                mSignatureRequest.SignatureProfile = hashType;
            }


        }

        private void setSignatureQueryRequestFromMMSSParams()
        {
            mSignatureRequest.MajorVersion = mMSSParams.MajorVersion;
            mSignatureRequest.MinorVersion = mMSSParams.MinorVersion;

            mSignatureRequest.AP_Info = new MessageAbstractTypeAP_Info();
            mSignatureRequest.AP_Info.AP_ID = mMSSParams.AP_ID;
            mSignatureRequest.AP_Info.AP_PWD = mMSSParams.PWD;
            mSignatureRequest.AP_Info.Instant = DateTime.Now;

            mSignatureRequest.MSSP_Info = new MessageAbstractTypeMSSP_Info();
            mSignatureRequest.MSSP_Info.MSSP_ID = new MeshMemberType();
            mSignatureRequest.MSSP_Info.MSSP_ID.DNSName = mMSSParams.DnsName;

            mSignatureRequest.MobileUser = new MobileUserType();

            mSignatureRequest.DataToBeSigned = new DataType();
            mSignatureRequest.DataToBeDisplayed = new DataType();
            // The display data always goes out with these fixed constants, whatever encoding the
            // signable reports for its data to be signed.
            mSignatureRequest.DataToBeDisplayed.Encoding = ParamsConstants.PARAMVAL_ENCODING_BASE64;
            mSignatureRequest.DataToBeDisplayed.MimeType = ParamsConstants.PARAMVAL_MIME_TYPE;
            // Synchronous mode means the signature is expected in the reply to this same call, and
            // that reply is what sendRequest wraps.
            mSignatureRequest.MessagingMode = MessagingModeType.synch;

            // The timeout is sent in seconds as a decimal string; for example, 120 becomes the
            // text 120.
            int lTimeout = mMSSParams.QueryTimeOutInSeconds;

            mSignatureRequest.TimeOut = (lTimeout.ToString()) ?? ParamsConstants.PARAMVAL_120_SEC_TIMEOUT;
        }

    }
}
