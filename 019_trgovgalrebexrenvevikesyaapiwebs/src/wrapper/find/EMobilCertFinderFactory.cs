/*
 * Chooses a certificate finder by testing the issuer name for fixed substrings, after a license
 * check that runs on every call.
 */
using System;

namespace tr.gov.galrebex.renvevik.esya.api.webservice.mssclient.wrapper.find
{

    public static class EMobilCertFinderFactory
    {


        public static ICertificateFinder GetCertFinder(String certIssuerName)
        {
            EMSSPClientUtil.CheckLicense();
            ICertificateFinder certificateFinder = null;
            // A name that passes both tests gets the first finder. A name that passes none throws,
            // so null is never returned, and a null name fails at Contains.
            if (certIssuerName.Contains(ao.ap.af()) || certIssuerName.Contains(ao.ap.aG()))
            {
                certificateFinder = new EGuvenCertificateFinder();
            }
            else if (certIssuerName.Contains(ao.ap.ag()))
                {
                    certificateFinder = new KamuSmCertificateFinder();
                }
                else
                {
                    throw new Exception(ao.ap.aH());
                }

            return certificateFinder;
        }
    }
}
