/*
 * Reads and writes the children of a xades:SignedSignatureProperties element directly in the
 * document: signing time, signer role and signing certificate, plus presence checks for a
 * certificate or a policy. Each new child goes through XmlSignatureUtil.insertOrdered with ORDER,
 * so children keep the schema's sequence whatever order the setters run in.
 * matchesSigningCertificate compares a certificate with the stored xades:Cert digests, hashing it
 * with each entry's own DigestMethod.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Org.BouncyCastle.Asn1.X509;
using tr.gov.galrebex.renvevik.esya.api.crypto.util;
using X509Certificate = Org.BouncyCastle.X509.X509Certificate;

namespace tr.gov.galrebex.renvevik.esya.api.xmlsignature.model.xades
{
    /// <summary>
    /// xades:SignedSignatureProperties (XAdES 1.3.2); values set here are written to the element
    /// at once, in the schema's order.
    /// </summary>
    public class SignedSignatureProperties
    {
        /// <summary>
        /// The schema's sequence of child names that insertOrdered uses to place new children; e.g.
        /// a SigningTime set after SigningCertificate still lands before it.
        /// </summary>
        private static readonly string[] ORDER = { "SigningTime", "SigningCertificate", "SignaturePolicyIdentifier", "SignatureProductionPlace", "SignerRole" };

        private readonly XmlElement mElement;
        private readonly Context mContext;

        internal SignedSignatureProperties(XmlElement aElement, Context aContext)
        {
            mElement = aElement;
            mContext = aContext;
        }

        public DateTime? SigningTime
        {
            get
            {
                XmlElement e = XmlSignatureUtil.child(mElement, XmlSignatureUtil.NS_XADES, "SigningTime");
                // Null when there is no SigningTime element; otherwise its text is parsed by
                // XmlSignatureUtil.parseTime.
                return e == null ? (DateTime?)null : XmlSignatureUtil.parseTime(e.InnerText);
            }
            set
            {
                XmlElement old = XmlSignatureUtil.child(mElement, XmlSignatureUtil.NS_XADES, "SigningTime");
                // Setting null removes an existing SigningTime and adds nothing.
                if (value == null)
                {
                    if (old != null)
                        mElement.RemoveChild(old);
                    return;
                }
                XmlElement e = XmlSignatureUtil.createXades(mElement.OwnerDocument, "SigningTime");
                e.InnerText = XmlSignatureUtil.formatTime(value.Value);
                XmlSignatureUtil.insertOrdered(mElement, e, ORDER);
            }
        }

        /// <summary>
        /// Reads back the claimed roles of the element.
        /// </summary>
        public SignerRole SignerRole
        {
            get
            {
                XmlElement e = XmlSignatureUtil.child(mElement, XmlSignatureUtil.NS_XADES, "SignerRole");
                // Null when there is no SignerRole; a SignerRole without ClaimedRoles gives an
                // empty role array.
                if (e == null)
                    return null;
                List<ClaimedRole> roles = new List<ClaimedRole>();
                XmlElement claimed = XmlSignatureUtil.child(e, XmlSignatureUtil.NS_XADES, "ClaimedRoles");
                if (claimed != null)
                {
                    foreach (XmlElement r in XmlSignatureUtil.children(claimed, XmlSignatureUtil.NS_XADES, "ClaimedRole"))
                        roles.Add(new ClaimedRole(mContext, r.InnerText));
                }
                return new SignerRole(mContext, roles.ToArray());
            }
            // The new SignerRole is built from value's claimed roles and placed after any
            // SigningTime, SigningCertificate, SignaturePolicyIdentifier and
            // SignatureProductionPlace.
            set { XmlSignatureUtil.insertOrdered(mElement, value.createElement(mElement.OwnerDocument), ORDER); }
        }

        internal bool hasSigningCertificate()
        {
            // Only presence is checked; the content of the element is not examined.
            return XmlSignatureUtil.child(mElement, XmlSignatureUtil.NS_XADES, "SigningCertificate") != null;
        }

        internal bool hasSignaturePolicy()
        {
            return XmlSignatureUtil.child(mElement, XmlSignatureUtil.NS_XADES, "SignaturePolicyIdentifier") != null;
        }

        /// <summary>
        /// xades:SigningCertificate with the certificate's SHA-256 digest and issuer/serial.
        /// </summary>
        internal void setSigningCertificate(X509Certificate aCert)
        {
            XmlDocument doc = mElement.OwnerDocument;
            XmlElement signingCert = XmlSignatureUtil.createXades(doc, "SigningCertificate");
            XmlElement cert = XmlSignatureUtil.createXades(doc, "Cert");
            XmlElement certDigest = XmlSignatureUtil.createXades(doc, "CertDigest");
            XmlElement dm = XmlSignatureUtil.createDs(doc, "DigestMethod");
            dm.SetAttribute("Algorithm", DigestMethod.SHA_256.Url);
            XmlElement dv = XmlSignatureUtil.createDs(doc, "DigestValue");
            // The digest covers the certificate's DER encoding from GetEncoded, Base64-encoded;
            // matchesSigningCertificate recomputes it the same way.
            dv.InnerText = Convert.ToBase64String(DigestUtil.digest(DigestMethod.SHA_256.Algorithm, aCert.GetEncoded()));
            certDigest.AppendChild(dm);
            certDigest.AppendChild(dv);
            XmlElement issuerSerial = XmlSignatureUtil.createXades(doc, "IssuerSerial");
            XmlElement issuerName = XmlSignatureUtil.createDs(doc, "X509IssuerName");
            // The issuer DN is written reversed with RFC 2253 symbols, so the most specific
            // component comes first, as in an RFC 2253 string.
            issuerName.InnerText = aCert.IssuerDN.ToString(true, X509Name.RFC2253Symbols);
            XmlElement serial = XmlSignatureUtil.createDs(doc, "X509SerialNumber");
            // The serial number is written as a decimal integer string, the form
            // ds:X509SerialNumber holds.
            serial.InnerText = aCert.SerialNumber.ToString();
            issuerSerial.AppendChild(issuerName);
            issuerSerial.AppendChild(serial);
            cert.AppendChild(certDigest);
            cert.AppendChild(issuerSerial);
            signingCert.AppendChild(cert);
            XmlSignatureUtil.insertOrdered(mElement, signingCert, ORDER);
        }

        /// <summary>
        /// Whether the xades:SigningCertificate names this certificate (digest compared with the
        /// digest method it states); true when there is none.
        /// </summary>
        internal bool matchesSigningCertificate(X509Certificate aCert)
        {
            XmlElement signingCert = XmlSignatureUtil.child(mElement, XmlSignatureUtil.NS_XADES, "SigningCertificate");
            // With no SigningCertificate there is nothing to contradict, so any certificate
            // matches.
            if (signingCert == null)
                return true;
            // A match on any one Cert entry is enough; e.g. with two entries, a match on the
            // second returns true even if the first differs.
            foreach (XmlElement cert in XmlSignatureUtil.children(signingCert, XmlSignatureUtil.NS_XADES, "Cert"))
            {
                XmlElement certDigest = XmlSignatureUtil.child(cert, XmlSignatureUtil.NS_XADES, "CertDigest");
                XmlElement dm = XmlSignatureUtil.child(certDigest, XmlSignatureUtil.NS_DS, "DigestMethod");
                XmlElement dv = XmlSignatureUtil.child(certDigest, XmlSignatureUtil.NS_DS, "DigestValue");
                // Each entry's own digest method is used, so an entry stating SHA-1 is checked
                // with SHA-1 even though setSigningCertificate writes SHA-256.
                byte[] digest = DigestUtil.digest(DigestMethod.resolve(dm.GetAttribute("Algorithm")).Algorithm, aCert.GetEncoded());
                // Base64 texts are compared with only the surrounding whitespace of the stored
                // value trimmed; whitespace inside it makes the match fail.
                if (Convert.ToBase64String(digest) == dv.InnerText.Trim())
                    return true;
            }
            return false;
        }
    }
}
