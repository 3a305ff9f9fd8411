/*
 * Looks up a certificate's bytes by serial number with a directory read. The read address is built
 * from the static host string, and one retry is made with the serial's first two characters
 * dropped when the first read returns null and the serial starts with a given prefix.
 */
using System;
using tr.gov.galrebex.renvevik.esya.api.webservice.mssclient.tools;

namespace tr.gov.galrebex.renvevik.esya.api.webservice.mssclient.wrapper.find
{
    public class EGuvenCertificateFinder : ICertificateFinder
    {
        /// <summary>
        /// The field is not readonly, so assigning it changes the host for every later lookup.
        /// </summary>
        public static String EGUVEN_LDAP_IP = ao.ap.aN();

        public byte[] find(String certSerial)
        {

            byte[] certData = BaglantiUtil.dizindenVeriOku(ao.ap.aL()
                                                           + EGUVEN_LDAP_IP + ao.ap.al() + certSerial +
                                                           ao.ap.aM(), null);
            if (certData == null && certSerial.StartsWith(ao.ap.am()))
            {
                String certSerial2 = certSerial.Substring(2);
                certData = BaglantiUtil.dizindenVeriOku(ao.ap.aL()
                                                        + EGUVEN_LDAP_IP + ao.ap.al() + certSerial2 +
                                                        ao.ap.aM(), null);
            }
            // Null when neither read returned data.
            return certData;
        }
        
    }
}
