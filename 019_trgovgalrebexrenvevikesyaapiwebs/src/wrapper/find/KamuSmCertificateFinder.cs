/*
 * Fetches a certificate by joining the static repository address, the serial and a fixed suffix
 * into a URL and reading it.
 */
using System;
using tr.gov.galrebex.renvevik.esya.api.webservice.mssclient.tools;

namespace tr.gov.galrebex.renvevik.esya.api.webservice.mssclient.wrapper.find
{
    public class KamuSmCertificateFinder : ICertificateFinder
    {
        private static String sRepositoryUrl = ao.ap.aO();

        public byte[] find(String certSerial)
        {
            return BaglantiUtil.urldenVeriOku(sRepositoryUrl + certSerial + ao.ap.an());
        }


    }
}
