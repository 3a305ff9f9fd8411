/*
 * Reads a profile query reply: its status, its first profile URI, and certificate details carried
 * as loose XML elements. getProfileInfo walks every SignatureProfile entry and each of its extra
 * elements. It matches element names by substring against four names loaded from the message table
 * and copies the matching texts into a new ProfileInfo. When the same element appears in several
 * entries, the last one read wins. The reply is never read for a certificate.
 */
using System;
using System.Xml;
using tr.gov.galrebex.renvevik.esya.api.asn.x509;
using tr.gov.galrebex.renvevik.esya.api.common;
using tr.gov.galrebex.renvevik.esya.api.common.schema1_2;
using tr.gov.galrebex.renvevik.esya.api.common.util;
using tr.gov.galrebex.renvevik.esya.api.infra.mobile;
using tr.gov.galrebex.renvevik.esya.api.webservice.mssclient.transaction.profile;
using tr.gov.galrebex.renvevik.esya.api.webservice.mssclient.renvezo.stub.profile;
using tr.gov.galrebex.renvevik.esya.api.asn.oids;
using log4net;
using System.Reflection;

namespace tr.gov.galrebex.renvevik.esya.api.webservice.mssclient.renvezo.profile
{
    public class RenveZoProfileResponse : IProfileResponse
    {

        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly MSS_ProfileRespType mStatusResponse;

        /// <summary>
        /// Element names are looked up once, when the class is first used. Matching uses Contains,
        /// so a name that has a namespace prefix still matches.
        /// </summary>
        private static string SERIAL_NO_ELEM = JLog.getMessage("serial.no.elem");
        private static string ISSUER_NAME_ELEM = JLog.getMessage("issuer.name.elem");
        private static string ISSUER_DN_ELEM = JLog.getMessage("issuer.dn.elem");
        private static string HASH_VAL_ELEM = JLog.getMessage("hash.val.elem");

        public RenveZoProfileResponse(MSS_ProfileRespType aStatusResponse)
        {
            mStatusResponse = aStatusResponse;
        }

        public Status getStatus()
        {
            // A reply without a Status gives null rather than a Status object.
            if (mStatusResponse.Status == null)
                return null;
            return new Status(mStatusResponse.Status.StatusCode.Value,
                mStatusResponse.Status.StatusMessage);
        }

        public string getMSSUri()
        {
            // This needs at least one SignatureProfile entry; a null or empty array throws instead
            // of returning null.
            return mStatusResponse.SignatureProfile[0].mssURI;
        }

        public ProfileInfo getProfileInfo()
        {
            logger.Debug(JLog.getMessage("op.profile.parse.renvezoprofile"));

            string serial = null;
            string issuerName = null;
            string certIssuerDN = null;
            string certHash = null;
            string digestAlg = null;    

            mssURIType[] uris = mStatusResponse.SignatureProfile;
            // No profile entries means no ProfileInfo at all. Entries that lack the elements yield
            // a ProfileInfo whose fields stay null.
            if (uris == null)
                return null;
            foreach (mssURIType uri in uris)
            {
                XmlElement[] element = uri.Any;
                if (element == null)
                    continue;
                foreach (XmlElement el in element)
                {
                    string name = el.Name;

                    // The tests run in this order, so a name that contains more than one of the
                    // match strings is taken by the first test that hits.
                    if (name.Contains(SERIAL_NO_ELEM))
                    {
                        serial = el.InnerText;
                        // The decimal text becomes BouncyCastle's signed big-endian bytes before
                        // StringUtil formats it. For example, 255 gives the two bytes 0x00 0xFF,
                        // because the leading zero keeps the value positive. Text that is not a
                        // decimal integer makes the constructor throw.
                        serial = StringUtil.ToString(new Org.BouncyCastle.Math.BigInteger(serial, 10).ToByteArray());
                    }
                    else if (name.Contains(ISSUER_NAME_ELEM))
                    {
                        issuerName = el.InnerText;
                    }
                    else if (name.Contains(ISSUER_DN_ELEM))
                    {
                        certIssuerDN = el.InnerText;
                    }
                    else if (name.Contains(HASH_VAL_ELEM))
                    {
                        // The hash element is read by position: child 0 holds the digest algorithm
                        // and child 1 holds the hash value. With fewer than two children, Item
                        // returns null and the InnerText access throws.
                        certHash = el.ChildNodes.Item(1).InnerText;
                        digestAlg = el.ChildNodes.Item(0).InnerText;
                    }

                }
            }
            ProfileInfo aInfo = new ProfileInfo();
            aInfo.SetSerialNumber(serial);
            aInfo.SetIssuerName(issuerName);
            aInfo.SetCertIssuerDN(certIssuerDN);
            aInfo.SetCertHash(certHash);
            aInfo.setDigestAlg(digestAlg);
            logger.Debug(JLog.getMessage("op.profile.info.getsert.renvezoprofile") + serial + JLog.getMessage("op.profile.info.name.renvezoprofile") + issuerName);

            return aInfo;
        }

        public ECertificate getCertificate()
        {
            // This always returns null; the reply is not read for a certificate.
            return null;
        }

    }
}
