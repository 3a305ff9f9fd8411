/*
 * Manages signing with a smart-card or PFX certificate and produces CAdES, XAdES or PAdES
 * signatures. A single lazily created instance lists the card terminals and their certificates at
 * construction. A caller picks a terminal and certificate by position and supplies a password,
 * then calls Sign. Each document is signed according to its type, and the base64 result is passed
 * to the callback. Card signers are logged out after each signature, so every document gets a
 * fresh signer from the stored password. Errors are rewrapped with user-facing messages.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using tr.gov.galrebex.renvevik.esya.api.asn.x509;
using tr.gov.galrebex.renvevik.esya.api.cmssignature;
using tr.gov.galrebex.renvevik.esya.api.cmssignature.attribute;
using tr.gov.galrebex.renvevik.esya.api.cmssignature.signature;
using tr.gov.galrebex.renvevik.esya.api.cmssignature.validation;
using tr.gov.galrebex.renvevik.esya.api.common.crypto;
using tr.gov.galrebex.renvevik.esya.api.crypto.alg;
using tr.gov.galrebex.renvevik.esya.api.xmlsignature;
using tr.gov.galrebex.renvevik.esya.api.xmlsignature.model;
using tr.gov.galrebex.renvevik.esya.api.xmlsignature.model.xades;
using iTextSharp.text.pdf;

namespace ESigner
{
    public class ESignerManager
    {
        /// <summary>
        /// Created on the first GetInstance call and then reused. The constructor is private, so
        /// this is the only way to get an instance.
        /// </summary>
        private static ESignerManager _instance;

        /// <summary>
        /// Card manager for the selected terminal. It is null until SelectCertificate runs, and
        /// InitTerminals clears it again, which makes IsReadyLogin false.
        /// </summary>
        private SmartCardManager smartCardManager;
        /// <summary>
        /// Card certificates keyed by terminal. The integer terminal indexes used throughout are
        /// positions in this dictionary's key enumeration, and they are paired with
        /// SmartCardManager.GetInstance(index).
        /// </summary>
        private Dictionary<SmartCardInfo, ECertificate[]> terminals;
        private SmartCardInfo selectedTerminal;
        private ECertificate selectedTerminalCertificate;
        /// <summary>
        /// Used as the card PIN for card signers, or as the file password when IsPfx selects the
        /// PFX signer.
        /// </summary>
        private string selectedTerminalPassword { get; set; }
        /// <summary>
        /// True when selection came through the password overload of SelectCertificate. It is false
        /// when selection came from GetCertificateByUIDNumber.
        /// </summary>
        public bool IsSelectedTerminalLogin { get; private set; }
        /// <summary>
        /// When true, signers are built from PfxFilePath instead of the card, and no card logout
        /// follows signing. A terminal and certificate must still be selected, because CheckIsReady
        /// requires them.
        /// </summary>
        public bool IsPfx;

        /// <summary>
        /// Set by Sign for the duration of SignAllDocuments. It is cleared only after every
        /// document succeeds.
        /// </summary>
        private Document[] _documents;
        /// <summary>
        /// Receives each document's DataId and its base64 signature. The returned bool is not read.
        /// </summary>
        private Func<string, string, bool> _callback;
        public string PfxFilePath;

        public bool IsReadyLogin
        {
            get
            {
                // All four pieces are needed. The password feeds GetSigner, the certificate is
                // embedded in every signature, and smartCardManager is used for signing and
                // logout.
                if (string.IsNullOrEmpty(selectedTerminalPassword) || selectedTerminal == null || selectedTerminalCertificate == null || smartCardManager == null)
                {
                    return false;
                }
                return true;
            }
        }

        public bool HasTerminal
        {
            get
            {
                if (terminals.Count == 0)
                {
                    return false;
                }
                return true;
            }
        }

        private ESignerManager()
        {
            // Constants.Init runs before any card enumeration, so whatever it sets up is in place
            // before InitTerminals runs.
            Constants.Init();
            InitTerminals();
        }

        public void InitTerminals()
        {
            // Resetting IsPfx and smartCardManager forces a new SelectCertificate before signing.
            // The previous certificate and password fields are kept.
            IsPfx = false;
            smartCardManager = null;
            terminals = new Dictionary<SmartCardInfo, ECertificate[]>();
            // Index -1 is used only to list the cards. Each card is then opened by its array
            // position to read its certificates.
            SmartCardInfo[] smartCards = SmartCardManager.GetInstance(-1).GetSmartCards();
            foreach (SmartCardInfo smartCard in smartCards)
            {
                ECertificate[] eCertificates = SmartCardManager.GetInstance((int)Array.IndexOf(smartCards, smartCard)).SelectSmartCard();
                // Dictionary.Add throws ArgumentException if two entries compare equal as keys.
                terminals.Add(smartCard, eCertificates);
            }
        }

        /// <summary>
        /// Lazy creation with no locking. The first call enumerates the card terminals.
        /// </summary>
        public static ESignerManager GetInstance()
        {
            if (_instance == null)
            {
                _instance = new ESignerManager();
            }
            return _instance;
        }

        public List<string> GetTerminalNames()
        {
            // The names come back in the same order as the terminal indexes accepted by the other
            // methods.
            return terminals.Keys.Select(s => s.TerminalName).ToList();
        }

        public List<string> GetTerminalCertificateNames(int terminalIndex)
        {
            // ElementAt throws ArgumentOutOfRangeException for an index outside the terminal
            // count.
            SmartCardInfo smartCard = terminals.Keys.ElementAt(terminalIndex);
            List<string> names = new List<string>();
            ECertificate[] eCertificates = null;
            terminals.TryGetValue(smartCard, out eCertificates);
            foreach (ECertificate eCertificate in eCertificates)
            {
                // Lists each certificate's subject common name, in the same order that
                // SelectCertificate's certificateIndex uses.
                names.Add(eCertificate.getSubject().getCommonNameAttribute());
            }

            return names;
        }

        public ECertificate GetSelectedCertificate()
        {
            return selectedTerminalCertificate;
        }

        public List<ECertificate[]> GetAllCertificates()
        {
            List<ECertificate> listAllCertificates = new List<ECertificate>();

            foreach (SmartCardInfo smartCard in terminals.Keys)
            {
                ECertificate[] eCertificates;
                terminals.TryGetValue(smartCard, out eCertificates);
                listAllCertificates.AddRange(eCertificates);
            }

            // Returns one certificate array per terminal, in key enumeration order, not a
            // flattened list.
            return terminals.Values.ToList();
        }

        public Dictionary<int, ECertificate[]> FindCertificatesForTerminal(string libraryName)
        {
            Dictionary<int, ECertificate[]> result = new Dictionary<int, ECertificate[]>();
            int index = -1;
            foreach (SmartCardInfo smartCard in terminals.Keys)
            {
                index += 1;
                // The library name is compared without its ".dll" text. For example, "xyz.dll"
                // matches a card whose library name is "xyz". Replace removes every occurrence of
                // ".dll", not only a trailing one.
                if (smartCard.Type.getLibName().Equals(libraryName.Replace(".dll", "")))
                {
                    ECertificate[] eCertificates;
                    terminals.TryGetValue(smartCard, out eCertificates);
                    // The key is the terminal's position, so it can be passed directly to
                    // SelectCertificate.
                    result.Add(index, eCertificates);
                }
            }

            return result;
        }

        public void SetPassword(string password)
        {
            selectedTerminalPassword = password;
        }

        /// <summary>
        /// Marks the selection as a login selection and stores the password. Both are needed before
        /// IsReadyLogin becomes true.
        /// </summary>
        public void SelectCertificate(int terminalIndex, int certificateIndex, string password)
        {
            SelectCertificate(terminalIndex, certificateIndex, true);
            SetPassword(password);
        }

        public void SelectCertificate(int terminalIndex, int certificateIndex, bool isSelectedTerminalLogin)
        {
            SmartCardInfo smartCard = terminals.Keys.ElementAt(terminalIndex);
            ECertificate[] eCertificates;
            terminals.TryGetValue(smartCard, out eCertificates);
            // Only a null array is rejected here. An out-of-range certificateIndex makes ElementAt
            // throw instead.
            if (eCertificates == null)
            {
                throw new Exception("Terminal sertifikası seçilemedi");
            }
            selectedTerminal = smartCard;
            selectedTerminalCertificate = eCertificates.ElementAt(certificateIndex);
            // The card manager is tied to the terminal position, matching how InitTerminals opened
            // each card.
            smartCardManager = SmartCardManager.GetInstance(terminalIndex);
            IsSelectedTerminalLogin = isSelectedTerminalLogin;
        }

        private void CheckIsReady()
        {
            if (!IsReadyLogin)
            {
                throw new Exception("Karta henüz hazır değil");
            }
        }

        public void Sign(Document[] documents, Func<string, string, bool> callback)
        {
            // Readiness is checked before anything is stored, so a failed check leaves the
            // previous documents and callback in place.
            CheckIsReady();
            _documents = documents;
            _callback = callback;

            SignAllDocuments();
        }

        /// <summary>
        /// Finds a certificate by comparing the given value to each subject's serial number
        /// attribute, and returns the first match in terminal order. Because CheckIsReady runs
        /// first, a certificate and password must already be selected. With select true, the match
        /// becomes the selected certificate while the stored password is kept.
        /// </summary>
        public ECertificate GetCertificateByUIDNumber(string uidNumber, bool select)
        {
            CheckIsReady();

            int sTIndex = -1;
            int cTIndex = -1;

            foreach (SmartCardInfo smartCard in terminals.Keys)
            {
                sTIndex += 1;
                // Reset for every terminal, so cTIndex is the certificate's position within its
                // own terminal's array.
                cTIndex = -1;
                ECertificate[] eCertificates = null;
                terminals.TryGetValue(smartCard, out eCertificates);
                if (eCertificates == null)
                {
                    continue;
                }

                foreach (ECertificate eCertificate in eCertificates)
                {
                    cTIndex += 1;

                    if (uidNumber.Equals(eCertificate.getSubject().getSerialNumberAttribute()))
                    {
                        if (select)
                        {
                            SelectCertificate(sTIndex, cTIndex, false);
                        }

                        return eCertificate;
                    }
                }
            }

            return null;
        }

        private void SignAllDocuments()
        {
            try
            {
                // Documents are signed in array order. Each result is delivered before the next
                // document starts, so a later failure does not undo callbacks that already ran.
                for (int i = 0; i < _documents.Length; i++)
                {
                    Document doc = _documents[i];
                    byte[] resp = null;

                    switch (doc.SignatureType)
                    {
                        case Document.SignatureTypes.CADES:
                            resp = SignAsCades(doc);
                            break;
                        case Document.SignatureTypes.XADES:
                            resp = SignAsXades(doc);
                            break;
                        case Document.SignatureTypes.PADES:
                            resp = SignAsPades(doc);
                            break;
                    }

                    // An unmatched SignatureType leaves resp null. Convert.ToBase64String then
                    // throws ArgumentNullException, which the last catch wraps.
                    _callback(doc.DataId, Convert.ToBase64String(resp));
                }
                _documents = null;
            }
            catch (tr.gov.galrebex.renvevik.esya.api.smartcard.pkcs11.LoginException e)
            {
                throw new Exception("Karta giriş hatası", e);
            }
            catch (CertificateValidationException e)
            {
                throw new Exception("Sertifika hatası : " + e.getCertStatusInfo().getDetailedMessage(), e);
            }
            catch (Exception e)
            {
                string message;
                // A PIN rejection is recognised by its exact message text and given its own
                // message. Any other failure keeps its original message appended.
                if (e.Message.Equals("CKR_PIN_INCORRECT"))
                {
                    message = "Şifrenizi yanlış girdiniz !";
                }
                else
                {
                    message = "İmzalama işlemi sırasında hata oluştu : " + e.Message;
                }
                throw new Exception(message, e);
            }
        }

        /// <summary>
        /// Signs a precomputed digest, not the document content. DigestValue is base64 and is
        /// paired with DigestAlgoritm. The result is a BES-type CMS structure that includes a UTC
        /// signing-time attribute.
        /// </summary>
        private byte[] SignAsCades(Document document)
        {
            List<IAttribute> authenticatedAttributes = new List<IAttribute>();
            authenticatedAttributes.Add(new SigningTimeAttr(DateTime.UtcNow));

            byte[] digestBytes = Convert.FromBase64String(document.DigestValue);
            SignableDigest signableDigest = new SignableDigest(document.DigestAlgoritm, digestBytes);
            BaseSignedData c = new BaseSignedData();
            // The digest is added as the signable content, with false passed to addContent.
            c.addContent(signableDigest, false);
            Dictionary<string, object> parameters = new Dictionary<string, object> {
                { EParameters.P_VALIDATE_CERTIFICATE_BEFORE_SIGNING, true },
            };
            // The validation policy is chosen by the certificate kind. Because
            // P_VALIDATE_CERTIFICATE_BEFORE_SIGNING is true, a failing certificate surfaces as the
            // CertificateValidationException handled in SignAllDocuments.
            if (selectedTerminalCertificate.isMaliMuhurCertificate())
            {
                parameters[EParameters.P_CERT_VALIDATION_POLICY] = Constants.GetMMPolicy();
            }
            else
            {
                parameters[EParameters.P_CERT_VALIDATION_POLICY] = Constants.GetPolicy();
            }

            // The PFX signer is built from the digest algorithm name. The card signer is built
            // from the document's signature algorithm.
            BaseSigner signer = IsPfx
                ? SmartCardManager.GetPfxSigner(PfxFilePath, selectedTerminalPassword, document.DigestAlgoritm)
                : smartCardManager.GetSigner(selectedTerminalPassword, selectedTerminalCertificate, document.SignatureAlgorithm);

            try
            {
                c.addSigner(ESignatureType.TYPE_BES, selectedTerminalCertificate, signer, authenticatedAttributes, parameters);
            }
            finally
            {
                // Logging out of the card after every signature, even a failed one, is why each
                // document builds a new signer from the stored password.
                if (!IsPfx)
                {
                    smartCardManager.Logout();
                }
            }

            return c.getEncoded();
        }

        /// <summary>
        /// Builds an enveloped XAdES signature inside the document's XmlDocument and returns the
        /// whole document serialized. Optional XadesParams keys set the ids, the methods, a claimed
        /// role, signing time and the XML declaration. Missing keys leave the library defaults.
        /// </summary>
        private byte[] SignAsXades(Document document)
        {
            FileStream stream = null;

            try
            {
                // Get XmlDocument from parameters
                XmlDocument doc = ((Document)document).XmlDocument;
                Context context = Constants.CreateXadesContext(doc);

                // Create an XmlSignature object with context
                XMLSignature signature = new XMLSignature(context, false);

                // First append Signature element to document. This is important
                if (document.ParentNode != null)
                {
                    // Without a parent node, the signature element is not attached to the document
                    // here.
                    document.ParentNode.AppendChild(signature.Element);
                }

                Dictionary<string, string> allParams = document.XadesParams;
                if (allParams.ContainsKey("signatureID"))
                {
                    signature.Id = allParams["signatureID"];
                }
                if (allParams.ContainsKey("signatureMethod"))
                {
                    signature.SignatureMethod = SignatureMethod.resolve(allParams["signatureMethod"]);
                }
                if (allParams.ContainsKey("signedInfoID"))
                {
                    signature.SignedInfo.Id = allParams["signedInfoID"];
                }
                if (allParams.ContainsKey("claimedRole"))
                {
                    signature.QualifyingProperties.SignedSignatureProperties.SignerRole = new SignerRole(context, new[] { new ClaimedRole(context, allParams["claimedRole"]) });
                }
                if (allParams.ContainsKey("canonicalizationMethod"))
                {
                    signature.SignedInfo.CanonicalizationMethod = C14nMethod.resolve(allParams["canonicalizationMethod"]);
                }
                if (allParams.ContainsKey("signatureValueId"))
                {
                    signature.SignatureValueElement.SetAttribute("Id", allParams["signatureValueId"]);
                }

                // Default digest algorithm for document
                DigestMethod digestMethod = DigestMethod.SHA_256;
                if (!string.IsNullOrEmpty(document.DigestAlgoritm))
                {
                    // Converts the digest name through DigestAlg into the XML digest method. An
                    // empty name keeps SHA-256.
                    digestMethod = DigestMethod.resolveFromName(DigestAlg.fromName(document.DigestAlgoritm));
                }

                // Default transform
                Transforms transforms = new Transforms(context);
                // The enveloped transform excludes the Signature element from the digest of the
                // document that contains it.
                transforms.addTransform(new Transform(context, TransformType.ENVELOPED.Url));

                if (allParams.ContainsKey("uri"))
                {
                    string uri = allParams["uri"];
                    // Only a same-document fragment such as "#data1" is used as the reference URI.
                    // Any other value, or no value, signs the whole document through the empty
                    // URI.
                    if (uri.StartsWith("#"))
                    {
                        signature.addDocument(uri, "text/xml", transforms, digestMethod, false);
                    }
                    else
                    {
                        signature.addDocument("", "text/xml", transforms, digestMethod, false);
                    }
                }
                else
                {
                    signature.addDocument("", "text/xml", transforms, digestMethod, false);
                }
                
                BaseSigner baseSigner;

                if (IsPfx)
                {
                    baseSigner = SmartCardManager.GetPfxSigner(PfxFilePath, selectedTerminalPassword, document.DigestAlgoritm);
                }
                else
                {
                    baseSigner = smartCardManager.GetSigner(selectedTerminalPassword, selectedTerminalCertificate, document.SignatureAlgorithm);
                }

                // The signer certificate is placed in KeyInfo so the signature carries its own
                // certificate.
                signature.addKeyInfo(selectedTerminalCertificate);

                if (allParams.ContainsKey("addSigningTime"))
                {
                    // Only the exact value "yes" adds a signing time, and it is taken in UTC.
                    if ("yes".Equals(allParams["addSigningTime"]))
                    {
                        signature.SigningTime = DateTime.UtcNow;
                    }
                }

                try
                {
                    signature.sign(baseSigner);
                }
                finally
                {
                    if (!IsPfx)
                    {
                        smartCardManager.Logout();
                    }
                }

                MemoryStream ms = new MemoryStream();

                if (allParams.ContainsKey("ommitXMLDeclaration"))
                {
                    if ("yes".Equals(allParams["ommitXMLDeclaration"]))
                    {
                        foreach (XmlNode node in doc)
                        {
                            if (node.NodeType == XmlNodeType.XmlDeclaration)
                            {
                                // The declaration is removed and InnerXml is re-parsed trimmed,
                                // dropping leading whitespace. The break stops the enumeration
                                // right after the document changes.
                                doc.RemoveChild(node);
                                doc.InnerXml = doc.InnerXml.Trim();
                                break;
                            }
                        }
                    }
                    else if ("no".Equals(allParams["ommitXMLDeclaration"]))
                    {
                        if (doc.FirstChild == null || doc.FirstChild.NodeType != XmlNodeType.XmlDeclaration)
                        {
                            // Adds a version 1.0, UTF-8, standalone "yes" declaration only if none
                            // is present. Values other than "yes" and "no" change nothing.
                            doc.InsertBefore(doc.CreateXmlDeclaration("1.0", "UTF-8", "yes"), doc.FirstChild);
                        }
                    }
                }

                doc.Save(ms);
                ms.Close();

                // MemoryStream.ToArray still returns the written bytes after the stream is closed.
                return ms.ToArray();
            }
            finally
            {
                if (stream != null)
                {
                    stream.Close();
                }
            }
        }

        /// <summary>
        /// Produces a PAdES signature by reserving a fixed-size Contents slot, hashing the byte
        /// ranges around it and writing a CMS built externally. The source PDF is read from Path
        /// when set and from Data otherwise.
        /// </summary>
        private byte[] SignAsPades(Document document)
        {
            // This is the maximum CMS size in bytes, 12288. Hex encoding doubles it to 24576
            // characters, and the angle brackets add 2, giving 24578.
            int estimatedSize = 12 * 1024;
            BaseSigner baseSigner = IsPfx
                ? SmartCardManager.GetPfxSigner(PfxFilePath, selectedTerminalPassword, document.DigestAlgoritm)
                : smartCardManager.GetSigner(selectedTerminalPassword, selectedTerminalCertificate, document.SignatureAlgorithm);
            PdfReader reader = null;

            if (string.IsNullOrEmpty(document.Path))
            {
                reader = new PdfReader(document.Data);
            }
            else
            {
                reader = new PdfReader(document.Path);
            }

            using (MemoryStream signedPdfMs = new MemoryStream())
            {
                // '\0' keeps the source PDF version, and append mode writes the signature as an
                // incremental update, leaving earlier revisions and signatures unchanged. No temporary
                // file (null): the port reopens it in PreClose while its own stream still holds it.
                PdfStamper stamper = PdfStamper.CreateSignature(reader, signedPdfMs, '\0', null, true);
                try
                {
                    PdfSignatureAppearance appearance = stamper.SignatureAppearance;

                    var external = new ExternalSignatureContainerV4(baseSigner, selectedTerminalCertificate, document.DigestAlgoritm);
                    PdfSignature crypto = external.BuildCryptoDictionary();
                    appearance.CryptoDictionary = crypto;

                    // Prepare pre-close reservation for Contents placeholder (<CMS_HEX>)

                    var reserved = new System.util.NullValueDictionary<PdfName, int>();
                    reserved[PdfName.Contents] = (estimatedSize * 2) + 2; // hex yazımı için iki katı + 2 byte
                    appearance.PreClose(reserved);

                    // Calculate digest from range streams after PreClose
                    byte[] cms;
                    // After PreClose, RangeStream covers every byte of the output except the
                    // reserved Contents slot. ExternalSignatureContainerV4 signs over these bytes.
                    using (var rangeStream = appearance.RangeStream)
                    {
                        cms = external.Sign(rangeStream);
                    }

                    if (cms == null || cms.Length == 0)
                    {
                        throw new InvalidOperationException("CMS imzası boş döndü.");
                    }

                    // Size check
                    if (cms.Length > estimatedSize)
                    {
                        throw new InvalidOperationException($"CMS ({cms.Length} byte) tahmini sınırı ({estimatedSize}) aştı. estimatedSize değerini artırın.");
                    }

                    // PdfString will be written as hex <...>
                    byte[] cmsPadded = new byte[estimatedSize];
                    // Zero-padding to exactly estimatedSize makes the hex string 24576 digits
                    // long, filling the reserved slot with nothing left over.
                    Array.Copy(cms, cmsPadded, cms.Length);
                    var dict = new PdfDictionary();
                    dict.Put(PdfName.Contents, new PdfString(cmsPadded).SetHexWriting(true));

                    // Insert CMS into placeholder and update digest
                    appearance.Close(dict);
                }
                finally
                {
                    if (!IsPfx)
                    {
                        smartCardManager.Logout();
                    }
                }

                return signedPdfMs.ToArray();
            }
        }

        private string GetCertificateAlgorithm()
        {
            CheckIsReady();

            // Maps the certificate's own signature algorithm name by prefix. For example,
            // "sha256RSA" becomes "SHA256RSA" after ToUpper, which gives "SHA-256". Any other
            // prefix throws.
            string signatureType = selectedTerminalCertificate.asX509Certificate2().SignatureAlgorithm.FriendlyName.ToUpper();

            string algorithm = "";

            if (signatureType.StartsWith("SHA256"))
            {
                algorithm = "SHA-256";
            }
            else if (signatureType.StartsWith("SHA384"))
            {
                algorithm = "SHA-384";
            }
            else if (signatureType.StartsWith("SHA512"))
            {
                algorithm = "SHA-512";
            }
            else if (signatureType.StartsWith("SHA1"))
            {
                algorithm = "SHA-1";
            }
            else
            {
                throw new Exception("Bilinmeyen hash algoritması: " + signatureType);
            }

            return algorithm;
        }

        public string GetDigestAlgorithm()
        {
            CheckIsReady();
            // The choice is delegated to SignatureAlgorithmPicker, with null passed as the second
            // argument.
            return SignatureAlgorithmPicker.GetDigestAlgorithm(selectedTerminalCertificate.asX509Certificate2(), null);
        }

        public string GetSignatureAlgorithm(string digestAlgorithm)
        {
            CheckIsReady();
            // Pairs the selected certificate with the given digest name to pick the signature
            // algorithm. The result suits the SignatureAlgorithm field that card signers use.
            return SignatureAlgorithmPicker.GetSignatureAlgorithm(selectedTerminalCertificate.asX509Certificate2(), digestAlgorithm);
        }
    }
}
