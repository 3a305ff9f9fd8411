/*
 * Builds one-document signing requests for an ESignerManager session and hands each to its Sign
 * method with the caller's callback. XML gets XAdES-style parameters, raw data is sent as a
 * precomputed digest, and PDF is sent as PAdES from bytes or a path. Each signing method returns
 * at once unless IsReadyLogin is true, and each derives the signature algorithm from the manager's
 * digest algorithm. CreateAndSaveSignedData then merges a returned base64 CMS result with the
 * original data. KartaGiris lists card certificates as a script call whose certID KartGecerlimi
 * later decodes for validation, and the last two methods keep a certificate store file plus a
 * size-record file under the user profile.
 */
using ESigner;
using log4net;
using log4net.Appender;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;
using tr.gov.galrebex.renvevik.esya.api.asn.x500;
using tr.gov.galrebex.renvevik.esya.api.asn.x509;
using tr.gov.galrebex.renvevik.esya.api.certificate.validation;
using tr.gov.galrebex.renvevik.esya.api.cmssignature;
using tr.gov.galrebex.renvevik.esya.api.cmssignature.attribute;
using tr.gov.galrebex.renvevik.esya.api.cmssignature.signature;
using tr.gov.galrebex.renvevik.esya.api.crypto.alg;
using tr.gov.galrebex.renvevik.esya.api.crypto.util;

namespace WebSocketSigner
{
    /// <summary>
    /// All members are static, so the store paths below are computed once, when the class is first
    /// used.
    /// </summary>
    public class SignerUtils
    {

        /// <summary>
        /// Read from the application's appSettings; if the key is absent this is null, and
        /// WebRequest.Create in UpdateCertStore throws inside that method's catch.
        /// </summary>
        private static readonly string CERTIFICATE_STORE_URL = System.Configuration.ConfigurationManager.AppSettings["CertificateStoreUrl"]; // http://depo.kamusm.gov.tr/depo/SertifikaDeposu.svt
        private static readonly string CERTIFICATE_STORE_FILE_NAME = "SertifikaDeposu.svt";
        /// <summary>
        /// Built with backslash separators, so the path has Windows form.
        /// </summary>
        private static readonly string CERTIFICATE_STORE_FOLDER =
                        Environment.GetFolderPath(Environment.SpecialFolder.UserProfile) + "\\.sertifikadeposu";
        /// <summary>
        /// Holds one line with the byte size last recorded for the store file; UpdateCertStore
        /// compares it with the server's Content-Length.
        /// </summary>
        private static readonly string CERTIFICATE_STORE_INFO_FILE_NAME = "cert_store_info";
        private static readonly string CERTIFICATE_STORE_INFO_FILE_PATH =
                        CERTIFICATE_STORE_FOLDER + "\\" + CERTIFICATE_STORE_INFO_FILE_NAME;

        /// <summary>
        /// The xmlFilePath parameter holds the XML bytes themselves, not a path.
        /// </summary>
        public static void SignXML(ESignerManager eSignerManager, byte[] xmlFilePath, Func<String, String, bool> callback)
        {
            // Without a ready login nothing is signed and the callback is never invoked.
            if (!eSignerManager.IsReadyLogin)
            {
                return;
            }

            Stream xmlFileStream = new MemoryStream(xmlFilePath);
            XmlDocument doc = new XmlDocument();
            // Keeps whitespace nodes so the document passed on for signing keeps the text it was
            // loaded with.
            doc.PreserveWhitespace = true;
            XmlReader reader = XmlReader.Create(xmlFileStream);
            doc.Load(reader);

            // Only the first match, nodes.Item(0), is passed on below as the node tied to the
            // signature; with no match Item(0) yields null.
            XmlNodeList nodes = doc.GetElementsByTagName("ExtensionContent", "urn:oasis:names:specification:ubl:schema:xsd:CommonExtensionComponents-2");
            //XML içerisindeki ExtensionContent tag list
            XmlNodeList uriNodes = doc.GetElementsByTagName("URI", "urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2");
            String signatureId = "";
            // Keeps the last URI whose text contains "Signature", minus any '#', e.g.
            // "#Signature_ABC123" becomes "Signature_ABC123".
            for (int i = 0; i < uriNodes.Count; i++)
            {
                if (uriNodes.Item(i).InnerText.Contains("Signature"))
                {
                    signatureId = uriNodes.Item(i).InnerText.Replace("#", "");                    
                }
            }

            char splitter = '_';

            // For "Signature_ABC123" this gives ["Signature", "ABC123"], and index 1 is the suffix
            // for every ID below. If no URI matched, signatureId stays empty, Split returns one
            // element and signaturePart[1] throws IndexOutOfRangeException. For "Signature_A_B"
            // only "A" is used.
            String[] signaturePart = signatureId.Split(splitter);

            
            String digestAlgorithm = eSignerManager.GetDigestAlgorithm();
            String signatureAlgorithm = eSignerManager.GetSignatureAlgorithm(digestAlgorithm);

            Dictionary<string, string> parameters = new Dictionary<string, string>();

            String signatureMethod;
            // RSA is tested before ECDSA/ECC, and within each family SHA256 before SHA384. Any
            // other hash falls back to the SHA256 method, e.g. a name containing "RSA" and
            // "SHA512" maps to SignatureAlgorithmRSAWSHA256.
            if (signatureAlgorithm.Contains("RSA"))
            {
                if (signatureAlgorithm.Contains("SHA256"))
                {
                    signatureMethod = XMLConstants.SignatureAlgorithmRSAWSHA256;
                }
                else if (signatureAlgorithm.Contains("SHA384"))
                {
                    signatureMethod = XMLConstants.SignatureAlgorithmRSAWSHA384;
                }
                else
                {
                    signatureMethod = XMLConstants.SignatureAlgorithmRSAWSHA256;
                }
            }
            else if (signatureAlgorithm.Contains("ECDSA") || signatureAlgorithm.Contains("ECC"))
            {
                if (signatureAlgorithm.Contains("SHA256"))
                {
                    signatureMethod = XMLConstants.SignatureAlgorithmECDSAWSHA256;
                }
                else if (signatureAlgorithm.Contains("SHA384"))
                {
                    signatureMethod = XMLConstants.SignatureAlgorithmECDSAWSHA384;
                }
                else
                {
                    signatureMethod = XMLConstants.SignatureAlgorithmECDSAWSHA256;
                }

            }
            else
            {
                // Any algorithm name with neither family aborts before a document is built, with a
                // message naming that algorithm.
                throw new Exception("Bilinmeyen ya da desteklenmeyen algoritma: " + signatureAlgorithm);
            }

            String canonicalizationMethod = XMLConstants.CanonicalizationMethod;
            // With suffix "ABC123" the IDs are "Signature_ABC123", "SignedProperties_ABC123",
            // "SignedInfo_ABC123" and "SignedProperties-Reference_ABC123", and signatureValueId
            // below is "idABC123".
            String signatureID = "Signature_" + signaturePart[1];
            String signedPropID = "SignedProperties_" + signaturePart[1];
            String dsPrefix = "ds";
            String XaDESPrefix = "xades";
            String signedInfoID = "SignedInfo_" + signaturePart[1];
            // The claimed role is the same fixed value for every XML signature.
            String claimedRole = "Tedarikçi";
            String signedPropertiesReferenceID = "SignedProperties-Reference_" + signaturePart[1];

            // Dictionary.Add throws on a duplicate key; each key is added exactly once, and the
            // map goes unchanged to Document.CreateForSignXML.
            parameters.Add("signatureMethod", signatureMethod);
            parameters.Add("canonicalizationMethod", canonicalizationMethod);
            parameters.Add("signatureID", signatureID);
            parameters.Add("signedPropID", signedPropID);
            parameters.Add("dsPrefix", dsPrefix);
            parameters.Add("XaDESPrefix", XaDESPrefix);
            parameters.Add("signedInfoID", signedInfoID);
            parameters.Add("claimedRole", claimedRole);
            parameters.Add("signedPropertiesReferenceID", signedPropertiesReferenceID);
            parameters.Add("signatureValueId", "id" + signaturePart[1]);
            parameters.Add("ommitXMLDeclaration", "yes");
            parameters.Add("addSigningTime", "yes");


            // XmlDocument.Load has already read the whole input into the DOM, so closing the
            // stream and reader here leaves doc usable.
            xmlFileStream.Close();
            reader.Close();

            Document[] docArray = new Document[1];
            // The array always holds one entry, built from the loaded DOM and the first
            // ExtensionContent node.
            docArray[0] = Document.CreateForSignXML("xmlFile1", doc, nodes.Item(0), "", digestAlgorithm, signatureAlgorithm, Document.SignModes.EXTERNAL_OLD, parameters);
           
            // Any result is delivered through callback; this method itself returns nothing.
            eSignerManager.Sign(docArray, callback);
        }

        /// <summary>
        /// Only a base64 digest of data is sent for signing, under the fixed id and name "data01",
        /// using the digest algorithm the manager reports.
        /// </summary>
        public static void SignData(ESignerManager eSignerManager, byte[] data, Func<String, String, bool> callback)
        {
            if (!eSignerManager.IsReadyLogin)
            {
                return;
            }

            String digestAlgorithm = eSignerManager.GetDigestAlgorithm();
            String signatureAlgorithm = eSignerManager.GetSignatureAlgorithm(digestAlgorithm);
            String digest = CalculateDigest(digestAlgorithm, data);

            Document[] docArray = new Document[1];
            docArray[0] = Document.CreateForSignDigest("data01", "data01", digest, digestAlgorithm, signatureAlgorithm);
            eSignerManager.Sign(docArray, callback);
        }

        /// <summary>
        /// The whole PDF byte array is passed with a fixed file name and the PAdES signature type.
        /// </summary>
        public static void SignPdf(ESignerManager eSignerManager, byte[] pdf, Func<String, String, bool> callback)
        {
            if (!eSignerManager.IsReadyLogin)
            {
                return;
            }

            String digestAlgorithm = eSignerManager.GetDigestAlgorithm();
            String signatureAlgorithm = eSignerManager.GetSignatureAlgorithm(digestAlgorithm);
            
            Document[] docArray = new Document[1];
            docArray[0] = Document.CreateForSignFileData("data01", pdf, "Imzalanacak_pdf.pdf", digestAlgorithm, signatureAlgorithm, Document.SignatureTypes.SIGNATURE_PADES, Document.SignModes.EXTERNAL_OLD);
            eSignerManager.Sign(docArray, callback);
        }

        /// <summary>
        /// Same as the byte overload, except the PDF is given by file path and read through
        /// Document.CreateForSignFile.
        /// </summary>
        public static void SignPdf(ESignerManager eSignerManager, string pdfPath, Func<String, String, bool> callback)
        {
            if (!eSignerManager.IsReadyLogin)
            {
                return;
            }

            String digestAlgorithm = eSignerManager.GetDigestAlgorithm();
            String signatureAlgorithm = eSignerManager.GetSignatureAlgorithm(digestAlgorithm);

            Document[] docArray = new Document[1];
            docArray[0] = Document.CreateForSignFile("data01", pdfPath, "Imzalanacak_pdf.pdf", digestAlgorithm, signatureAlgorithm, Document.SignatureTypes.SIGNATURE_PADES, Document.SignModes.EXTERNAL_OLD);
            eSignerManager.Sign(docArray, callback);
        }


        /// <summary>
        /// Decodes the base64 CMS returned by signing and returns the encoded result; nothing is
        /// written to disk here. If data is already CMS signed data, the new signer is added beside
        /// the existing ones. Otherwise data is attached as content to the returned structure.
        /// </summary>
        public static Byte[] CreateAndSaveSignedData(String signedDataBase64, byte[] data)
        {
            // Invalid base64 throws FormatException before data is examined.
            Byte[] signedData = Convert.FromBase64String(signedDataBase64);

            bool signed;
            Stream stream = null;
            try
            {
                stream = new MemoryStream(data);
                // isSigned inspects a temporary stream over data; the finally block closes it even
                // if detection throws.
                signed = BaseSignedData.isSigned(stream);
            }
            finally
            {
                if (stream != null)
                    stream.Close();
            }

            BaseSignedData bSignedData;
            if (signed)
            {
                bSignedData = new BaseSignedData(data);
                // Only the first signer of the returned structure is taken; any further signers in
                // it are ignored.
                Signer otherSigner = new BaseSignedData(signedData).getSignerList()[0];
                bSignedData.getSignedData().addSignerInfo(otherSigner.getSignerInfo());
                // The certificate and digest algorithm are added only when absent, so the merged
                // structure lists what the added signer info needs without duplicates.
                CMSSignatureUtil.addCerIfNotExist(bSignedData.getSignedData(), otherSigner.getSignerCertificate());
                CMSSignatureUtil.addDigestAlgIfNotExist(bSignedData.getSignedData(), otherSigner.getSignerInfo().getDigestAlgorithm());
            }
            else
            {
                bSignedData = new BaseSignedData(signedData);
                ISignable content = new SignableByteArray(data);
                // The returned structure gains data as its content, so the encoded output carries
                // both signature and content.
                bSignedData.attachExternalContent(content);
            }
            return bSignedData.getEncoded();
        }

        /// <summary>
        /// Resolves the algorithm by name through DigestAlg.fromName and returns the raw digest as
        /// base64; SignData relies on this form.
        /// </summary>
        public static String CalculateDigest(String algoritm, byte[] data)
        {
            return Convert.ToBase64String(DigestUtil.digest(DigestAlg.fromName(algoritm), data));
        }

        /// <summary>
        /// Returns the subject common name up to its first comma, or the whole name if it has no
        /// comma.
        /// </summary>
        public static String GetUnvanFromCertificate(ECertificate cert)
        {
            return cert.getSubject().getCommonNameAttribute().Split(',')[0];
        }

        /// <summary>
        /// Every return value is a JavaScript call string: hataDialog(...) with an error message,
        /// or the applet_showCertificates(...) call from ShowCertificates.
        /// </summary>
        public static String KartaGiris(ESignerManager eSignerManager, String keyStoreType, String sifre, String dll)
        {
            if (!eSignerManager.HasTerminal)
            {
                return "hataDialog('Kullandığınız akıllı kart donanımı için sisteminizde sürücü dosyası bulunamadı.<br/><br/>Lütfen doğru akıllı kart işlemcisini seçtiğinizden ve akıllı kart donanım sürücülerini yüklediğinizden emin olunuz.')";
            }

            // The password is set before the certificate search that follows.
            eSignerManager.SetPassword(sifre);

            try
            {
                // Maps each card number to its certificates; any exception here or in
                // ShowCertificates is turned into the generic login-failure dialog.
                Dictionary<int, ECertificate[]> certMap = eSignerManager.FindCertificatesForTerminal(dll);
                if (certMap.Count == 0)
                {
                    return "hataDialog('Akıllı kartınızda sayısal imza kullanım amaçlı sertifika bulunamadı.<br/><br/>Sayısal imza atabilmeniz için size ait bir sertifika almanız gerekmektedir.')";
                }

                List<Pair<ECertificate>> certList = new List<Pair<ECertificate>>();
                foreach (int cardNo in certMap.Keys)
                {
                    ECertificate[] certs;
                    // The key comes from certMap.Keys, so the lookup always succeeds.
                    certMap.TryGetValue(cardNo, out certs);
                    for (int certNo = 0; certNo < certs.Length; certNo++)
                    {
                        // Card 0, certificate 1 gives the UTF-8 JSON {"Card":0,"Cert":1},
                        // base64-encoded; KartGecerlimi reverses this to find the certificate
                        // again.
                        String certID = Convert.ToBase64String(Encoding.UTF8.GetBytes("{\"Card\":" + cardNo + ",\"Cert\":" + certNo + "}"));
                        certList.Add(new Pair<ECertificate>(certID, certs[certNo]));
                    }
                }

                return ShowCertificates(certList);
            }
            catch (Exception)
            {
                return "hataDialog('Akıllı kartınıza giriş yapılamadı.<br/><br/>Kartınızı bilgisayarınıza bağladığınızdan, kartınızın sürücülerini yüklediğinizden ve kartınızı bilgisayarınızda kullanabilmek için gerekli yetkilere sahip olduğunuzdan emin olunuz.')";
            }
        }

        /// <summary>
        /// Builds a script array of objects with single-quoted fields: alias, serial number as id,
        /// common name, issuer, start and finish dates from Util.TarihFormatla, the subject serial
        /// number attribute as userId, and key usage text. An empty list yields
        /// applet_showCertificates("[]");.
        /// </summary>
        public static String ShowCertificates(List<Pair<ECertificate>> certificates)
        {
            StringBuilder sb = new StringBuilder("[");
            for (int i = 0; i < certificates.Count; i++)
            {
                Pair<ECertificate> pairs = certificates[i];
                String alias = pairs.Key;
                ECertificate cert = pairs.Value;

                // Quotes in text values are replaced by backslash-escaped forms because each value
                // sits in a single-quoted field inside the double-quoted call argument.
                sb.Append("{alias:'" + alias.Replace("'", "\\\\\\\\'") + "',cert:{id:'" + cert.getSerialNumber() + "'");
                String certSubject = cert.getSubject().getCommonNameAttribute().Replace("'", "\\\\\\\\'");
                // CR and LF become spaces because a script string literal cannot hold a raw line
                // break.
                certSubject = certSubject.Replace("\n", " ").Replace("\r", " ");
                sb.Append(",cn:'" + certSubject.Replace("\"","\\\\\"") + "'");
                sb.Append(",issuer:'" + cert.getIssuer().getCommonNameAttribute().Replace("'", "\\\\\\\\'") + "'");
                sb.Append(",start:'" + Util.TarihFormatla(cert.getNotBefore()) + "'");
                sb.Append(",finish:'" + Util.TarihFormatla(cert.getNotAfter()) + "'");
                sb.Append(",userId:'" + cert.getSubject().getSerialNumberAttribute() + "'");
                sb.Append(",usage:'" + cert.getExtensions().getKeyUsage().ToString().Replace("\n", "") + "'}}");
                // Commas go between entries only, none after the last.
                if (i != certificates.Count - 1)
                {
                    sb.Append(",");
                }
            }
            sb.Append("]");

            return "applet_showCertificates(\"" + sb.ToString() + "\");";

        }

        /// <summary>
        /// Expects an alias in the certID form from KartaGiris; a malformed alias throws from the
        /// base64 or JSON parsing and the exception reaches the caller. Returns true only when
        /// validation status is VALID.
        /// </summary>
        public static bool KartGecerlimi(String alias)
        {
            Newtonsoft.Json.Linq.JObject jsonObj = Newtonsoft.Json.Linq.JObject.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(alias)));
            // Card and certificate indexes from the alias select the SmartCardManager instance and
            // the signature certificate on it.
            ECertificate cert = SmartCardManager.GetInstance((int)jsonObj.GetValue("Card")).GetSignatureCertificate((int)jsonObj.GetValue("Cert"));
            
            ValidationSystem vs = null;
            // Certificates for which isMaliMuhurCertificate returns true are checked under
            // Constants.GetMMPolicy(), all others under Constants.GetPolicy().
            if (cert.isMaliMuhurCertificate())
            {
                vs = CertificateValidation.createValidationSystem(Constants.GetMMPolicy());
            }
            else
            {
                vs = CertificateValidation.createValidationSystem(Constants.GetPolicy());
            }

            // Validation is done as of the current UTC time.
            vs.setBaseValidationTime(DateTime.UtcNow);
            return CertificateValidation.validateCertificate(vs, cert).getCertificateStatus() == CertificateStatus.VALID;
        }

        /// <summary>
        /// Downloads the store only when the recorded size differs from the server's
        /// Content-Length, so same-sized new content is not fetched. All errors are logged, not
        /// thrown.
        /// </summary>
        public static void UpdateCertStore(ILog logger)
        {
            Stream instream = null;
            try
            {
                FileInfo folder = new FileInfo(CERTIFICATE_STORE_FOLDER);
                if (!folder.Exists)
                {
                    Directory.CreateDirectory(folder.FullName);
                }

                String certStoreFilePath = CERTIFICATE_STORE_FOLDER + "\\" + CERTIFICATE_STORE_FILE_NAME;
                FileInfo file = new FileInfo(certStoreFilePath);


                // -1 means no size is known; when the store file is missing it stays -1, so any
                // positive Content-Length triggers a download.
                long certStoreSize = -1;
                if (file.Exists)
                {
                    if (new FileInfo(CERTIFICATE_STORE_INFO_FILE_PATH).Exists)
                    {
                        StreamReader reader = new StreamReader(CERTIFICATE_STORE_INFO_FILE_PATH);
                        String fileSizeStr = reader.ReadLine();
                        reader.Close();
                        if (!String.IsNullOrEmpty(fileSizeStr))
                        {
                            try
                            {
                                // A value that fails to parse leaves -1, and the check below falls
                                // back to the file's length.
                                certStoreSize = Convert.ToInt32(fileSizeStr);
                            }
                            catch (Exception) { }
                        }
                    }
                    else
                    {
                        certStoreSize = file.Length;
                    }

                    if (certStoreSize == -1)
                    {
                        certStoreSize = file.Length;
                    }

                    // E.g. an info line "123456" is compared with the response; a Content-Length
                    // of 123456 skips the download.
                    logger.Info("KamuSM sertifika deposu zaten mevcut. Boyut: " + certStoreSize);
                }

                var httpRequest = (HttpWebRequest)WebRequest.Create(CERTIFICATE_STORE_URL);
                httpRequest.KeepAlive = true;
                httpRequest.Method = "Get";
                httpRequest.ContentType = "application/octet-stream";
                // GetResponse throws WebException for error statuses, which the catch below logs.
                var httpResponse = (HttpWebResponse)httpRequest.GetResponse();

                if (certStoreSize != httpResponse.ContentLength)
                {
                    logger.Info("KamuSM sertifika deposu güncelleniyor. Mevcut Boyut: " + certStoreSize + " / İndirilecek Boyut:" + httpResponse.ContentLength);
                    // Kept in instream so the finally block closes it whether or not the copy
                    // succeeds.
                    instream = httpResponse.GetResponseStream();
                    //kayıt et
                    Util.CopyStream(instream, new FileStream(certStoreFilePath, FileMode.Create));
                    logger.Info("KamuSM sertifika deposu güncellendi. İndirilen Boyut:" + httpResponse.ContentLength);

                    // The new size is recorded only after the copy returns, so a failed copy
                    // leaves the previous record in place.
                    StreamWriter writer = new StreamWriter(CERTIFICATE_STORE_INFO_FILE_PATH);
                    writer.Write(Convert.ToString(httpResponse.ContentLength));
                    writer.Close();

                }
            }
            catch (Exception ex)
            {
                logger.Error("KamuSM sertifika deposu güncellenirken HATA oluştu. HATA: " + ex.Message, ex);
            }
            finally
            {
                if (instream != null)
                {
                    try
                    {
                        instream.Close();
                    }
                    catch (IOException) { }
                }
            }
        }

        /// <summary>
        /// Only when no store file exists, writes the copy embedded in the assembly and records its
        /// size, so UpdateCertStore has a baseline for later comparisons. An existing file is never
        /// touched, and errors are logged, not thrown.
        /// </summary>
        public static void ControlAndSaveDefaultCertStore(ILog logger)
        {
            try
            {
                FileInfo folder = new FileInfo(CERTIFICATE_STORE_FOLDER);
                if (!folder.Exists)
                {
                    Directory.CreateDirectory(folder.FullName);
                }

                String certStoreFilePath = CERTIFICATE_STORE_FOLDER + "\\" + CERTIFICATE_STORE_FILE_NAME;
                FileInfo file = new FileInfo(certStoreFilePath);

                if (!file.Exists)
                {
                    System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
                    // The manifest name is the default namespace, the Resources folder and the
                    // file name joined with dots.
                    String resourceName = "WebSocketSigner.Resources." + CERTIFICATE_STORE_FILE_NAME;
                    logger.Info("KamuSM varsayılan sertifika deposu kaydediliyor.");
                    using (Stream stream = assembly.GetManifestResourceStream(resourceName))
                    {
                        Util.CopyStream(stream, new FileStream(certStoreFilePath, FileMode.Create));
                        logger.Info("KamuSM varsayılan sertifika deposu kaydedildi.");
                    }

                    // A fresh FileInfo is created after the write so Length reflects the file just
                    // written.
                    FileInfo fileInfo = new FileInfo(certStoreFilePath);
                    long fileSize = fileInfo.Length;
                    StreamWriter writer = new StreamWriter(CERTIFICATE_STORE_INFO_FILE_PATH);
                    writer.Write(Convert.ToString(fileSize));
                    writer.Close();
                }
            }
            catch (Exception ex)
            {
                logger.Error("KamuSM varsayılan sertifika deposu kaydedilirken HATA oluştu. HATA: " + ex.Message, ex);
            }
        }
    }
}
