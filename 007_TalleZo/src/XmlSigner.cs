using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using tr.gov.galrebex.renvevik.esya.api.common.util;
using tr.gov.galrebex.renvevik.esya.api.asn.x509;
using tr.gov.galrebex.renvevik.esya.api.smartcard.pkcs11;
using tr.gov.galrebex.renvevik.esya.api.xmlsignature;
using tr.gov.galrebex.renvevik.esya.api.xmlsignature.document;
using tr.gov.galrebex.renvevik.esya.api.xmlsignature.model;
using tr.gov.galrebex.renvevik.esya.api.xmlsignature.model.xades;
using tr.gov.galrebex.renvevik.esya.api.xmlsignature.model.keyinfo;
using tr.gov.galrebex.renvevik.esya.api.xmlsignature.model.keyinfo.x509;
using System.Security.Cryptography;
using tr.gov.galrebex.renvevik.esya.api.signature;
using tr.gov.galrebex.renvevik.esya.api.xmlsignature.config;
using tr.gov.galrebex.renvevik.esya.api.cmssignature.signature;
using System.Net.Http;
using Context = tr.gov.galrebex.renvevik.esya.api.xmlsignature.Context;
using SignatureType = tr.gov.galrebex.renvevik.esya.api.xmlsignature.SignatureType;

namespace TalleZo
{
    public class XmlSigner
    {

        /// <summary>
        /// Used when no canonicalization method is given for guarantee signing.
        /// </summary>
        public C14nMethod DefaultCanonicalizationForGuarantee => C14nMethod.INCLUSIVE;

        /// <summary>
        /// Signature references are resolved against the configured working directory. Settings are
        /// read from the XML signature config file each time a context is built.
        /// </summary>
        public static Context createContext(TimestampConfig tsConfig = null)
        {
            Uri workingDir = new Uri(AppSettings.WorkingDirectory);

            Context context = new Context(new Uri(workingDir.AbsoluteUri));
            Config config = new Config(new Requirements.XmlSignatureConfigFile().FileFullName);
            config.TimestampConfig = tsConfig;
            context.Config = config;

            return context;

        }

        /// <summary>
        /// Resets the card and logs in on the slot that holds the requested certificate. Failures
        /// of logout and closeSession are ignored because the card may have no session or login
        /// open at that point. Those calls must still come first so that openSession starts from a
        /// closed state.
        /// </summary>
        internal static void Prepeare(long terminalIndex, string certificateSerial, string password, out Terminal terminal, out Certificate certificate)
        {

            terminal = Terminal.GetTerminalByIndex(terminalIndex, false);
            if (terminal == null)
                throw new TerminalNotFoundException(String.Format("{0} index değerinde terminal bulunamadı.", terminalIndex));

            certificate = terminal.GetSignatureCertificate(certificateSerial);

            if (certificate == null)
                throw new CertificateNotFoundException("Sertifika bulunamadı.");

            try
            {
                terminal.SmartCard.logout();
            }
            catch (Exception) { }
            try
            {
                terminal.SmartCard.closeSession();
            }
            catch (Exception) { }

            terminal.SmartCard.openSession((long)certificate.SlotId);
            try
            {
                terminal.SmartCard.login(password);
            }
            catch (Exception exception)
            {
                // Closes the session opened above before rethrowing, so a wrong password does not
                // leave a session open on the slot. The original exception is reduced to its
                // message.
                terminal.SmartCard.closeSession();
                throw new SmartCardLoginException("SmartCard oturum açma başarısız! " + exception?.Message);
            }
        }

        public void Upgrade(Stream document, FileStream outputStream,bool preserveWhitespace,TimestampConfig tsConfig)
        {
            if (document == null) throw new ArgumentNullException("document");
            if (outputStream == null) throw new ArgumentNullException("outputStream");
            //Yardımcı fonksiyondan belge bağlamını alıyoruz
            Context context = createContext(tsConfig);

            //İmzalı belge StreamingDocument nesnesine dönüştürülüyor
            StreamingDocument docs = new StreamingDocument(document, null, "text/xml", "UTF8");

            //İmzalı belge XMLSignature'a çevriliyor
            XMLSignature signature = XMLSignature.parse(docs, context);
            // Adds a signature timestamp using the timestamp settings in tsConfig. Without a
            // usable configuration the upgrade call is expected to fail.
            signature.upgrade(SignatureType.XadES_T);

            //Zamanlanmış imzalı belge byte dizine aktarılıyor
            MemoryStream outStream = new MemoryStream(docs.Bytes);
            
            //Zamanlanmış belge tekrar XmlDocument dönüştürülüyor.
            //Boşlukların korunup korunmayacağı parametre ile belirlenir.
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.PreserveWhitespace = preserveWhitespace;
            xmlDocument.Load(outStream);

            // The document must contain an earsiv:baslik element. Only its first direct child
            // named exactly "ds:Signature" gets the upgraded signature content. If no child has
            // that name, the document is saved without the timestamp.
            foreach (var node in xmlDocument.GetElementsByTagName("earsiv:baslik")[0].ChildNodes)
            {
                XmlNode xmlNode = node as XmlNode;
                if (xmlNode.Name == "ds:Signature")
                {
                    // The document is reloaded from the stream so whitespace handling follows
                    // preserveWhitespace. The upgraded content is then copied in from the parsed
                    // signature object.
                    xmlNode.InnerXml = signature.Element.InnerXml;
                    break;
                }
            }

            //İmza zamanla belgesi çıktı olarak yazılıyor
            xmlDocument.Save(outputStream);

        }
        /// <summary>
        /// Verilen XML Belgesini gönderilen sertifika ile imzalanır. Bu olay envelop imzalama olarak tabir edilir.
        /// </summary>
        /// <param name="document">Stream olarak veri verilen input belgesi.</param>
        /// <param name="terminalIndex">Akıllı kart okuyucusu.</param>
        /// <param name="certificateSerialNumber">Sertifikanın seri numarası.</param>
        /// <param name="password">Akıllı kart parolası.</param>
        /// <param name="signatureReferenceTag">Eğer sadece verilen tag'ın referans olarak alınması isteniyor ise gönderilmelidir. Varsayılan olarak 'oa:Signature' olarak ayarlanmıştır.</param>
        /// <param name="upgrade">Akıllı kart sertifikasının üzerinden iki yıl geçmiş ise ve Evrak izlenemiyor hatası alınıyorsa true olarak ayarlanmalıdır.</param>
        /// <param name="tsConfig">Zaman damgası yapılandırma parametrelerini taşıyan nesne.</param>
        /// <returns>Stream döndürür. Elde edilen sonuç Dosyaya yazılmak istenirse dosya oluşturulurken mode:System.IO.FileMode.Create ve access:System.IO.FileAccess.Write değerlerinin kullanılması gerekmektedir.</returns>
        public MemoryStream Sign(Stream document, long terminalIndex, string certificateSerialNumber, string password, bool preserveWhitespace, string signatureReferenceTag = "oa:Signature", bool upgrade = false, TimestampConfig tsConfig = null)
        {
            XmlDocument Xdocument = new XmlDocument();
            Xdocument.PreserveWhitespace = preserveWhitespace;
            XmlReader reader = XmlReader.Create(document);
            Xdocument.Load(reader);
            // The caller's stream is closed here, so it cannot be reused after Sign returns.
            document.Dispose();
            document.Close();

            XmlDocument d = null;
            try
            {
                d = Sign(Xdocument, terminalIndex, certificateSerialNumber, password, signatureReferenceTag, upgrade, tsConfig);
            }
            catch (Exception ex)
            {
                // The out-of-memory condition is detected two levels down the inner-exception
                // chain, by type name only. Any other failure is rethrown as is.
                if (ex.InnerException?.InnerException?.GetType().Name == "OutOfMemoryException")
                    throw new OutOfMemoryException("Yetersiz bellek. Cannonical çevrimi gerçekleştirilemedi.");
                else
                    throw ex;
            }

            MemoryStream m = new MemoryStream();
            d.Save(m);

            d = null; // Referansı kalmadığı için GC tarafından bellekten temizlenir.
            // Rewinds the stream so the caller can read it from the start without seeking first.
            m.Seek(0, SeekOrigin.Begin);
            return m;
        }

        /// <summary>
        /// Verilen XML Belgesini gönderilen sertifika ile imzalanır. Bu olay envelop imzalama olarak tabir edilir.
        /// </summary>
        /// <param name="document">XmlDocument olarak veri verilen input belgesi.</param>
        /// <param name="terminalIndex">Akıllı kart okuyucusu.</param>
        /// <param name="certificateSerialNumber">Sertifikanın seri numarası.</param>
        /// <param name="password">Akıllı kart parolası.</param>
        /// <param name="signatureReferenceTag">Eğer sadece verilen tag'ın referans olarak alınması isteniyor ise gönderilmelidir. Varsayılan olarak 'oa:Signature' olarak ayarlanmıştır.</param>
        /// <param name="upgrade">Akıllı kart sertifikasının üzerinden iki yıl geçmiş ise ve Evrak izlenemiyor hatası alınıyorsa true olarak ayarlanmalıdır.</param>
        /// <param name="tsConfig">Zaman damgası yapılandırma parametrelerini taşıyan nesne.</param>
        /// <returns>XmlDocument döndürür. Elde edilen sonuç Dosyaya yazılmak istenirse isterseniz OuterXml fonksiyonunu kullanarak string olarak da alınabilir veya, Save(string path) fonksiyonu ile de kaydedebilirsiniz.</returns>
        public XmlDocument Sign(XmlDocument document, long terminalIndex, string certificateSerialNumber, string password, string signatureReferenceTag = "oa:Signature", bool upgrade = false, TimestampConfig tsConfig = null)
        {
            // The licence must allow the XAdES module before any signing work starts.
            Licence.CheckLicence(Licence.LicenceModules.XAdES);

            Context context = createContext(tsConfig);
            context.Document = document;

            // Exactly one element with this tag name must exist. Zero or several matches are
            // rejected, because the signature is appended under that single node.
            XmlNodeList ref_xmlNodeList = document.GetElementsByTagName(signatureReferenceTag);
            if (ref_xmlNodeList == null || ref_xmlNodeList.Count != 1)
                throw new InvalidDataException("İmzalanacak XML içerisinde bir tane " + signatureReferenceTag + " nodu olmalıdır.");

            XmlNode ref_XmlNode = ref_xmlNodeList.Item(0);

            XMLSignature xmlSignature = new XMLSignature(context, false);

            // Signing time is the local machine clock at the moment the signature object is built.
            xmlSignature.SigningTime = DateTime.Now;


            // The signature element is placed in the document before the reference is added and
            // signed. The enveloped transform then removes it again when the document digest is
            // computed. Without that transform, the digest would cover the signature itself.
            ref_XmlNode.AppendChild(xmlSignature.Element);
            Transforms transforms = new Transforms(context);

            transforms.addTransform(new Transform(context, TransformType.ENVELOPED.Url));
            // The empty URI references the whole containing document.
            xmlSignature.addDocument("", "text/xml", transforms, DigestMethod.SHA_256, false);

            Terminal terminal = null;
            Certificate userSignCert = null;

            Prepeare(terminalIndex, certificateSerialNumber, password, out terminal, out userSignCert);

            X509Certificate2 cert = userSignCert.SignatureCertificate.asX509Certificate2();
            // Adding the raw public key may fail for some key types. The failure is ignored
            // because the certificate itself is added right after.
            try
            {
                xmlSignature.addKeyInfo(cert.PublicKey.Key);
            }
            catch (Exception) { }
            xmlSignature.addKeyInfo(userSignCert.SignatureCertificate);

            KeyInfo keyInfo = xmlSignature.createOrGetKeyInfo();
            // Fallback so KeyInfo never stays empty. After the call above it normally already
            // holds at least one element.
            if (keyInfo.ElementCount == 0)
                xmlSignature.addKeyInfo(userSignCert.SignatureCertificate);

            // Only the first X509Data entry gets the subject name. The loop stops there, so later
            // X509Data entries stay unchanged.
            for (int i = 0; i < keyInfo.ElementCount; i++)
            {
                KeyInfoElement ioeTmp = keyInfo.get(i);
                if (ioeTmp.GetType().IsAssignableFrom(typeof(X509Data)))
                {
                    X509Data x509Data = (X509Data)ioeTmp;
                    X509SubjectName x509SubjectName = new X509SubjectName(context, userSignCert.SignatureCertificate.getSubject().stringValue());
                    x509Data.add(x509SubjectName);
                    break;
                }
            }

            // Exclusive canonicalization with comments is used for SignedInfo in Sign,
            // CalculateDigest and SignSerial. The guarantee methods use a configurable method
            // instead.
            xmlSignature.SignedInfo.CanonicalizationMethod = C14nMethod.EXCLUSIVE_WITH_COMMENTS;
            // The claimed signer role is always the fixed value "Tedarikçi".
            xmlSignature.QualifyingProperties.SignedSignatureProperties.SignerRole = new SignerRole(context, new ClaimedRole[] { new ClaimedRole(context, "Tedarikçi") });
            // The signature algorithm is chosen from the certificate's key type, combined with
            // SHA-256.
            var signer = terminal.SmartCard.getSigner(userSignCert.SignatureCertificate, SignerUtil.FindSignatureAlgorithm(userSignCert.SignatureCertificate, DigestAlgorithms.SHA256));
            xmlSignature.sign(signer);
            terminal.SmartCard.logout();
            terminal.SmartCard.closeSession();

            // Timestamps the new signature in place. A timestamp configuration must be passed in
            // tsConfig for this to work.
            if (upgrade)
                xmlSignature.upgrade(SignatureType.XadES_T);

            return document ;
        }


        /// <summary>
        /// Builds the same enveloped signature as Sign, but with the certificate given as an object
        /// instead of read from a card. It records the digest to be signed instead of signing. The
        /// signature returned in the out parameter, and context.Document which now contains its
        /// element, must be kept and passed unchanged to AttachSignature. Changing the document in
        /// between would make the attached signature value not match. The settings here must stay
        /// in step with Sign so both paths produce the same structure.
        /// </summary>
        public byte[] CalculateDigest(Context context, ECertificate cert, out XMLSignature signature, string signatureReferenceTag = "oa:Signature")
        {

            XmlNodeList ref_xmlNodeList = context.Document.GetElementsByTagName(signatureReferenceTag);
            if (ref_xmlNodeList == null || ref_xmlNodeList.Count != 1)
                throw new InvalidDataException("İmzalanacak XML içerisinde bir tane " + signatureReferenceTag + " nodu olmalıdır.");

            XmlNode ref_XmlNode = ref_xmlNodeList.Item(0);
            signature = new XMLSignature(context, false);

            signature.SigningTime = DateTime.Now;

            ref_XmlNode.AppendChild(signature.Element);
            Transforms transforms = new Transforms(context);

            transforms.addTransform(new Transform(context, TransformType.ENVELOPED.Url));
            signature.addDocument("", "text/xml", transforms, DigestMethod.SHA_256, false);


            Certificate userSignCert = new Certificate(cert, 0);

            X509Certificate2 x509 = userSignCert.SignatureCertificate.asX509Certificate2();
            try
            {
                signature.addKeyInfo(x509.PublicKey.Key);
            }
            catch (Exception) { }
            signature.addKeyInfo(userSignCert.SignatureCertificate);

            KeyInfo keyInfo = signature.createOrGetKeyInfo();
            if (keyInfo.ElementCount == 0)
                signature.addKeyInfo(userSignCert.SignatureCertificate);

            for (int i = 0; i < keyInfo.ElementCount; i++)
            {
                KeyInfoElement ioeTmp = keyInfo.get(i);
                if (ioeTmp.GetType().IsAssignableFrom(typeof(X509Data)))
                {
                    X509Data x509Data = (X509Data)ioeTmp;
                    X509SubjectName x509SubjectName = new X509SubjectName(context, userSignCert.SignatureCertificate.getSubject().stringValue());
                    x509Data.add(x509SubjectName);
                    break;
                }
            }

            signature.SignedInfo.CanonicalizationMethod = C14nMethod.EXCLUSIVE_WITH_COMMENTS;
            signature.QualifyingProperties.SignedSignatureProperties.SignerRole = new SignerRole(context, new ClaimedRole[] { new ClaimedRole(context, "Tedarikçi") });

            // The digest is captured during the signing step. No private key is used here.
            DigestCalculator digestCalculator = new DigestCalculator();
            signature.sign(digestCalculator);
            return digestCalculator.Digest;
        }

        /// <summary>
        /// Completes a signature prepared by CalculateDigest. It inserts signData, which is the
        /// external client's signature over the returned digest, and returns the document that
        /// holds it.
        /// </summary>
        public XmlDocument AttachSignature(Context context, byte[] signData, XMLSignature signature,string signatureReferenceTag = "oa:Signature")
        {
            ClientSignAppend clientSignAppend = new ClientSignAppend(signData);
            signature.sign(clientSignAppend);
            return context.Document;
        }

        #region Seri İmzalama

        /// <summary>
        /// Ana imzanın içerisine sayaç imzası oluşturulur.
        /// </summary>
        /// <param name="document">Input: XmlDocument belgesi. Ana imza bu belgenin içerisinde oluşturulur.</param>
        /// <param name="terminalIndex">Akıllı kart okuyucusunun seri numarası.</param>
        /// <param name="certificateSerialNumber">Akıllı kartın içerisindeki sertifikanın seri numarası.</param>
        /// <param name="password">Akıllı kart şifresi.</param>
        /// <param name="signatureReferenceTag">Eğer sadece verilen tag'ın referans olarak alınması isteniyor ise gönderilmelidir. Varsayılan olarak 'oa:Signature' olarak ayarlanmıştır.</param>
        /// <param name="upgrade">Akıllı kart sertifikasının üzerinden iki yıl geçmiş ise ve Evrak izlenemiyor hatası alınıyorsa true olarak ayarlanmalıdır.</param>
        /// <param name="tsConfig">Zaman damgası yapılandırma parametrelerini taşıyan nesne.</param>
        /// <returns>MemoryStream döndürür. Elde edilen sonuç Dosyaya yazılmak istenirse dosya oluşturulurken mode:System.IO.FileMode.Create ve access:System.IO.FileAccess.Write değerlerinin kullanılması gerekmektedir.</returns>
        public MemoryStream SignSerial(Stream document, long terminalIndex, string certificateSerialNumber, string password, bool preserveWhitespaces, string signatureReferenceTag = "oa:Signature", bool upgrade = false,TimestampConfig tsConfig = null)
        {
            XmlDocument Xdocument = new XmlDocument();
            Xdocument.PreserveWhitespace = preserveWhitespaces;
            XmlReader reader = XmlReader.Create(document);
            Xdocument.Load(reader);
            XmlDocument d = SignSerial(Xdocument, terminalIndex, certificateSerialNumber, password, signatureReferenceTag, upgrade,tsConfig);

            MemoryStream m = new MemoryStream();
            // Writing through a StreamWriter with Encoding.UTF8 puts a UTF-8 byte order mark at
            // the start of the output. Output saved straight to the stream by Sign does not go
            // through this writer.
            StreamWriter writer = new StreamWriter(m, System.Text.Encoding.UTF8);
            d.Save(writer);
            writer.Flush();
            
            m.Seek(0, SeekOrigin.Begin);
            return m;
        }

        /// <summary>
        /// Ana imzanın içerisine sayaç imzası oluşturulur.
        /// </summary>
        /// <param name="document">Input: XmlDocument belgesi. Ana imza bu belgenin içerisinde oluşturulur.</param>
        /// <param name="terminalIndex">Akıllı kart okuyucusunun seri numarası.</param>
        /// <param name="certificateSerial">Akıllı kartın içerisindeki sertifikanın seri numarası.</param>
        /// <param name="password">Akıllı kart şifresi.</param>
        /// <param name="signatureReferenceTag">Eğer sadece verilen tag'ın referans olarak alınması isteniyor ise gönderilmelidir. Varsayılan olarak 'oa:Signature' olarak ayarlanmıştır.</param>
        /// <param name="upgrade">Akıllı kart sertifikasının üzerinden iki yıl geçmiş ise ve Evrak izlenemiyor hatası alınıyorsa true olarak ayarlanmalıdır.</param>
        /// <param name="tsConfig">Zaman damgası yapılandırma parametrelerini taşıyan nesne.</param>
        /// <returns>XmlDocument döndürür. Elde edilen sonuç Dosyaya yazılmak istenirse isterseniz OuterXml fonksiyonunu kullanarak string olarak da alınabilir veya, Save(string path) fonksiyonu ile de kaydedebilirsiniz.</returns>
        public XmlDocument SignSerial(XmlDocument document, long terminalIndex, string certificateSerial, string password, string signatureReferenceTag = "oa:Signature", bool upgrade = false, TimestampConfig tsConfig = null)
        {
            Licence.CheckLicence(Licence.LicenceModules.XAdES);

            Terminal terminal = null;
            Certificate signCertificate = null;

            Prepeare(terminalIndex, certificateSerial, password, out terminal, out signCertificate);

            try
            {
                // The counter-signature is time-stamped with tsConfig when upgrade is set.
                Context context = createContext(tsConfig);
            
                XmlNodeList ref_xmlNodeList = document.GetElementsByTagName(signatureReferenceTag);
                if (ref_xmlNodeList == null || ref_xmlNodeList.Count != 1)
                    throw new InvalidDataException("İmzalanacak XML içerisinde bir tane os:Signature nodu olmalıdır.");

                XmlNode ref_xmlNode = ref_xmlNodeList.Item(0);

                XmlElement signatureElement = null;

                // The tag may name the ds:Signature element itself. Otherwise the last child of the
                // tagged node is taken as the signature to counter-sign and cast to XmlElement. A last
                // child that is not an element, such as whitespace, fails that cast.
                if (ref_xmlNode.LocalName == "Signature" && ref_xmlNode.NamespaceURI == "http://www.w3.org/2000/09/xmldsig#")
                    signatureElement = (XmlElement)ref_xmlNode;
                else
                    signatureElement = (XmlElement)ref_xmlNode.LastChild;

                XMLSignature signature = new XMLSignature(signatureElement, context);
                XMLSignature counterSignature = signature.createCounterSignature();

                // Set explicitly to match the card key's algorithm, since the counter-signature's
                // default is not taken from the certificate.
                counterSignature.SignedInfo.SignatureMethod = SignatureMethod.fromAlgorithmName(SignerUtil.FindSignatureAlgorithm(signCertificate.SignatureCertificate, DigestAlgorithms.SHA256));
                counterSignature.SigningTime = DateTime.Now;

                Transforms transforms = new Transforms(context);
                transforms.addTransform(new Transform(context, TransformType.ENVELOPED.Url));

                for (int i = 0; i < counterSignature.SignedInfo.ReferenceCount; i++)
                {
                    Reference reference = counterSignature.SignedInfo.getReference(i);
                    // The reference to the counter-signed signature gets an enveloped transform. Its
                    // digest is then generated again, so the stored digest matches the transforms that
                    // are actually listed.
                    if (reference.Type == "http://uri.etsi.org/01903#CountersignedSignature")
                    {

                        if (reference.DigestValue == null)
                            reference.generateDigestValue();
                        reference.setTransforms(transforms);
                        reference.generateDigestValue();
                        break;
                    }
                }

                X509Certificate2 x509 = signCertificate.SignatureCertificate.asX509Certificate2();
                try
                {
                    counterSignature.addKeyInfo(x509.PublicKey.Key);
                }
                catch (Exception) { }
                counterSignature.addKeyInfo(signCertificate.SignatureCertificate);

                KeyInfo keyInfo = counterSignature.createOrGetKeyInfo();
                if (keyInfo.ElementCount == 0)
                    counterSignature.addKeyInfo(signCertificate.SignatureCertificate);
            
                for (int i = 0; i < keyInfo.ElementCount; i++)
                {
                    KeyInfoElement ioeTmp = keyInfo.get(i);
                    if (ioeTmp.GetType().IsAssignableFrom(typeof(X509Data)))
                    {
                        X509Data x509Data = (X509Data)ioeTmp;
                        X509SubjectName x509SubjectName = new X509SubjectName(context, signCertificate.SignatureCertificate.getSubject().stringValue());
                        x509Data.add(x509SubjectName);
                        break;
                    }
                }

                counterSignature.SignedInfo.CanonicalizationMethod = C14nMethod.EXCLUSIVE_WITH_COMMENTS;
                SignerRole signerRole = new SignerRole(context, new ClaimedRole[] { new ClaimedRole(context, "Tedarikçi") });
                counterSignature.QualifyingProperties.SignedSignatureProperties.SignerRole = signerRole;
                var signer = terminal.SmartCard.getSigner(signCertificate.SignatureCertificate, SignerUtil.FindSignatureAlgorithm(signCertificate.SignatureCertificate, DigestAlgorithms.SHA256));
                counterSignature.sign(signer);
                if (upgrade)
                    counterSignature.upgrade(SignatureType.XadES_T);

                // The counter-signature is added inside the existing signature, so the owning document
                // is returned rather than a copy.
                return signature.Element.OwnerDocument;
            }
            finally
            {
                terminal.SmartCard.logout();
                terminal.SmartCard.closeSession();
            }
        }

        #endregion

        #region helpers

        /// <summary>
        /// Finds the library signature type whose name equals the enum member's name. Renaming
        /// either side breaks the match and throws.
        /// </summary>
        protected static ESignatureType GetESignatureTypeObject(ESignatureTypes esignType)
        {
            var signatureTypeName = esignType.ToString();

            var signatureTypeObj =
                ESignatureType.values().Where(x => x.name() == signatureTypeName).FirstOrDefault();

            if (signatureTypeObj == null)
                throw new Exception($"´{signatureTypeName}` tipinde ESignatureType bulunamadı!");

            return signatureTypeObj;
        }

        #endregion

        #region Garanti UBL

        public MemoryStream SignGuarantee(Stream document, long terminalIndex, string certificateSerialNumber, string password, bool preserveWhitespace = true, C14nMethod canonicalizationMethod = null)
        {
            XmlReader reader = null;
            try
            {
                XmlDocument Xdocument = new XmlDocument();
                Xdocument.PreserveWhitespace = preserveWhitespace;
                reader = XmlReader.Create(document);
                Xdocument.Load(reader);
                document.Close();

                XmlDocument d = SignGuarantee(Xdocument, terminalIndex, certificateSerialNumber, password, preserveWhitespace, canonicalizationMethod);

                MemoryStream m = new MemoryStream();
                d.Save(m);
                m.Seek(0, SeekOrigin.Begin);
                return m;
            }
            catch (Exception ex)
            {
                if (ex.InnerException?.InnerException?.GetType().Name == "OutOfMemoryException")
                    throw new OutOfMemoryException("Yetersiz bellek. Cannonical çevrimi gerçekleştirilemedi.");
                else
                    throw ex;
            }
            finally
            {
                if (reader != null)
                    reader.Close();
                // The input stream is closed whether signing succeeds or fails.
                if (document != null)
                    document.Close();
            }
        }

        /// <summary>
        /// Verilen XML Belgesini gönderilen sertifika ile imzalanır. Bu olay UBLDocumentSignature imzalama olarak tabir edilir.
        /// </summary>
        /// <param name="document">XmlDocument olarak veri verilen input belgesi.</param>
        /// <param name="terminalIndex">Akıllı kart okuyucusu.</param>
        /// <param name="certificateSerialNumber">Sertifikanın seri numarası.</param>
        /// <param name="password">Akıllı kart parolası.</param>
        /// <param name="canonicalizationMethod">Gönderilmesi halinde imzalanacak XmlDocument girdisini parametresinde gönderilen algoritmaya göre dönüştürür. Gönderilmediğinde varsayılan olarak Inclusive C14N Canonicalization algoritması kullanılır.</param>
        /// <returns>XmlDocument döndürür. Elde edilen sonuç Dosyaya yazılmak istenirse isterseniz OuterXml fonksiyonunu kullanarak string olarak da alınabilir veya, Save(string path) fonksiyonu ile de kaydedebilirsiniz.</returns>
        public XmlDocument SignGuarantee(XmlDocument document, long terminalIndex, string certificateSerialNumber, string password, bool preserveWhitespace = true, C14nMethod canonicalizationMethod = null)
        {
            Context context = createContext();
            // Overrides the whitespace setting of a document the caller passed in.
            document.PreserveWhitespace = preserveWhitespace;
            context.Document = document;

            XMLSignature signature = new XMLSignature(context, false);

            // The signature Id comes from the first cbc:URI element, with its first character
            // removed. For example, "#Signature_1" becomes "Signature_1", so that the document's
            // reference points at this signature. That element must exist and must not be empty.
            string signatureID = document.GetElementsByTagName("URI", "urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2").Item(0).InnerText.Substring(1);
            signature.Id = signatureID;
            
            signature.SigningTime = DateTime.Now;

            // The signature goes into the first ext:ExtensionContent element, which must already
            // exist in the document.
            document.GetElementsByTagName("ExtensionContent", "urn:oasis:names:specification:ubl:schema:xsd:CommonExtensionComponents-2").Item(0).AppendChild(signature.Element);
            Transforms transforms = new Transforms(context);
            transforms.addTransform(new Transform(context, TransformType.ENVELOPED.Url));
            signature.addDocument("", "text/xml", transforms, DigestMethod.SHA_256, false);

            Terminal terminal = null;
            Certificate userSignCert = null;

            Prepeare(terminalIndex, certificateSerialNumber, password, out terminal, out userSignCert);

            try
            {
                X509Certificate2 cert = userSignCert.SignatureCertificate.asX509Certificate2();
                try
                {
                    signature.addKeyInfo(cert.PublicKey.Key);
                }
                catch (Exception) { }

                signature.addKeyInfo(userSignCert.SignatureCertificate);

                KeyInfo keyInfo = signature.createOrGetKeyInfo();

                // The count is read once and read again only after the fallback, so the loop bound
                // reflects an added certificate.
                int keyinfoelementcount = keyInfo.ElementCount;
                if (keyinfoelementcount == 0)
                {
                    signature.addKeyInfo(userSignCert.SignatureCertificate);
                    keyinfoelementcount = keyInfo.ElementCount;
                }
                for (int i = 0; i < keyinfoelementcount; i++)
                {
                    KeyInfoElement ioeTmp = keyInfo.get(i);
                    if (ioeTmp.GetType().IsAssignableFrom(typeof(X509Data)))
                    {
                        X509Data x509Data = (X509Data)ioeTmp;
                        X509SubjectName x509SubjectName = new X509SubjectName(context, userSignCert.SignatureCertificate.getSubject().stringValue());
                        x509Data.add(x509SubjectName);
                        break;
                    }
                }

                // When no method is given, inclusive canonicalization is used.
                signature.SignedInfo.CanonicalizationMethod = canonicalizationMethod ?? 
                    DefaultCanonicalizationForGuarantee;

                signature.QualifyingProperties.SignedSignatureProperties.SignerRole = new SignerRole(context, new ClaimedRole[] { new ClaimedRole(context, "Tedarikçi") });

                var signer = terminal.SmartCard.getSigner(userSignCert.SignatureCertificate, SignerUtil.FindSignatureAlgorithm(userSignCert.SignatureCertificate, DigestAlgorithms.SHA256));
                signature.sign(signer);

                return document;
            }
            finally
            {
                terminal.SmartCard.logout();
                terminal.SmartCard.closeSession();
            }
        }
        
        /// <summary>
        /// Ana imzanın içerisine sayaç imzası oluşturulur.
        /// </summary>
        /// <param name="document">Input: XmlDocument belgesi. Ana imza bu belgenin içerisinde oluşturulur.</param>
        /// <param name="terminalIndex">Akıllı kart okuyucusunun seri numarası.</param>
        /// <param name="certificateSerialNumber">Akıllı kartın içerisindeki sertifikanın seri numarası.</param>
        /// <param name="password">Akıllı kart şifresi.</param>
        /// <param name="canonicalizationMethod">Gönderilmesi halinde imzalanacak XmlDocument girdisini parametresinde gönderilen algoritmaya göre dönüştürür. Gönderilmediğinde varsayılan olarak Inclusive C14N Canonicalization algoritması kullanılır.</param>
        /// <returns>MemoryStream döndürür. Elde edilen sonuç Dosyaya yazılmak istenirse dosya oluşturulurken mode:System.IO.FileMode.Create ve access:System.IO.FileAccess.Write değerlerinin kullanılması gerekmektedir.</returns>
        public MemoryStream SignSerialGuarantee(Stream document, long terminalIndex, string certificateSerialNumber, string password, bool preserveWhitespaces, C14nMethod canonicalizationMethod = null)
        {
            XmlReader reader = null;
            try
            {
                XmlDocument Xdocument = new XmlDocument();
                Xdocument.PreserveWhitespace = preserveWhitespaces;
                reader = XmlReader.Create(document);
                Xdocument.Load(reader);
                document.Close();
                XmlDocument d = SignSerialGuarantee(Xdocument, terminalIndex, certificateSerialNumber, password, preserveWhitespaces, canonicalizationMethod);

                MemoryStream m = new MemoryStream();
                StreamWriter writer = new StreamWriter(m, System.Text.Encoding.UTF8);
                d.Save(writer);
                writer.Flush();
                m.Seek(0, SeekOrigin.Begin);
                return m;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                if (reader != null)
                    reader.Close();
                if (document != null)
                    document.Close();
            }
        }

        /// <summary>
        /// Ana imzanın içerisine sayaç imzası oluşturulur.
        /// </summary>
        /// <param name="document">Input: XmlDocument belgesi. Ana imza bu belgenin içerisinde oluşturulur.</param>
        /// <param name="terminalIndex">Akıllı kart okuyucusunun seri numarası.</param>
        /// <param name="certificateSerialNumber">Akıllı kartın içerisindeki sertifikanın seri numarası.</param>
        /// <param name="password">Akıllı kart şifresi.</param>
        /// <param name="canonicalizationMethod">Gönderilmesi halinde imzalanacak XmlDocument girdisini parametresinde gönderilen algoritmaya göre dönüştürür. Gönderilmediğinde varsayılan olarak Inclusive C14N Canonicalization algoritması kullanılır.</param>
        /// <returns>XmlDocument döndürür. Elde edilen sonuç Dosyaya yazılmak istenirse isterseniz OuterXml fonksiyonunu kullanarak string olarak da alınabilir veya, Save(string path) fonksiyonu ile de kaydedebilirsiniz.</returns>
        public XmlDocument SignSerialGuarantee(XmlDocument document, long terminalIndex, string certificateSerialNumber, string password, bool preserveWhitespaces, C14nMethod canonicalizationMethod = null)
        {
            Terminal terminal = null;
            Certificate signCertificate = null;

            Prepeare(terminalIndex, certificateSerialNumber, password, out terminal, out signCertificate);

            try
            {
                Context context = createContext(null);
                // The first signature found in the document is counter-signed. Only the certificate is
                // added as key info. Canonicalization, signing time and role are left at the library's
                // defaults.
                XMLSignature USignature = XMLSignature.parse(document, context);
                XMLSignature countSigature = USignature.createCounterSignature();

                countSigature.addKeyInfo(signCertificate.SignatureCertificate);

                var signer = terminal.SmartCard.getSigner(signCertificate.SignatureCertificate, SignerUtil.FindSignatureAlgorithm(signCertificate.SignatureCertificate, DigestAlgorithms.SHA256));
                countSigature.sign(signer);

                return USignature.Element.OwnerDocument;
            }
            finally
            {
                terminal.SmartCard.logout();
                terminal.SmartCard.closeSession();
            }
        }

        public void UpgradeGuarantee(Stream document, Stream outputStream, bool preserveWhitespace, TimestampConfig tsConfig)
        {
            if (document == null) throw new ArgumentNullException(nameof(document));
            if (outputStream == null) throw new ArgumentNullException(nameof(outputStream));

            // Whitespace is always preserved here, whatever preserveWhitespace says, so the signed
            // content is read back byte for byte.
            XmlDocument xmlDocument = new XmlDocument()
            {
                PreserveWhitespace = true
            };
            using (var reader = XmlReader.Create(document))
            {
                xmlDocument.Load(reader);
            }
            var context = createContext(tsConfig);
            context.Document = xmlDocument;

            var signature = XMLSignature.parse(xmlDocument, context);

            List<XMLSignature> signatures = new List<XMLSignature>();

            // The main signature and any counter-signatures below XadES-T are collected.
            // Signatures that already carry a timestamp are skipped.
            if (signature.SignatureType < SignatureType.XadES_T)
                signatures.Add(signature);

            var counterSignatures = signature.AllCounterSignatures?.Where(x => x.SignatureType < SignatureType.XadES_T);
            if (counterSignatures != null)
                signatures.AddRange(counterSignatures);

            // Fails when every signature already has at least a timestamp, instead of writing an
            // unchanged document.
            if (!signatures.Any())
                throw new Exception("upgrade edilecek bir imza bulunamadı.");

            foreach (var item in signatures)
            {
                item.upgrade(SignatureType.XadES_T);
            }

            // The upgraded document is saved and reloaded into a new XmlDocument before the main
            // signature's content is copied in.
            var xd = new XmlDocument();
            using (var memoryStream = new MemoryStream())
            {
                xmlDocument.Save(memoryStream);
                memoryStream.Position = 0;
                xd.PreserveWhitespace = true;
                xd.Load(memoryStream);
            }

            // Takes the first ds:Signature element in document order. This is assumed to be the
            // main signature, because counter-signatures are nested inside it.
            var node = xd.GetElementsByTagName("Signature", "http://www.w3.org/2000/09/xmldsig#")[0];

            if (node == null) throw new Exception("Yükseltilecek imza bulunamadı.");

            // Replaces that element's content with the upgraded main signature. The
            // counter-signatures inside it are carried along with it.
            node.InnerXml = signature.Element.InnerXml;

            xd.Save(outputStream);

        }
        #endregion
    }
}
