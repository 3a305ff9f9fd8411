/*
 * Builds, signs, upgrades and checks one XML-DSig signature with XAdES qualifying properties
 * directly on a live XmlElement. Every property is a view recomputed from that element rather than
 * cached state. Construction lays down SignedInfo, SignatureValue and a ds:Object holding
 * SignedProperties; callers then add documents and key info before sign, which digests every
 * reference and fills SignatureValue. upgradeToXAdES_T time-stamps the canonical SignatureValue
 * and a counter-signature references it, so both only make sense once sign has filled it. verify
 * re-reads the element, collects its findings in a ValidationResult and recurses into the
 * counter-signatures.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Xml;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Tsp;
using Org.BouncyCastle.X509;
using tr.gov.galrebex.renvevik.esya.api.asn.x509;
using tr.gov.galrebex.renvevik.esya.api.certificate.validation;
using tr.gov.galrebex.renvevik.esya.api.certificate.validation.check.certificate;
using tr.gov.galrebex.renvevik.esya.api.certificate.validation.policy;
using tr.gov.galrebex.renvevik.esya.api.common.crypto;
using tr.gov.galrebex.renvevik.esya.api.crypto.alg;
using tr.gov.galrebex.renvevik.esya.api.crypto.util;
using tr.gov.galrebex.renvevik.esya.api.infra.tsclient;
using tr.gov.galrebex.renvevik.esya.api.xmlsignature.config;
using tr.gov.galrebex.renvevik.esya.api.xmlsignature.document;
using tr.gov.galrebex.renvevik.esya.api.xmlsignature.model;
using tr.gov.galrebex.renvevik.esya.api.xmlsignature.model.keyinfo;
using tr.gov.galrebex.renvevik.esya.api.xmlsignature.model.xades;
using X509Certificate = Org.BouncyCastle.X509.X509Certificate;

namespace tr.gov.galrebex.renvevik.esya.api.xmlsignature
{
    /// <summary>
    /// An XML-DSig signature with XAdES 1.3.2 qualifying properties, kept as its ds:Signature
    /// element (every setting is written to the element at once). A new signature gets Ids from
    /// the first free "Signature-n" of its document, a SignedInfo with a reference to its
    /// xades:SignedProperties, and an empty SignatureValue. sign() makes the reference digests,
    /// canonicalises SignedInfo and hands the bytes to the caller's signer once; nothing in it
    /// depends on the clock, so signing the same object again gives the same bytes.
    /// </summary>
    public class XMLSignature
    {
        /// <summary>
        /// This is the Encoding attribute value written on each ds:Object that carries an embedded
        /// document as base64 text.
        /// </summary>
        private const string BASE64_ENCODING = "http://www.w3.org/2000/09/xmldsig#base64";

        private readonly Context mContext;
        private readonly XmlElement mElement;
        /// <summary>
        /// Id of the ds:Signature when this object was made. Every child Id (-SignatureValue,
        /// -SignedProperties, -Reference-n, -Object-n, -KeyInfo) is built from it; setting Id later
        /// does not change it, so new children keep the old prefix.
        /// </summary>
        private readonly string mIdBase;
        /// <summary>
        /// When true, sign adds a reference to KeyInfo if a KeyInfo with an Id exists;
        /// counter-signatures are created with false.
        /// </summary>
        private readonly bool mAddDefaultReferences;
        /// <summary>
        /// True for a signature read from XML; while it is false, sign replaces the SignatureMethod
        /// with the one named by the signer.
        /// </summary>
        internal bool mSignatureMethodSet;

        public XMLSignature(Context aContext)
            : this(aContext, true)
        { }

        /// <summary>
        /// Made in the context's document, where the caller places Element; without a document
        /// the signature is the root of a new one (enveloping). aAddDefaultReferences adds a
        /// reference to the KeyInfo when signing.
        /// </summary>
        public XMLSignature(Context aContext, bool aAddDefaultReferences)
            : this(aContext, aAddDefaultReferences, aContext.Document ?? new XmlDocument { PreserveWhitespace = true }, null)
        { }

        internal XMLSignature(Context aContext, bool aAddDefaultReferences, XmlDocument aDocument, XmlNode aParent)
        {
            mContext = aContext;
            mAddDefaultReferences = aAddDefaultReferences;
            // The Id is chosen before the element exists, by probing the document for Signature-1,
            // Signature-2 and so on.
            mIdBase = freeId(aDocument);

            mElement = XmlSignatureUtil.createDs(aDocument, "Signature");
            mElement.SetAttribute("xmlns:ds", XmlSignatureUtil.NS_DS);
            mElement.SetAttribute("Id", mIdBase);

            // The defaults are inclusive C14N and RSA-SHA256; sign may replace the method with the
            // signer's algorithm.
            XmlElement signedInfo = XmlSignatureUtil.createDs(aDocument, "SignedInfo");
            XmlElement c14n = XmlSignatureUtil.createDs(aDocument, "CanonicalizationMethod");
            c14n.SetAttribute("Algorithm", C14nMethod.INCLUSIVE.Url);
            XmlElement signatureMethod = XmlSignatureUtil.createDs(aDocument, "SignatureMethod");
            signatureMethod.SetAttribute("Algorithm", SignatureMethod.RSA_SHA256.Url);
            signedInfo.AppendChild(c14n);
            signedInfo.AppendChild(signatureMethod);
            mElement.AppendChild(signedInfo);

            // SignatureValue stays empty until sign; its Id lets a counter-signature reference it.
            XmlElement signatureValue = XmlSignatureUtil.createDs(aDocument, "SignatureValue");
            signatureValue.SetAttribute("Id", mIdBase + "-SignatureValue");
            mElement.AppendChild(signatureValue);

            XmlElement obj = XmlSignatureUtil.createDs(aDocument, "Object");
            XmlElement qp = XmlSignatureUtil.createXades(aDocument, "QualifyingProperties");
            qp.SetAttribute("xmlns:xades", XmlSignatureUtil.NS_XADES);
            // Target ties the properties back to this signature's Id, for example "#Signature-1".
            qp.SetAttribute("Target", "#" + mIdBase);
            XmlElement signedProperties = XmlSignatureUtil.createXades(aDocument, "SignedProperties");
            signedProperties.SetAttribute("Id", mIdBase + "-SignedProperties");
            signedProperties.AppendChild(XmlSignatureUtil.createXades(aDocument, "SignedSignatureProperties"));
            qp.AppendChild(signedProperties);
            obj.AppendChild(qp);
            mElement.AppendChild(obj);

            // The first reference always covers SignedProperties, with a Type that marks it as
            // such, so a signing time or signing certificate set later is still digested when sign
            // runs.
            SignedInfo.addReference("#" + mIdBase + "-SignedProperties", null, XmlSignatureUtil.TYPE_SIGNED_PROPERTIES, null, DigestMethod.SHA_256);

            // With a parent, the element is appended there; in an empty document it becomes the
            // root; otherwise it stays detached and the caller must place Element.
            if (aParent != null)
                aParent.AppendChild(mElement);
            else if (aDocument.DocumentElement == null)
                aDocument.AppendChild(mElement);
        }

        /// <summary>
        /// Wraps a signature element read from a document.
        /// </summary>
        public XMLSignature(XmlElement aElement, Context aContext)
        {
            mContext = aContext;
            mElement = aElement;
            string id = aElement.GetAttribute("Id");
            // A signature without an Id gets a free one as the prefix for its children's Ids, but
            // the Id attribute itself is not written.
            mIdBase = id.Length > 0 ? id : freeId(aElement.OwnerDocument);
            mSignatureMethodSet = true;
        }

        /// <summary>
        /// The first signature of the document that is not inside another one.
        /// </summary>
        public static XMLSignature parse(Document aDocument, Context aContext)
        {
            return parse(aDocument.getXmlDocument(), aContext);
        }

        public static XMLSignature parse(XmlDocument aDocument, Context aContext)
        {
            // A candidate is kept only if no ancestor at any depth is a ds:Signature, so
            // counter-signatures and other signatures nested inside a signature are skipped; the
            // ancestor walk does not stop early.
            foreach (XmlElement e in XmlSignatureUtil.signaturesIn(aDocument))
            {
                bool nested = false;
                for (XmlNode p = e.ParentNode; p != null; p = p.ParentNode)
                    nested |= p.LocalName == "Signature" && p.NamespaceURI == XmlSignatureUtil.NS_DS;
                if (!nested)
                    return new XMLSignature(e, aContext);
            }
            throw new XMLSignatureException("Belgede imza bulunamadı.");
        }

        private static string freeId(XmlDocument aDocument)
        {
            // Both the signature Id and its SignedProperties Id must be free: if Signature-1 is
            // taken, or only Signature-1-SignedProperties is taken, the result is Signature-2.
            int n = 1;
            while (XmlSignatureUtil.findById(aDocument, "Signature-" + n) != null
                   || XmlSignatureUtil.findById(aDocument, "Signature-" + n + "-SignedProperties") != null)
                n++;
            return "Signature-" + n;
        }

        internal Context Context
        {
            get { return mContext; }
        }

        public XmlElement Element
        {
            get { return mElement; }
        }

        public string Id
        {
            get { return mElement.GetAttribute("Id"); }
            set
            {
                // Target has to follow the new Id or it would point at an Id that is no longer on
                // the element; on a plain XML-DSig signature, this call also creates
                // QualifyingProperties.
                mElement.SetAttribute("Id", value);
                QualifyingProperties.Element.SetAttribute("Target", "#" + value);
            }
        }

        public SignatureMethod SignatureMethod
        {
            get { return SignedInfo.SignatureMethod; }
            set { SignedInfo.SignatureMethod = value; }
        }

        public SignedInfo SignedInfo
        {
            // Each access returns a new wrapper over the same element, so a change made through
            // one wrapper is seen by the next; it throws if SignedInfo is missing.
            get { return new SignedInfo(dsChild("SignedInfo"), this); }
        }

        public XmlElement SignatureValueElement
        {
            get { return dsChild("SignatureValue"); }
        }

        /// <summary>
        /// The xades:QualifyingProperties; made (unsigned) for a plain XML-DSig signature read in.
        /// </summary>
        public QualifyingProperties QualifyingProperties
        {
            get
            {
                // Only the first ds:Object holding QualifyingProperties counts, and a new Object
                // is appended only when none exists, so repeated calls add nothing more.
                XmlElement qp = findQualifyingProperties();
                if (qp == null)
                {
                    XmlDocument doc = mElement.OwnerDocument;
                    XmlElement obj = XmlSignatureUtil.createDs(doc, "Object");
                    qp = XmlSignatureUtil.createXades(doc, "QualifyingProperties");
                    qp.SetAttribute("xmlns:xades", XmlSignatureUtil.NS_XADES);
                    qp.SetAttribute("Target", "#" + mIdBase);
                    obj.AppendChild(qp);
                    mElement.AppendChild(obj);
                }
                return new QualifyingProperties(qp, mContext);
            }
        }

        private XmlElement findQualifyingProperties()
        {
            foreach (XmlElement obj in XmlSignatureUtil.children(mElement, XmlSignatureUtil.NS_DS, "Object"))
            {
                XmlElement qp = XmlSignatureUtil.child(obj, XmlSignatureUtil.NS_XADES, "QualifyingProperties");
                if (qp != null)
                    return qp;
            }
            return null;
        }

        public DateTime? SigningTime
        {
            // Both reading and setting go through the QualifyingProperties getter, so even a read
            // adds an empty QualifyingProperties to a plain XML-DSig signature.
            get { return QualifyingProperties.SignedSignatureProperties.SigningTime; }
            set { QualifyingProperties.SignedSignatureProperties.SigningTime = value; }
        }

        public SignatureType SignatureType
        {
            get
            {
                // Unlike the QualifyingProperties getter, findQualifyingProperties adds nothing. A
                // signature time-stamp outranks a policy, so an EPES signature that has a
                // time-stamp reports XadES_T.
                XmlElement qp = findQualifyingProperties();
                if (qp == null)
                    return SignatureType.XMLDSig;
                QualifyingProperties properties = new QualifyingProperties(qp, mContext);
                XmlElement usp = properties.getUnsignedSignatureProperties(false);
                if (usp != null && XmlSignatureUtil.child(usp, XmlSignatureUtil.NS_XADES, "SignatureTimeStamp") != null)
                    return SignatureType.XadES_T;
                return properties.SignedSignatureProperties.hasSignaturePolicy() ? SignatureType.XAdES_EPES : SignatureType.XAdES_BES;
            }
        }

        /// <summary>
        /// Counter-signatures of this signature and, in turn, of those.
        /// </summary>
        public List<XMLSignature> AllCounterSignatures
        {
            get
            {
                List<XMLSignature> all = new List<XMLSignature>();
                // The list is depth-first: each direct counter-signature is followed by its own
                // counter-signatures before the next sibling.
                foreach (XMLSignature counter in counterSignatures())
                {
                    all.Add(counter);
                    all.AddRange(counter.AllCounterSignatures);
                }
                return all;
            }
        }

        private List<XMLSignature> counterSignatures()
        {
            List<XMLSignature> list = new List<XMLSignature>();
            XmlElement qp = findQualifyingProperties();
            // A signature without QualifyingProperties or UnsignedSignatureProperties has no
            // counter-signatures and gets an empty list.
            XmlElement usp = qp == null ? null : new QualifyingProperties(qp, mContext).getUnsignedSignatureProperties(false);
            if (usp == null)
                return list;
            foreach (XmlElement holder in XmlSignatureUtil.children(usp, XmlSignatureUtil.NS_XADES, "CounterSignature"))
            {
                // Only the first ds:Signature in each holder is taken, and an empty holder is
                // skipped.
                XmlElement e = XmlSignatureUtil.child(holder, XmlSignatureUtil.NS_DS, "Signature");
                if (e != null)
                    list.Add(new XMLSignature(e, mContext));
            }
            return list;
        }

        private XmlElement dsChild(string aName)
        {
            XmlElement e = XmlSignatureUtil.child(mElement, XmlSignatureUtil.NS_DS, aName);
            if (e == null)
                throw new XMLSignatureException("İmzada " + aName + " yok.");
            return e;
        }

        public void addDocument(string aUri, string aMimeType, bool aEmbed)
        {
            // This short form uses no transforms and SHA-256.
            addDocument(aUri, aMimeType, null, DigestMethod.SHA_256, aEmbed);
        }

        /// <summary>
        /// Adds a reference: "" (the whole document), "#id", or a file/URI that is either left
        /// detached or, with aEmbed, put base64-encoded into a ds:Object that the reference then
        /// points at. A MIME type is stated in a xades:DataObjectFormat.
        /// </summary>
        public void addDocument(string aUri, string aMimeType, Transforms aTransforms, DigestMethod aDigestMethod, bool aEmbed)
        {
            XmlDocument doc = mElement.OwnerDocument;
            string uri = aUri;
            if (aEmbed)
            {
                // The whole content is read into memory before anything is added, so a read
                // failure leaves neither an Object nor a reference behind.
                byte[] content = mContext.readDocument(aUri);
                // The suffix is the current count of ds:Object children, including the one holding
                // QualifyingProperties, so the first embedded document of a new signature gets
                // "Signature-1-Object-1".
                string objectId = mIdBase + "-Object-" + XmlSignatureUtil.children(mElement, XmlSignatureUtil.NS_DS, "Object").Count;
                XmlElement obj = XmlSignatureUtil.createDs(doc, "Object");
                obj.SetAttribute("Id", objectId);
                if (aMimeType != null)
                    obj.SetAttribute("MimeType", aMimeType);
                obj.SetAttribute("Encoding", BASE64_ENCODING);
                obj.InnerText = Convert.ToBase64String(content);
                mElement.AppendChild(obj);
                uri = "#" + objectId;
            }
            SignedInfo signedInfo = SignedInfo;
            // The Id uses the count before this reference is added: with only the SignedProperties
            // reference present it is "Signature-1-Reference-1", which the DataObjectFormat below
            // points to.
            string referenceId = mIdBase + "-Reference-" + signedInfo.ReferenceCount;
            signedInfo.addReference(uri, referenceId, null, aTransforms, aDigestMethod ?? DigestMethod.SHA_256);

            // Without a MIME type no DataObjectFormat is written. Because the format goes into
            // SignedProperties, it has to be added before sign for the signature to cover it.
            if (aMimeType != null)
            {
                XmlElement signedProperties = QualifyingProperties.SignedProperties;
                XmlElement dataObjectProperties = XmlSignatureUtil.childOrCreate(signedProperties, XmlSignatureUtil.NS_XADES, "SignedDataObjectProperties");
                XmlElement format = XmlSignatureUtil.createXades(doc, "DataObjectFormat");
                format.SetAttribute("ObjectReference", "#" + referenceId);
                XmlElement mime = XmlSignatureUtil.createXades(doc, "MimeType");
                mime.InnerText = aMimeType;
                format.AppendChild(mime);
                dataObjectProperties.AppendChild(format);
            }
        }

        /// <summary>
        /// Adds the certificate as ds:X509Data; the first certificate added also becomes the
        /// xades:SigningCertificate.
        /// </summary>
        public void addKeyInfo(ECertificate aCert)
        {
            // The certificate is parsed first, so an unreadable one throws before anything is
            // added to the element.
            X509Certificate cert = new X509CertificateParser().ReadCertificate(aCert.getBytes());
            XmlDocument doc = mElement.OwnerDocument;
            XmlElement x509Data = XmlSignatureUtil.createDs(doc, "X509Data");
            XmlElement x509Cert = XmlSignatureUtil.createDs(doc, "X509Certificate");
            x509Cert.InnerText = Convert.ToBase64String(cert.GetEncoded());
            x509Data.AppendChild(x509Cert);
            createOrGetKeyInfo().Element.AppendChild(x509Data);

            SignedSignatureProperties ssp = QualifyingProperties.SignedSignatureProperties;
            // Later calls only add more X509Data. signerCertificate also uses the first
            // certificate, so the signer's certificate should be added first.
            if (!ssp.hasSigningCertificate())
                ssp.setSigningCertificate(cert);
        }

        /// <summary>
        /// Adds an RSA public key as ds:KeyValue; other key types throw XMLSignatureException.
        /// </summary>
        public void addKeyInfo(AsymmetricAlgorithm aPublicKey)
        {
            RSA rsa = aPublicKey as RSA;
            if (rsa == null)
                throw new XMLSignatureException("KeyValue yalnız RSA anahtarı için yazılır.");
            // Only the public parameters are exported, and Modulus and Exponent are written as
            // base64 of the bytes RSAParameters holds.
            RSAParameters p = rsa.ExportParameters(false);
            XmlDocument doc = mElement.OwnerDocument;
            XmlElement keyValue = XmlSignatureUtil.createDs(doc, "KeyValue");
            XmlElement rsaKeyValue = XmlSignatureUtil.createDs(doc, "RSAKeyValue");
            XmlElement modulus = XmlSignatureUtil.createDs(doc, "Modulus");
            modulus.InnerText = Convert.ToBase64String(p.Modulus);
            XmlElement exponent = XmlSignatureUtil.createDs(doc, "Exponent");
            exponent.InnerText = Convert.ToBase64String(p.Exponent);
            rsaKeyValue.AppendChild(modulus);
            rsaKeyValue.AppendChild(exponent);
            keyValue.AppendChild(rsaKeyValue);
            createOrGetKeyInfo().Element.AppendChild(keyValue);
        }

        public KeyInfo createOrGetKeyInfo()
        {
            XmlElement keyInfo = XmlSignatureUtil.child(mElement, XmlSignatureUtil.NS_DS, "KeyInfo");
            if (keyInfo == null)
            {
                keyInfo = XmlSignatureUtil.createDs(mElement.OwnerDocument, "KeyInfo");
                keyInfo.SetAttribute("Id", mIdBase + "-KeyInfo");
                // KeyInfo is placed right after SignatureValue to keep the XML-DSig child order;
                // its Id is what sign's default reference points to.
                mElement.InsertAfter(keyInfo, SignatureValueElement);
            }
            return new KeyInfo(keyInfo);
        }

        /// <summary>
        /// Makes every reference digest, then gives the canonical SignedInfo to the signer once.
        /// A null result (a signer that only records the bytes) leaves SignatureValue as it is.
        /// Without a SignatureMethod set by the caller, the signer's algorithm is used.
        /// </summary>
        public void sign(BaseSigner aSigner)
        {
            SignedInfo signedInfo = SignedInfo;
            // The signer's algorithm name must be one that SignatureMethod knows; otherwise
            // fromAlgorithmName throws before anything has been changed.
            if (!mSignatureMethodSet && aSigner.getSignatureAlgorithmStr() != null)
            {
                signedInfo.SignatureMethod = SignatureMethod.fromAlgorithmName(aSigner.getSignatureAlgorithmStr());
                mSignatureMethodSet = false;
            }
            XmlElement keyInfo = XmlSignatureUtil.child(mElement, XmlSignatureUtil.NS_DS, "KeyInfo");
            // The KeyInfo reference is added at most once, even across repeated sign calls,
            // because a reference with the same URI is looked for first.
            if (mAddDefaultReferences && keyInfo != null && keyInfo.HasAttribute("Id"))
            {
                string keyInfoUri = "#" + keyInfo.GetAttribute("Id");
                bool present = false;
                for (int i = 0; i < signedInfo.ReferenceCount; i++)
                    present |= signedInfo.getReference(i).URI == keyInfoUri;
                if (!present)
                    signedInfo.addReference(keyInfoUri, null, null, null, DigestMethod.SHA_256);
            }
            // All digests, including the one over SignedProperties, are computed before SignedInfo
            // is canonicalised, because the DigestValues are part of the bytes that get signed.
            for (int i = 0; i < signedInfo.ReferenceCount; i++)
                signedInfo.getReference(i).generateDigestValue();

            byte[] toBeSigned = XmlSignatureUtil.canonicalizeElement(signedInfo.Element, signedInfo.CanonicalizationMethod.Url);
            byte[] value = aSigner.sign(toBeSigned);
            if (value == null)
                return;
            // The choice looks at the method in SignedInfo, not at the signer, and the half size
            // comes from the first KeyInfo certificate when there is one, so addKeyInfo should
            // come before sign.
            if (signedInfo.SignatureMethod.Algorithm.getAsymmetricAlg() == AsymmetricAlg.ECDSA)
                value = ecdsaToPlain(value, signerCertificate());
            SignatureValueElement.InnerText = Convert.ToBase64String(value);
        }

        public void upgrade(SignatureType aType)
        {
            // Only XadES_T is accepted; any other target throws, including a lower one.
            if (aType != SignatureType.XadES_T)
                throw new XMLSignatureException("Desteklenmeyen yükseltme: " + aType);
            upgradeToXAdES_T();
        }

        /// <summary>
        /// Adds a xades:SignatureTimeStamp over the canonical SignatureValue, from the time-stamp
        /// server of the context's config.
        /// </summary>
        public void upgradeToXAdES_T()
        {
            TimestampConfig timestampConfig = mContext.Config == null ? null : mContext.Config.TimestampConfig;
            if (timestampConfig == null)
                throw new XMLSignatureException("Zaman damgası sunucusu ayarları yok.");
            TSSettings settings = timestampConfig.getSettings();
            // The time-stamp settings choose the imprint digest, and SHA-256 is used when they
            // name none; verifyTimeStamps later reads the algorithm back from the token itself.
            DigestAlg digestAlg = settings.getDigestAlg() ?? DigestAlg.SHA256;
            // The imprint covers the canonical SignatureValue element, tags and Id included, not
            // just its base64 text, so SignatureValue must be final before this call.
            byte[] imprint = DigestUtil.digest(digestAlg, XmlSignatureUtil.canonicalizeElement(SignatureValueElement, C14nMethod.INCLUSIVE.Url));
            byte[] token;
            try
            {
                TSClient client = new TSClient();
                client.setDefaultSettings(settings);
                // Any failure of the request is wrapped, and at that point nothing has been added
                // to the element.
                token = client.timestamp(imprint).getContentInfo().getEncoded();
            }
            catch (Exception e)
            {
                throw new XMLSignatureException("Zaman damgası alınamadı: " + e.Message, e);
            }

            XmlDocument doc = mElement.OwnerDocument;
            XmlElement usp = QualifyingProperties.getUnsignedSignatureProperties(true);
            XmlElement timeStamp = XmlSignatureUtil.createXades(doc, "SignatureTimeStamp");
            // The Id suffix counts the time-stamps already present, so the first is
            // "Signature-1-SignatureTimeStamp-0", and repeated upgrades add further time-stamps.
            timeStamp.SetAttribute("Id", mIdBase + "-SignatureTimeStamp-" + XmlSignatureUtil.children(usp, XmlSignatureUtil.NS_XADES, "SignatureTimeStamp").Count);
            XmlElement c14n = XmlSignatureUtil.createDs(doc, "CanonicalizationMethod");
            // The method recorded here must match the one used for the imprint, because
            // verifyTimeStamps canonicalises with the recorded Algorithm.
            c14n.SetAttribute("Algorithm", C14nMethod.INCLUSIVE.Url);
            XmlElement encapsulated = XmlSignatureUtil.createXades(doc, "EncapsulatedTimeStamp");
            encapsulated.InnerText = Convert.ToBase64String(token);
            timeStamp.AppendChild(c14n);
            timeStamp.AppendChild(encapsulated);
            usp.AppendChild(timeStamp);
        }

        /// <summary>
        /// A new signature inside this one's xades:CounterSignature, with a reference of type
        /// CountersignedSignature to this one's SignatureValue.
        /// </summary>
        public XMLSignature createCounterSignature()
        {
            XmlElement signatureValue = SignatureValueElement;
            // A signature read from XML may lack this Id, which the counter-signature's reference
            // needs.
            if (!signatureValue.HasAttribute("Id"))
                signatureValue.SetAttribute("Id", mIdBase + "-SignatureValue");
            XmlElement usp = QualifyingProperties.getUnsignedSignatureProperties(true);
            XmlElement holder = XmlSignatureUtil.createXades(mElement.OwnerDocument, "CounterSignature");
            usp.AppendChild(holder);
            // The counter-signature is built inside the holder in the same document, so freeId
            // skips this signature's Ids; it gets no default KeyInfo reference.
            XMLSignature counter = new XMLSignature(mContext, false, mElement.OwnerDocument, holder);
            SignedInfo signedInfo = counter.SignedInfo;
            // Its SignedInfo then holds two references, one to its own SignedProperties and one to
            // this signature's SignatureValue, and that digest is taken when the counter-signature
            // is signed.
            signedInfo.addReference("#" + signatureValue.GetAttribute("Id"), counter.mIdBase + "-Reference-" + signedInfo.ReferenceCount,
                XmlSignatureUtil.TYPE_COUNTERSIGNED_SIGNATURE, null, DigestMethod.SHA_256);
            return counter;
        }

        /// <summary>
        /// Checks the reference digests, the signature value against the first certificate of
        /// KeyInfo, the XAdES signing certificate, signature time-stamps (when the context asks
        /// for it), the certificate by the config's policy (when the context asks for it), and the
        /// counter-signatures.
        /// </summary>
        public ValidationResult verify()
        {
            // The result carries the Id attribute as it is when verify runs; for a signature
            // without an Id, the result has no signature attribute.
            ValidationResult result = new ValidationResult(Id);
            try
            {
                SignedInfo signedInfo = SignedInfo;
                // Every reference is checked and each mismatch is recorded; the loop does not stop
                // at the first failure.
                for (int i = 0; i < signedInfo.ReferenceCount; i++)
                {
                    Reference reference = signedInfo.getReference(i);
                    if (!reference.isDigestValid())
                        result.fail("Referans özeti tutmuyor: " + reference.URI);
                }

                X509Certificate cert = signerCertificate();
                if (cert == null)
                {
                    // Without a certificate the value cannot be checked, so the result becomes
                    // INCOMPLETE rather than INVALID, and the policy check is skipped as well.
                    result.incomplete("İmzacı sertifikası bulunamadı.");
                }
                else
                {
                    if (!verifySignatureValue(signedInfo, cert))
                        result.fail("İmza değeri doğrulanamadı.");
                    XmlElement qp = findQualifyingProperties();
                    // A plain XML-DSig signature has no QualifyingProperties and skips this check.
                    if (qp != null && !new QualifyingProperties(qp, mContext).SignedSignatureProperties.matchesSigningCertificate(cert))
                        result.fail("İmzacı sertifikası SigningCertificate özelliğiyle uyuşmuyor.");
                    if (mContext.ValidateCertificates)
                        validateCertificate(cert, result);
                }
                if (mContext.ValidateTimeStamps)
                    verifyTimeStamps(result);
            }
            catch (Exception e)
            {
                // Any exception, such as a missing SignedInfo or bad base64, becomes a failure
                // carrying its message, and the counter-signatures below are still verified.
                result.fail(e.Message);
            }
            // Counter-signatures are verified after this signature's own checks, and their states
            // are folded into this result.
            foreach (XMLSignature counter in counterSignatures())
                result.addCounterSignatureResult(counter.verify());
            return result;
        }

        private bool verifySignatureValue(SignedInfo aSignedInfo, X509Certificate aCert)
        {
            SignatureAlg alg = aSignedInfo.SignatureMethod.Algorithm;
            // The name follows the same scheme as in signing: the digest name with its hyphens
            // removed, then "with", then the asymmetric name.
            ISigner verifier = SignerUtilities.GetSigner(alg.getDigestAlg().getName().Replace("-", "") + "with" + alg.getAsymmetricAlg().getName());
            verifier.Init(false, aCert.GetPublicKey());
            byte[] toBeSigned = XmlSignatureUtil.canonicalizeElement(aSignedInfo.Element, aSignedInfo.CanonicalizationMethod.Url);
            verifier.BlockUpdate(toBeSigned, 0, toBeSigned.Length);
            string text = SignatureValueElement.InnerText.Trim();
            // An empty SignatureValue, as after construction or after a signer that returned null,
            // counts as a failed value, not as an error.
            if (text.Length == 0)
                return false;
            byte[] value = Convert.FromBase64String(text);
            if (alg.getAsymmetricAlg() == AsymmetricAlg.ECDSA)
            {
                // The r||s form is split in the middle and re-encoded as a DER SEQUENCE of two
                // unsigned INTEGERs; for example, a 64-byte value gives two 32-byte halves.
                int half = value.Length / 2;
                value = new DerSequence(new DerInteger(new BigInteger(1, value, 0, half)), new DerInteger(new BigInteger(1, value, half, half))).GetEncoded();
            }
            return verifier.VerifySignature(value);
        }

        private void verifyTimeStamps(ValidationResult aResult)
        {
            XmlElement qp = findQualifyingProperties();
            XmlElement usp = qp == null ? null : new QualifyingProperties(qp, mContext).getUnsignedSignatureProperties(false);
            if (usp == null)
                return;
            foreach (XmlElement timeStamp in XmlSignatureUtil.children(usp, XmlSignatureUtil.NS_XADES, "SignatureTimeStamp"))
            {
                XmlElement c14n = XmlSignatureUtil.child(timeStamp, XmlSignatureUtil.NS_DS, "CanonicalizationMethod");
                XmlElement encapsulated = XmlSignatureUtil.child(timeStamp, XmlSignatureUtil.NS_XADES, "EncapsulatedTimeStamp");
                // A mismatch or a validation failure moves on to the next time-stamp; a token that
                // cannot be parsed throws out to verify, which records it as a failure.
                TimeStampToken token = new TimeStampToken(new CmsSignedData(Convert.FromBase64String(encapsulated.InnerText.Trim())));
                // The recorded CanonicalizationMethod is used, with inclusive C14N when it is
                // absent, and the digest algorithm comes from the imprint OID in the token.
                byte[] covered = XmlSignatureUtil.canonicalizeElement(SignatureValueElement, c14n == null ? C14nMethod.INCLUSIVE.Url : c14n.GetAttribute("Algorithm"));
                byte[] imprint = DigestUtil.digest(DigestAlg.fromOID(token.TimeStampInfo.MessageImprintAlgOid), covered);
                if (!Org.BouncyCastle.Utilities.Arrays.AreEqual(imprint, token.TimeStampInfo.GetMessageImprintDigest()))
                {
                    aResult.fail("Zaman damgası imza değerini kapsamıyor.");
                    continue;
                }
                X509Certificate tsaCert = null;
                // If several certificates match the signer ID, the last one enumerated is used.
                foreach (X509Certificate c in token.GetCertificates().EnumerateMatches(token.SignerID))
                    tsaCert = c;
                if (tsaCert == null)
                {
                    aResult.incomplete("Zaman damgası sertifikası bulunamadı.");
                    continue;
                }
                try
                {
                    // Validate reports problems by throwing, and each one becomes a failure
                    // carrying its message.
                    token.Validate(tsaCert);
                }
                catch (Exception e)
                {
                    aResult.fail("Zaman damgası doğrulanamadı: " + e.Message);
                }
            }
        }

        private void validateCertificate(X509Certificate aCert, ValidationResult aResult)
        {
            ValidationPolicy policy = mContext.Config == null ? null : mContext.Config.ValidationConfig.CertificateValidationPolicy;
            // A missing policy makes the result INCOMPLETE, not INVALID.
            if (policy == null)
            {
                aResult.incomplete("Sertifika doğrulama politikası yok.");
                return;
            }
            ValidationSystem system = CertificateValidation.createValidationSystem(policy);
            // The certificate is judged at the signing time from SignedProperties, or at the
            // current time when none is set.
            system.setBaseValidationTime(SigningTime ?? DateTime.UtcNow);
            CertificateStatusInfo info = CertificateValidation.validateCertificate(system, new ECertificate(aCert.GetEncoded()));
            // Any status other than VALID only marks the result INCOMPLETE, with the validator's
            // detailed message.
            if (info.getCertificateStatus() != CertificateStatus.VALID)
                aResult.incomplete(info.getDetailedMessage());
        }

        /// <summary>
        /// The first ds:X509Certificate of KeyInfo, or null.
        /// </summary>
        internal X509Certificate signerCertificate()
        {
            XmlElement keyInfo = XmlSignatureUtil.child(mElement, XmlSignatureUtil.NS_DS, "KeyInfo");
            if (keyInfo == null)
                return null;
            // X509Data elements without an X509Certificate child are skipped, and the first one
            // that has a certificate wins.
            foreach (XmlElement x509Data in XmlSignatureUtil.children(keyInfo, XmlSignatureUtil.NS_DS, "X509Data"))
            {
                XmlElement cert = XmlSignatureUtil.child(x509Data, XmlSignatureUtil.NS_DS, "X509Certificate");
                if (cert != null)
                    return new X509CertificateParser().ReadCertificate(Convert.FromBase64String(cert.InnerText.Trim()));
            }
            return null;
        }

        /// <summary>
        /// XML-DSig wants ECDSA values as r||s; a DER value from the signer is turned into that,
        /// each half as long as the key's field.
        /// </summary>
        private static byte[] ecdsaToPlain(byte[] aValue, X509Certificate aCert)
        {
            Asn1Sequence seq;
            try
            {
                seq = Asn1Sequence.GetInstance(Asn1Object.FromByteArray(aValue));
                // A value that is not exactly one two-element DER SEQUENCE, such as one already in
                // r||s form, is returned unchanged; comparing the re-encoded length rejects
                // trailing bytes.
                if (seq.Count != 2 || seq.GetEncoded().Length != aValue.Length)
                    return aValue;
            }
            catch (Exception)
            {
                return aValue;
            }
            byte[] r = DerInteger.GetInstance(seq[0]).PositiveValue.ToByteArrayUnsigned();
            byte[] s = DerInteger.GetInstance(seq[1]).PositiveValue.ToByteArrayUnsigned();
            // Without an EC key in the certificate, the longer of r and s sets the half size.
            int size = Math.Max(r.Length, s.Length);
            ECPublicKeyParameters key = aCert == null ? null : aCert.GetPublicKey() as ECPublicKeyParameters;
            // With an EC key, each half is the field size in whole bytes: a 256-bit curve gives
            // 32, and a 521-bit curve gives (521+7)/8 = 66.
            if (key != null)
                size = (key.Parameters.Curve.FieldSize + 7) / 8;
            byte[] plain = new byte[2 * size];
            // Each integer is right-aligned in its half and padded with leading zeros; with size
            // 32 and a 31-byte r, r starts at offset 1.
            Array.Copy(r, 0, plain, size - r.Length, r.Length);
            Array.Copy(s, 0, plain, 2 * size - s.Length, s.Length);
            return plain;
        }

        /// <summary>
        /// Writes the whole document the signature is in.
        /// </summary>
        public void write(Stream aStream)
        {
            // The whole owner document is saved, not only this element, so calling write on a
            // counter-signature also outputs its parent signature.
            XmlSignatureUtil.save(mElement.OwnerDocument, aStream);
        }
    }
}
