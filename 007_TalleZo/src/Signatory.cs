/*
 * Read-only wrappers over the signing library's signer objects. Signatory exposes one signer's
 * time, type, flags and counter-signers, each counter-signer wrapped as another Signatory. Its
 * nested Certificate wraps the signer certificate, and EName wraps a distinguished name.
 * Certificate creates its subject, issuer and CRL-issuer EName wrappers on first use and keeps
 * them. Instances come only from internal constructors, as SignedContent uses them.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Linq;
using tr.gov.galrebex.renvevik.esya.api.cmssignature.signature;

namespace TalleZo
{
    public class Signatory
    {
        private Signer signer;
        /// <summary>
        /// Wraps an already parsed signer; every property reads from it on demand.
        /// </summary>
        internal Signatory(Signer signer)
        {
            this.signer = signer;
        }
        /// <summary>
        /// Null when the library cannot supply a signing time, because any exception from getTime
        /// is swallowed.
        /// </summary>
        public DateTime? Time
        {
            get
            {
                try
                {
                    return signer.getTime();
                }
                catch
                {
                    return null;
                }
            }
        }
        /// <summary>
        /// Certificate wrapper created on first access and reused afterwards.
        /// </summary>
        Certificate cert;
        public Certificate SignerCertificate
        {
            get
            {
                if (cert == null)
                {
                    // getSignerCertificate must not return null here, since the Certificate
                    // constructor throws ArgumentNullException for null.
                    cert = new Certificate(signer.getSignerCertificate());
                }
                return cert;
            }
        }
        IEnumerable<Signatory> counterSigners;
        /// <summary>
        /// Null when the library reports no counter-signer list. The Select is lazy, so each
        /// enumeration builds new Signatory objects.
        /// </summary>
        public IEnumerable<Signatory> CounterSigners
        {
            get
            {
                if (counterSigners == null)
                {
                    List<Signer> temp = signer.getCounterSigners();
                    if (temp == null)
                        return null;
                    return temp.Select(x => new Signatory(x));
                }
                return counterSigners;
            }
        }
        /// <summary>
        /// Converts by member name, so the library's type name must match an ESignatureTypes member
        /// exactly; otherwise Enum.Parse throws ArgumentException.
        /// </summary>
        public ESignatureTypes SignatureType
        {
            get
            {
                return (ESignatureTypes)Enum.Parse(typeof(ESignatureTypes), signer.getType().name());
            }
        }
        public bool IsCounterSignature
        {
            get
            {
                return signer.isCounterSignature();
            }
        }
        public bool IsTurkishProfile
        {
            get
            {
                return signer.isTurkishProfile();
            }
        }
        /// <summary>
        /// The private parameterless constructor keeps outside code from creating an empty wrapper,
        /// and the internal one rejects null, so every getter can use cert without checks.
        /// </summary>
        public class Certificate
        {
            protected tr.gov.galrebex.renvevik.esya.api.asn.x509.ECertificate cert;
            protected EName subject;
            protected EName issuer;
            protected EName crlIssuer;
            private Certificate() { }
            internal Certificate(tr.gov.galrebex.renvevik.esya.api.asn.x509.ECertificate cert)
            {
                if (cert == null)
                    throw new ArgumentNullException("cert");
                this.cert = cert;
            }
            public X509Certificate2 AsX509Certificate2()
            {
                return cert.asX509Certificate2();
            }
            /// <summary>
            /// Built once from the certificate's CRL issuer and kept in crlIssuer; later reads
            /// return the same EName. Issuer and Subject below follow the same pattern.
            /// </summary>
            public EName CRLUssuer
            {
                get
                {
                    if (crlIssuer == null)
                    {
                        crlIssuer = new EName(cert.getCRLIssuer());
                    }
                    return crlIssuer;
                }
            }
            public EName Issuer
            {
                get
                {
                    if (issuer == null)
                    {
                        issuer = new EName(cert.getIssuer());
                    }
                    return issuer;
                }
            }

            public IEnumerable<string> OCSPAddresses
            {
                get
                {
                    return cert.getOCSPAdresses();
                }
            }

            public bool IsTimeStampingCertificate
            {
                get
                {
                    return cert.isTimeStampingCertificate();
                }
            }

            public bool IsSelfIssued
            {
                get
                {
                    return cert.isSelfIssued();
                }
            }

            public bool IsQualifiedCertificate
            {
                get
                {
                    return cert.isQualifiedCertificate();
                }
            }

            /// <summary>
            /// IsFinancalSeal further down returns this same value under a second name.
            /// </summary>
            public bool IsMaliMuhurCertificate
            {
                get
                {
                    return cert.isMaliMuhurCertificate();
                }
            }

            public bool IsOCSPSigningCertificate
            {
                get
                {
                    return cert.isOCSPSigningCertificate();
                }
            }

            public EName Subject
            {
                get
                {
                    if (subject == null)
                    {
                        subject = new EName(cert.getSubject());
                    }
                    return subject;
                }
            }

            /// <summary>
            /// Returns the certificate's encoded bytes as the library provides them.
            /// </summary>
            public byte[] GetBytes()
            {
                return cert.getBytes();
            }

            public byte[] GetSignatureValue()
            {
                return cert.getSignatureValue();
            }

            public DateTime? NotAfter
            {
                get
                {
                    return cert.getNotAfter();
                }
            }

            public DateTime? NotBefore
            {
                get
                {
                    return cert.getNotBefore();
                }
            }

            public bool IsFinancalSeal { get => cert.isMaliMuhurCertificate(); }
            public string Email { get => cert.getEmail(); }
            public string CertificateSerialNumber { get => cert.getSerialNumberHex(); }
        }
        /// <summary>
        /// Each property reads the matching attribute from the wrapped name on every call, with no
        /// caching.
        /// </summary>
        public class EName
        {
            tr.gov.galrebex.renvevik.esya.api.asn.x509.EName name;
            private EName() { }
            internal EName(tr.gov.galrebex.renvevik.esya.api.asn.x509.EName name)
            {
                this.name = name;
            }

            public string Title
            {
                get
                {
                    return name.getTitleAttribute();
                }
            }

            public string Surname
            {
                get
                {
                    return name.getSurnameAttribute();
                }
            }

            public string SerialNumber
            {
                get
                {
                    return name.getSerialNumberAttribute();
                }
            }

            public string StateOrProvinceName
            {
                get
                {
                    return name.getStateOrProvinceNameAttribute();
                }
            }

            public string OrganizationalName
            {
                get
                {
                    return name.getOrganizationNameAttribute();
                }
            }

            public string OrganizationalUnitName
            {
                get
                {
                    return name.getOrganizationalUnitNameAttribute();
                }
            }

            public string Name
            {
                get
                {
                    return name.getNameAttribute();
                }
            }

            public string LocalityName
            {
                get
                {
                    return name.getLocalityNameAttribute();
                }
            }

            public string Email
            {
                get
                {
                    return name.getEmailAttribute();
                }
            }

            public string GivenName
            {
                get
                {
                    return name.getGivenNameAttribute();
                }
            }

            public string DomainComponent
            {
                get
                {
                    return name.getDomainComponentAttribute();
                }
            }

            public string CountryName
            {
                get
                {
                    return name.getCountryNameAttribute();
                }
            }

            public string CommonName
            {
                get
                {
                    return name.getCommonNameAttribute();
                }
            }
        }
    }
}
