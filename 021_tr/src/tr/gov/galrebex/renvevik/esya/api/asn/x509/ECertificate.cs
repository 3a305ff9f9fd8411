using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Asn1.X509.Qualified;
using tr.gov.galrebex.renvevik.esya.api.common.asn1;
using tr.gov.galrebex.renvevik.esya.api.common.util;
using BigInteger = Org.BouncyCastle.Math.BigInteger;
using Certificate = tr.gov.galrebex.renvevik.esya.asn.x509.Certificate;
using TBSCertificate = tr.gov.galrebex.renvevik.esya.asn.x509.TBSCertificate;
using UtilTime = tr.gov.galrebex.renvevik.esya.asn.util.UtilTime;

namespace tr.gov.galrebex.renvevik.esya.api.asn.x509
{
    /// <summary>
    /// X.509 certificate decoded through the generated Certificate class, with the rules callers
    /// rely on: qualified (QC statement QcCompliance), fiscal seal ("mali mühür": one of the
    /// configured certificate-policy OIDs), time-stamping / OCSP signing (extended key usage).
    /// </summary>
    public class ECertificate
    {
        internal const string OID_QC_STATEMENTS = "1.3.6.1.5.5.7.1.3";
        internal const string OID_QC_COMPLIANCE = "0.4.0.1862.1.1";
        internal const string OID_CERTIFICATE_POLICIES = "2.5.29.32";
        internal const string OID_EXTENDED_KEY_USAGE = "2.5.29.37";
        internal const string OID_KP_TIME_STAMPING = "1.3.6.1.5.5.7.3.8";
        internal const string OID_KP_OCSP_SIGNING = "1.3.6.1.5.5.7.3.9";
        internal const string OID_AUTHORITY_INFO_ACCESS = "1.3.6.1.5.5.7.1.1";
        internal const string OID_AD_OCSP = "1.3.6.1.5.5.7.48.1";
        internal const string OID_SUBJECT_ALT_NAME = "2.5.29.17";
        internal const string OID_CRL_DISTRIBUTION_POINTS = "2.5.29.31";

        /// <summary>
        /// appSettings key of the application's configuration file that lists the certificate
        /// policy OIDs of fiscal-seal certificates (separated by ',', ';' or white space). The
        /// OIDs are not part of this library.
        /// </summary>
        public const string MALI_MUHUR_POLICY_OIDS_SETTING = "MaliMuhurPolicyOIDs";

        private static List<string> sMaliMuhurPolicyOIDs;

        private readonly byte[] mEncoded;
        private readonly Certificate mCertificate;

        public ECertificate(byte[] aEncoded)
        {
            mEncoded = (byte[])aEncoded.Clone();
            mCertificate = AsnCoder.decode(new Certificate(), mEncoded);
        }

        public ECertificate(string aBase64)
            : this(Convert.FromBase64String(aBase64))
        { }

        public Certificate getObject()
        {
            return mCertificate;
        }

        private TBSCertificate tbs
        {
            get { return mCertificate.tbsCertificate; }
        }

        public EName getSubject()
        {
            return new EName(tbs.subject);
        }

        public EName getIssuer()
        {
            return new EName(tbs.issuer);
        }

        /// <summary>
        /// Issuer of the certificate's CRL: the directory name given as cRLIssuer in the first
        /// CRL distribution point that has one, otherwise the certificate issuer (RFC 5280
        /// 4.2.1.13).
        /// </summary>
        public EName getCRLIssuer()
        {
            byte[] value = getExtensions().getExtensionValue(OID_CRL_DISTRIBUTION_POINTS);
            if (value != null)
            {
                foreach (DistributionPoint dp in CrlDistPoint.GetInstance(Asn1Object.FromByteArray(value)).GetDistributionPoints())
                {
                    if (dp.CrlIssuer == null)
                        continue;
                    foreach (GeneralName name in dp.CrlIssuer.GetNames())
                    {
                        if (name.TagNo == GeneralName.DirectoryName)
                            return new EName(X509Name.GetInstance(name.Name).GetEncoded());
                    }
                }
            }
            return getIssuer();
        }

        /// <summary>
        /// Read from the INTEGER's content octets as they stand (two's complement), so a serial
        /// that a CA encoded with a superfluous leading byte still reads.
        /// </summary>
        public BigInteger getSerialNumber()
        {
            byte[] integer = AsnCoder.encode(tbs.serialNumber);
            return new BigInteger(TLVUtil.copyData(integer, TLVUtil.parseField(integer, 0)));
        }

        /// <summary>
        /// Serial number as upper-case hex of its two's-complement bytes (StringUtil form).
        /// </summary>
        public string getSerialNumberHex()
        {
            return StringUtil.ToString(getSerialNumber().ToByteArray());
        }

        /// <summary>
        /// The subject's e-mail attribute, else the first rfc822Name of the subject alternative
        /// name, else null.
        /// </summary>
        public string getEmail()
        {
            string email = getSubject().getEmailAttribute();
            if (email.Length > 0)
                return email;
            byte[] value = getExtensions().getExtensionValue(OID_SUBJECT_ALT_NAME);
            if (value != null)
            {
                foreach (GeneralName name in GeneralNames.GetInstance(Asn1Object.FromByteArray(value)).GetNames())
                {
                    if (name.TagNo == GeneralName.Rfc822Name)
                        return DerIA5String.GetInstance(name.Name).GetString();
                }
            }
            return null;
        }

        /// <summary>
        /// Start of the validity period, in local time.
        /// </summary>
        public DateTime? getNotBefore()
        {
            return UtilTime.timeToDate(tbs.validity.notBefore);
        }

        /// <summary>
        /// End of the validity period, in local time.
        /// </summary>
        public DateTime? getNotAfter()
        {
            return UtilTime.timeToDate(tbs.validity.notAfter);
        }

        /// <summary>
        /// True when the QC statements extension holds the QcCompliance statement
        /// (ETSI EN 319 412-5).
        /// </summary>
        public bool isQualifiedCertificate()
        {
            byte[] value = getExtensions().getExtensionValue(OID_QC_STATEMENTS);
            if (value == null)
                return false;
            foreach (Asn1Encodable statement in Asn1Sequence.GetInstance(Asn1Object.FromByteArray(value)))
            {
                if (QCStatement.GetInstance(statement).StatementId.Id == OID_QC_COMPLIANCE)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// True when the certificate policies include one of the fiscal-seal policy OIDs set in
        /// the application's configuration (MALI_MUHUR_POLICY_OIDS_SETTING); with none set, no
        /// certificate is a fiscal seal.
        /// </summary>
        public bool isMaliMuhurCertificate()
        {
            List<string> maliMuhurOIDs = getMaliMuhurPolicyOIDs();
            foreach (string policy in getPolicyOIDs())
            {
                if (maliMuhurOIDs.Contains(policy))
                    return true;
            }
            return false;
        }

        public bool isTimeStampingCertificate()
        {
            return hasExtendedKeyUsage(OID_KP_TIME_STAMPING);
        }

        public bool isOCSPSigningCertificate()
        {
            return hasExtendedKeyUsage(OID_KP_OCSP_SIGNING);
        }

        /// <summary>
        /// True when subject and issuer are the same name (RFC 5280 self-issued).
        /// </summary>
        public bool isSelfIssued()
        {
            return Org.BouncyCastle.Utilities.Arrays.AreEqual(getSubject().getEncoded(), getIssuer().getEncoded());
        }

        /// <summary>
        /// URLs of the OCSP responders named in the authority-information-access extension.
        /// </summary>
        public List<string> getOCSPAdresses()
        {
            List<string> urls = new List<string>();
            byte[] value = getExtensions().getExtensionValue(OID_AUTHORITY_INFO_ACCESS);
            if (value == null)
                return urls;
            foreach (AccessDescription ad in AuthorityInformationAccess.GetInstance(Asn1Object.FromByteArray(value)).GetAccessDescriptions())
            {
                if (ad.AccessMethod.Id == OID_AD_OCSP && ad.AccessLocation.TagNo == GeneralName.UniformResourceIdentifier)
                    urls.Add(DerIA5String.GetInstance(ad.AccessLocation.Name).GetString());
            }
            return urls;
        }

        /// <summary>
        /// The DER the certificate was read from.
        /// </summary>
        public byte[] getBytes()
        {
            return (byte[])mEncoded.Clone();
        }

        public byte[] getSignatureValue()
        {
            return DerBitString.GetInstance(AsnCoder.toBC(mCertificate.signature)).GetOctets();
        }

        public X509Certificate2 asX509Certificate2()
        {
            return new X509Certificate2(mEncoded);
        }

        public EAlgorithmIdentifier getPublicKeyAlgorithm()
        {
            return new EAlgorithmIdentifier(tbs.subjectPublicKeyInfo.algorithm);
        }

        public EExtensions getExtensions()
        {
            return new EExtensions(tbs.extensions);
        }

        internal byte[] getSubjectPublicKeyInfoEncoded()
        {
            return AsnCoder.encode(tbs.subjectPublicKeyInfo);
        }

        private List<string> getPolicyOIDs()
        {
            List<string> oids = new List<string>();
            byte[] value = getExtensions().getExtensionValue(OID_CERTIFICATE_POLICIES);
            if (value == null)
                return oids;
            foreach (PolicyInformation policy in CertificatePolicies.GetInstance(Asn1Object.FromByteArray(value)).GetPolicyInformation())
                oids.Add(policy.PolicyIdentifier.Id);
            return oids;
        }

        private bool hasExtendedKeyUsage(string aPurposeOid)
        {
            byte[] value = getExtensions().getExtensionValue(OID_EXTENDED_KEY_USAGE);
            if (value == null)
                return false;
            foreach (DerObjectIdentifier purpose in ExtendedKeyUsage.GetInstance(Asn1Object.FromByteArray(value)).GetAllUsages())
            {
                if (purpose.Id == aPurposeOid)
                    return true;
            }
            return false;
        }

        private static List<string> getMaliMuhurPolicyOIDs()
        {
            if (sMaliMuhurPolicyOIDs == null)
                sMaliMuhurPolicyOIDs = splitOIDs(AppSettings.get(MALI_MUHUR_POLICY_OIDS_SETTING));
            return sMaliMuhurPolicyOIDs;
        }

        /// <summary>
        /// Test-only: replaces the fiscal-seal policy OIDs read from the configuration.
        /// </summary>
        internal static void setMaliMuhurPolicyOIDs(string aOIDs)
        {
            sMaliMuhurPolicyOIDs = splitOIDs(aOIDs);
        }

        private static List<string> splitOIDs(string aOIDs)
        {
            List<string> oids = new List<string>();
            if (aOIDs != null)
                oids.AddRange(aOIDs.Split(new[] { ',', ';', ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries));
            return oids;
        }
    }
}
