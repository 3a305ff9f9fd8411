/*
 * A factory that hands out the three request types for this service, making a new instance on
 * every call. Each constructor runs the license check and builds its own generated client from the
 * given MSSParams. The returned requesters share no connection or request state.
 */
using tr.gov.galrebex.renvevik.esya.api.infra.mobile;
using tr.gov.galrebex.renvevik.esya.api.webservice.mssclient.provider;
using tr.gov.galrebex.renvevik.esya.api.webservice.mssclient.transaction.profile;
using tr.gov.galrebex.renvevik.esya.api.webservice.mssclient.transaction.signature;
using tr.gov.galrebex.renvevik.esya.api.webservice.mssclient.transaction.status;
using tr.gov.galrebex.renvevik.esya.api.webservice.mssclient.renvezo.signature;
using tr.gov.galrebex.renvevik.esya.api.webservice.mssclient.renvezo.status;
using tr.gov.galrebex.renvevik.esya.api.webservice.mssclient.wrapper;
using tr.gov.galrebex.renvevik.esya.api.webservice.mssclient.renvezo.profile;

namespace tr.gov.galrebex.renvevik.esya.api.webservice.mssclient.renvezo.provider
{
    public class RenveZoMSSProvider : IMSSProvider
    {
        public IProfileRequest getProfileRequester(MSSParams aParams)
        {
            return new RenveZoProfileRequest(aParams);
        }

        /// <summary>
        /// The status requester takes no service URL from aParams; it keeps its client's endpoint
        /// until setServiceUrl is called.
        /// </summary>
        public IStatusRequest getStatusRequester(MSSParams aParams)
        {
            return new RenveZoStatusRequest(aParams);
        }

        public ISignatureRequest getSignatureRequester(MSSParams aParams)
        {
            return new RenveZoSignatureRequest(aParams);
        }
    }
}
