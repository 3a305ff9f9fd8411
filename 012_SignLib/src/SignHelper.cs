using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using tr.gov.galrebex.renvevik.esya.api.cmssignature.example.util;
using System.Collections.Generic;
using tr.gov.galrebex.renvevik.esya.api.certificate.validation;
using tr.gov.galrebex.renvevik.esya.api.certificate.validation.check.certificate;
using tr.gov.galrebex.renvevik.esya.api.certificate.validation.policy;
using tr.gov.galrebex.renvevik.esya.api.asn.x509;
using tr.gov.galrebex.renvevik.esya.api.common.crypto;
using tr.gov.galrebex.renvevik.esya.api.smartcard.pkcs11;
using tr.gov.galrebex.renvevik.esya.api.smartcard.util;
using tr.gov.galrebex.renvevik.esya.api.xmlsignature;
using tr.gov.galrebex.renvevik.esya.api.crypto.alg;
using tr.gov.galrebex.renvevik.esya.api.xmlsignature.document;
using tr.gov.galrebex.renvevik.esya.asn.util;
using tr.gov.galrebex.renvevik.esya.api.cmssignature.signature;
using tr.gov.galrebex.renvevik.esya.api.cmssignature.attribute;
using tr.gov.galrebex.renvevik.esya.api.cmssignature;


namespace SignLib
{
    public partial class SignHelper
    {
        static tr.gov.galrebex.renvevik.esya.api.certificate.validation.policy.ValidationPolicy POLICY;
#if SIGNLIB_012_COPIES // these members are built from 011_SignLib/src/SignLib/SignHelper.cs (the fuller copy)
        public SignHelper()
        {
            LisansHelper.LoadFullLicense();
        }

        /// <summary>
        /// Validates the certificate against the library's configured policy at the current UTC
        /// time; sonuc is true only for the VALID status, and the message gathers status text,
        /// check results and details.
        /// </summary>
        public IslemSonuc isValidCertificate(ECertificate certificate)
        {
            IslemSonuc islemsonuc = new IslemSonuc();
            try
            {
                ValidationPolicy policy = CertValidationPolicyManager.getInstance().getValidationPolicy();
                ValidationSystem vs = CertificateValidation.createValidationSystem(policy);
                vs.setBaseValidationTime(DateTime.UtcNow);
                CertificateStatusInfo certStatus = CertificateValidation.validateCertificate(vs, certificate);
                tr.gov.galrebex.renvevik.esya.api.certificate.validation.CertificateStatus status = certStatus.getCertificateStatus();
                string certStatusText = status.textAl();
                islemsonuc.msj = islemsonuc.msj + certStatusText + Environment.NewLine;
                islemsonuc.msj = islemsonuc.msj + certStatus.checkResultsToString() + Environment.NewLine;
                islemsonuc.msj = islemsonuc.msj + certStatus.getDetailedMessage() + Environment.NewLine;
                islemsonuc.sonuc = (status == CertificateStatus.VALID);
                return islemsonuc;
            }
            catch (Exception pe)
            {
                islemsonuc.msj = pe.Message;
                islemsonuc.sonuc = false;
                return islemsonuc;
            }
        }

        public IslemSonuc eReceteImzala_SmartCardSigner(string eReceteSourceFilePath, string pinno)
        {
            IslemSonuc islemsonuc = new IslemSonuc();
            string eReceteSignedFilePath = null;
            try
            {
                // Here the context is built from the full executable path, unlike the other
                // methods, which use its directory.
                string entryPath = Assembly.GetEntryAssembly().Location;
                Context ctx = new Context(entryPath);
                // With this set, the library validates certificates itself while signing, in
                // addition to the explicit check below.
                ctx.ValidateCertificates = true;
                XMLSignature signature = new XMLSignature(ctx);
                signature.SigningTime = DateTime.Now;
                // The source file is referenced by path and embedded in the signature.
                signature.addDocument(eReceteSourceFilePath, null, true);
                // Uses the first card type and slot the library finds, so with several readers the
                // choice depends on the order it returns them in.
                tr.gov.galrebex.renvevik.esya.api.common.util.bag.Pair<long, CardType> foundSlot = SmartOp.findCardTypeAndSlot();
                long foundSlotNumber = foundSlot.getmObj1();
                CardType cartType = foundSlot.getmObj2();

                SmartCard smartCard = new SmartCard(cartType);
                long session = smartCard.openSession(foundSlotNumber);
                // A wrong PIN surfaces as an exception and is reported through the general catch.
                smartCard.login(session, pinno);
                List<byte[]> certs = smartCard.getSignatureCertificates(session);
                if (certs == null || certs.Count == 0)
                {
                    islemsonuc.msj = "Kartın içerisinde sertifika bulunamadı.";
                    islemsonuc.sonuc = false;
                    return islemsonuc;
                }

                ECertificate signerCert = null;
                // Takes the first qualified certificate; later ones are ignored even if more than
                // one is qualified.
                foreach (byte[] certb in certs)
                {
                    ECertificate cert = new ECertificate(certb);
                    if (cert.isQualifiedCertificate())
                    {
                        signerCert = cert;
                        break;
                    }
                }
                if (signerCert == null)
                {
                    islemsonuc.msj = "Kartın içerisinde nitelikli sertifika bulunamadı.";
                    islemsonuc.sonuc = false;
                    return islemsonuc;
                }
                // The signer selects the key by the certificate's serial number, so it must match
                // the certificate added as key info below.
                BaseSigner signer = new SCSignerWithCertSerialNo(smartCard, session, foundSlotNumber, signerCert.getSerialNumber().GetData(), SignatureAlg.RSA_SHA256.getName());

                // The certificate is checked before anything is written, so a failed check leaves
                // no output file.
                IslemSonuc islemSonuc2 = this.isValidCertificate(signerCert);
                if (islemSonuc2.sonuc == false)
                {
                    islemsonuc.msj = islemSonuc2.msj;
                    islemsonuc.sonuc = false;
                    return islemsonuc;
                }
                signature.addKeyInfo(signerCert);
                signature.sign(signer);
                FileInfo file = new FileInfo(eReceteSourceFilePath);
                string a = file.Directory.FullName;
                // Output sits next to the source; only the ".xml" text is swapped, so a name
                // without it keeps its name and the source itself would be overwritten. Example:
                // a.xml becomes a.xsig.
                eReceteSignedFilePath = a + "/" + file.Name.Replace(".xml", ".xsig");
                // FileMode.Create overwrites an existing signed file.
                FileStream stream = new FileStream(eReceteSignedFilePath, FileMode.Create);
                signature.write(stream);
                stream.Close();
                islemsonuc.msj = eReceteSignedFilePath;
                islemsonuc.sonuc = true;
                return islemsonuc;
            }
            catch (XMLSignatureException e1)
            {
                islemsonuc.msj = "Hata Oluştu." + e1.Message;
                islemsonuc.sonuc = false;
                return islemsonuc;
            }
            catch (Exception e2)
            {
                islemsonuc.msj = "Hata Oluştu." + e2.Message;
                islemsonuc.sonuc = false;
                return islemsonuc;
            }
        }

       
        /// <summary>
        /// Adds a signature time stamp to an existing signature, writing it as name_EST.xsig beside
        /// the input. Example: a.xsig becomes a_EST.xsig.
        /// </summary>
        public IslemSonuc upgradeToEST(String signedEReceteFilePath)
        {
            IslemSonuc islemsonuc = new IslemSonuc();
            string xadesTSignedFilePath = null;
            try
            {
                string entryPath = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location.ToString().Replace("GarviRen.exe", ""));
                Context ctx = new Context(entryPath);


                XMLSignature signature = XMLSignature.parse(new FileDocument(new FileInfo(signedEReceteFilePath)), ctx);

                // Needs the time stamp settings from the configuration found through the context
                // directory; failures are reported as "Hata Oluştu." plus the message.
                signature.upgradeToXAdES_T();


                FileInfo file = new FileInfo(signedEReceteFilePath);
                string a = file.Directory.FullName;
                xadesTSignedFilePath = a + "/" + file.Name.Replace(".xsig", "_EST.xsig");
                FileStream stream = new FileStream(xadesTSignedFilePath, FileMode.Create);
                signature.write(stream);
                stream.Close();
                islemsonuc.msj = xadesTSignedFilePath;
                islemsonuc.sonuc = true;
                return islemsonuc;
            }
            catch (XMLSignatureException e1)
            {
                islemsonuc.msj = "Hata Oluştu." + e1.Message;
                islemsonuc.sonuc = false;
                return islemsonuc;
            }
            catch (Exception e2)
            {
                islemsonuc.msj = "Hata Oluştu." + e2.Message;
                islemsonuc.sonuc = false;
                return islemsonuc;
            }
        }

        /// <summary>
        /// sonuc only means the file was parsed and verified without an exception; the verification
        /// outcome itself is in the XML placed in msj, which the caller must inspect.
        /// </summary>
        public IslemSonuc verifySignature(String signedEReceteFilePath)
        {
            IslemSonuc islemsonuc = new IslemSonuc();
            string retValue = null;
            try
            {
                string entryPath = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location.ToString().Replace("GarviRen.exe", ""));
                Context ctx = new Context(entryPath);


                XMLSignature signature = XMLSignature.parse(new FileDocument(new FileInfo(signedEReceteFilePath)), ctx);

                ValidationResult vr = signature.verify();
                Console.Out.WriteLine(vr.toXml());
                retValue = vr.toXml();

                islemsonuc.msj = retValue;
                islemsonuc.sonuc = true;
                return islemsonuc;
            }
            catch (XMLSignatureException e1)
            {
                islemsonuc.msj = "Hata Oluştu." + e1.Message;
                islemsonuc.sonuc = false;
                return islemsonuc;
            }
            catch (Exception e2)
            {
                islemsonuc.msj = "Hata Oluştu." + e2.Message;
                islemsonuc.sonuc = false;
                return islemsonuc;
            }
        }


        /// <summary>
        /// Adds a counter signature over the parsed signature and writes the whole outer signature,
        /// which now contains it, as name_Counter.xsig.
        /// </summary>
        public IslemSonuc addSerialSignature(String signedEReceteFilePath)
        {
            IslemSonuc islemsonuc = new IslemSonuc();
            string retValue = null;
            try
            {
                string entryPath = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location.ToString().Replace("GarviRen.exe", ""));
                Context ctx = new Context(entryPath);


                XMLSignature signature = XMLSignature.parse(new FileDocument(new FileInfo(signedEReceteFilePath)), ctx);
                XMLSignature cSignature = signature.createCounterSignature();
                cSignature.SigningTime = DateTime.Now;
                // Certificate and signer come from the shared manager instance, not from the card
                // session used elsewhere in this class.
                KeyOrSmartCardSignManager soanager = KeyOrSmartCardSignManager.Instance;
                ECertificate signerCert = soanager.getSigningCertificate();
                cSignature.addKeyInfo(signerCert);
                BaseSigner signer = soanager.getSigner(signerCert);
                cSignature.sign(signer);


                FileInfo file = new FileInfo(signedEReceteFilePath);
                string a = file.Directory.FullName;
                retValue = a + "/" + file.Name.Replace(".xsig", "_Counter.xsig");

                FileStream stream = new FileStream(retValue, FileMode.Create);
                signature.write(stream);
                stream.Close();
                islemsonuc.msj = retValue;
                islemsonuc.sonuc = true;
                return islemsonuc;
            }
            catch (XMLSignatureException e1)
            {
                islemsonuc.msj = "Hata Oluştu." + e1.Message;
                islemsonuc.sonuc = false;
                return islemsonuc;
            }
            catch (Exception e2)
            {
                islemsonuc.msj = "Hata Oluştu." + e2.Message;
                islemsonuc.sonuc = false;
                return islemsonuc;
            }
        }

        

        /// <summary>
        /// Puts two signatures over the same source in one document, both made with the same
        /// certificate and signer; the certificate is validated once before the first.
        /// </summary>
        public IslemSonuc createParalelSignature(string eReceteSourceFilePath)
        {
            IslemSonuc islemsonuc = new IslemSonuc();
            string eReceteSignedFilePath = null;
            try
            {
                string entryPath = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location.ToString().Replace("GarviRen.exe", ""));
                Context ctx = new Context(entryPath);
                SignedDocument sDoc = new SignedDocument(ctx);

                XMLSignature signature = sDoc.createSignature();
                signature.SigningTime = DateTime.Now;
                signature.addDocument(eReceteSourceFilePath, null, true);

                KeyOrSmartCardSignManager soanager = KeyOrSmartCardSignManager.Instance;
                ECertificate signerCert = soanager.getSigningCertificate();
                IslemSonuc islemSonuc2 = this.isValidCertificate(signerCert);
                if (islemSonuc2.sonuc == false)
                {
                    islemsonuc.msj = islemSonuc2.msj;
                    islemsonuc.sonuc = false;
                    return islemsonuc;
                }
                signature.addKeyInfo(signerCert);

                BaseSigner signer = soanager.getSigner(signerCert);
                signature.sign(signer);


                XMLSignature signature2 = sDoc.createSignature();
                signature2.SigningTime = DateTime.Now;
                signature2.addDocument(eReceteSourceFilePath, null, true);

                signature2.addKeyInfo(signerCert);
                signature2.sign(signer);

                FileInfo file = new FileInfo(eReceteSourceFilePath);
                string a = file.Directory.FullName;
                eReceteSignedFilePath = a + "/" + file.Name.Replace(".xml", "_PARALEL.xsig");
                FileStream stream = new FileStream(eReceteSignedFilePath, FileMode.Create);
                // The container document is written, not a single signature, so both signatures
                // land in name_PARALEL.xsig.
                sDoc.write(stream);
                stream.Close();
                islemsonuc.msj = eReceteSignedFilePath;
                islemsonuc.sonuc = true;
                return islemsonuc;
            }
            catch (XMLSignatureException e1)
            {
                islemsonuc.msj = "Hata Oluştu." + e1.Message;
                islemsonuc.sonuc = false;
                return islemsonuc;
            }
            catch (Exception e2)
            {
                islemsonuc.msj = "Hata Oluştu." + e2.Message;
                islemsonuc.sonuc = false;
                return islemsonuc;
            }
        }
#endif

        /// <summary>
        /// Signs a copy of the source rather than the source itself, so the referenced document
        /// name ends in .tmp and the output becomes name.xml.xsig.
        /// </summary>
        public IslemSonuc Sign(string sourceFilePath, String pinno, SmartCardManager smartCardManager)
        {
            IslemSonuc islemsonuc = new IslemSonuc();
            string signedEReceteFilePath = null;
            try
            {
                string entryPath = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location.ToString().Replace("GarviRen.exe", ""));

                // The current directory is moved to the executable folder so relative
                // configuration paths resolve there; this is process-wide and stays changed after
                // return.
                Directory.SetCurrentDirectory(entryPath);
                Context ctx = new Context(entryPath);


                FileInfo file = new FileInfo(sourceFilePath);
                string a = file.Directory.FullName;

                XMLSignature signature = new XMLSignature(ctx);
                signature.SigningTime = DateTime.Now;
                var tempbyte = File.ReadAllBytes(sourceFilePath);
                // Example: C:\r\a.xml is copied to C:\r\a.tmp, and the signature is later written
                // to C:\r\a.xml.xsig.
                signedEReceteFilePath = a + "\\" + Path.ChangeExtension(file.Name, ".tmp");
                File.WriteAllBytes(signedEReceteFilePath, tempbyte);

                signature.addDocument(signedEReceteFilePath, null, true);

                ECertificate signerCert = smartCardManager.getSignatureCertificate(true, false);

                // A non-empty PIN forces a logout first, so getSigner logs in again with that PIN;
                // an empty PIN keeps any existing login.
                if (pinno != string.Empty)
                    smartCardManager.logout();
                BaseSigner signer = null;
                signer = smartCardManager.getSigner(pinno, signerCert);

                signature.addKeyInfo(signerCert);
                signature.sign(signer);

                // The .tmp copy is not deleted here; SignContent removes it after this returns.
                signedEReceteFilePath = signedEReceteFilePath.Replace(".tmp", ".xml.xsig");
                FileStream stream = new FileStream(signedEReceteFilePath, FileMode.Create);
                signature.write(stream);
                stream.Close();
                islemsonuc.msj = signedEReceteFilePath;
                islemsonuc.sonuc = true;
                return islemsonuc;
            }
            catch (XMLSignatureException e1)
            {
                islemsonuc.msj = e1.Message;
                if (e1.InnerException?.Message != null)
                {
                    islemsonuc.msj = islemsonuc.msj + "\r\nXMLSignatureException InnerException Hatası:" + e1.InnerException.Message;
                }
                if (e1.StackTrace != null)
                {
                    islemsonuc.msj = islemsonuc.msj + "\r\nXMLSignatureException StackTrace Hatası:" + e1.StackTrace.ToString();
                }
                if (e1.InnerException?.StackTrace != null)
                {
                    islemsonuc.msj = islemsonuc.msj + "\r\nXMLSignatureException InnerException.StackTrace Hatası:" + e1.InnerException.StackTrace.ToString();
                }

                // Both failure paths also show a message box, so this must run on a thread that
                // can show UI.
                MessageBox.Show("Hata" + e1.Message.ToString());
                islemsonuc.sonuc = false;
                return islemsonuc;
            }
            catch (Exception e2)
            {
                islemsonuc.msj = e2.Message;
                if (e2.InnerException?.Message != null)
                {
                    islemsonuc.msj = islemsonuc.msj + "\r\nGenel Exception InnerException Hatası:" + e2.InnerException.Message;
                }
                if (e2.StackTrace != null)
                {
                    islemsonuc.msj = islemsonuc.msj + "\r\nGenel Exception StackTrace Hatası:" + e2.StackTrace.ToString();
                }
                if (e2.InnerException?.StackTrace != null)
                {
                    islemsonuc.msj = islemsonuc.msj + "\r\nGenel Exception InnerException.StackTrace Hatası:" + e2.InnerException.StackTrace.ToString();
                }
                
                MessageBox.Show("Hata" + e2.Message.ToString());
                islemsonuc.sonuc = false;
                return islemsonuc;
            }
        }

        

        /// <summary>
        /// Makes a detached CMS BES signature of the source file, writes it Base64 with line breaks
        /// to name.tmp, then wraps that file in an XML signature via Sign before deleting the
        /// temporary file.
        /// </summary>
        public IslemSonuc SignContent(string sourceFilePath, String pinno, SmartCardManager smartCardManager)
        {
            IslemSonuc islemsonuc = new IslemSonuc();
            string signedEReceteFilePath = null;
            try
            {
                string entryPath = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location.ToString().Replace("selvoFenRS.exe", ""));
                Context ctx = new Context(entryPath);

                ECertificate signerCert = smartCardManager.getSignatureCertificate(true, false);
                if (pinno != string.Empty)
                {
                    smartCardManager.logout();
                }

                string policyFile = "certval-policy.xml";
                // The policy is read once and cached in a static shared by all instances; the
                // relative path resolves against the current directory, which Sign changes.
                if (POLICY == null)
                {
                    try
                    {
                        FileStream input = new FileStream(policyFile, FileMode.Open);
                        POLICY = PolicyReader.readValidationPolicy(input);
                        input.Close();
                    }
                    catch (FileNotFoundException e)
                    {
                        throw new SystemException("Policy file could not be found", e);
                    }
                }

                BaseSignedData signedData = new BaseSignedData();

                FileInfo file = new FileInfo(sourceFilePath);
                string a = file.Directory.FullName;
                signedEReceteFilePath = a + "\\" + Path.ChangeExtension(file.Name, ".tmp");

                ISignable signable = new SignableFile(new FileInfo(sourceFilePath));
                // The second argument false keeps the content out of the signature;
                // P_EXTERNAL_CONTENT supplies it for hashing.
                signedData.addContent(signable, false);

                var eParameters = new Dictionary<string, object>
                    {
                        {EParameters.P_VALIDATE_CERTIFICATE_BEFORE_SIGNING, false},
                        {EParameters.P_CERT_VALIDATION_POLICY, POLICY},
                        {EParameters.P_EXTERNAL_CONTENT, signable}
                    };

                bool handled = true;
                // Uses the singleton manager, not the one passed in, for the certificate and
                // signer that actually sign the CMS data.
                ECertificate signerCert2 = SmartCardManager.getInstance().getSignatureCertificate(handled, !handled);
                BaseSigner signer2 = SmartCardManager.getInstance().getSigner(pinno, signerCert2);

                try
                {
                    signedData.addSigner(ESignatureType.TYPE_BES, signerCert2, signer2, null, eParameters);
                    signedData.detachContent();
                }
                catch (tr.gov.galrebex.renvevik.esya.api.cmssignature.validation.CertificateValidationException e)
                {
                    System.Console.WriteLine(e.getCertStatusInfo().getDetailedMessage());
                    SmartCardManager.getInstance().logout();
                    throw;
                }
                SmartCardManager.getInstance().logout();

                var signed = signedData.getEncoded();

                var encoded = Convert.ToBase64String(signed, Base64FormattingOptions.InsertLineBreaks);

                System.IO.File.WriteAllText(signedEReceteFilePath, encoded);

                // A failure of Sign is handed back as it is.
                IslemSonuc xmlSonuc = this.Sign(signedEReceteFilePath, pinno, smartCardManager);
                if (!xmlSonuc.sonuc)
                    return xmlSonuc;
                // Sign writes name.xml.xsig from name.tmp, so deleting the .tmp file leaves only
                // the XML-signed output.
                File.Delete(signedEReceteFilePath);

                islemsonuc.msj = encoded;
                islemsonuc.sonuc = true;
                return islemsonuc;
            }
            catch (XMLSignatureException e1)
            {
                islemsonuc.msj = e1.Message;
                if (e1.InnerException?.Message != null)
                {
                    islemsonuc.msj = islemsonuc.msj + "\r\n" + e1.InnerException.Message;
                }
                if (e1.StackTrace != null)
                {
                    islemsonuc.msj = islemsonuc.msj + "\r\n" + e1.StackTrace.ToString();
                }
                if (e1.InnerException?.StackTrace != null)
                {
                    islemsonuc.msj = islemsonuc.msj + "\r\n" + e1.InnerException.StackTrace.ToString();
                }
                islemsonuc.sonuc = false;
                return islemsonuc;
            }
            catch (Exception e2)
            {
                islemsonuc.msj = e2.Message;
                if (e2.InnerException?.Message != null)
                {
                    islemsonuc.msj = islemsonuc.msj + "\r\n" + e2.InnerException.Message;
                }
                if (e2.StackTrace != null)
                {
                    islemsonuc.msj = islemsonuc.msj + "\r\n" + e2.StackTrace.ToString();
                }
                if (e2.InnerException?.StackTrace != null)
                {
                    islemsonuc.msj = islemsonuc.msj + "\r\n" + e2.InnerException.StackTrace.ToString();
                }
                islemsonuc.sonuc = false;
                return islemsonuc;
            }
        }


        /// <summary>
        /// Same as SignContent but writes the CMS data as raw DER through AsnIO, keeps the .tmp
        /// file, and returns no message on success.
        /// </summary>
        public IslemSonuc SignContent2(string sourceFilePath, String pinno, SmartCardManager smartCardManager)
        {
            IslemSonuc islemsonuc = new IslemSonuc();
            string signedEReceteFilePath = null;
            try
            {
                string entryPath = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location.ToString().Replace("selvoFenRS.exe", ""));
                Context ctx = new Context(entryPath);

                ECertificate signerCert = smartCardManager.getSignatureCertificate(true, false);
                if (pinno != string.Empty)
                {
                    smartCardManager.logout();
                }

                string policyFile = "certval-policy.xml";
                if (POLICY == null)
                {
                    try
                    {
                        FileStream input = new FileStream(policyFile, FileMode.Open);
                        POLICY = PolicyReader.readValidationPolicy(input);
                        input.Close();
                    }
                    catch (FileNotFoundException e)
                    {
                        throw new SystemException("Policy file could not be found", e);
                    }
                }

                BaseSignedData signedData = new BaseSignedData();

                FileInfo file = new FileInfo(sourceFilePath);
                string a = file.Directory.FullName;
                signedEReceteFilePath = a + "\\" + Path.ChangeExtension(file.Name, ".tmp");

                ISignable signable = new SignableFile(new FileInfo(sourceFilePath));
                signedData.addContent(signable, false);

                var eParameters = new Dictionary<string, object>
                    {
                        {EParameters.P_VALIDATE_CERTIFICATE_BEFORE_SIGNING, false},
                        {EParameters.P_CERT_VALIDATION_POLICY, POLICY},
                        {EParameters.P_EXTERNAL_CONTENT, signable}
                    };

                bool handled = true;
                ECertificate signerCert2 = SmartCardManager.getInstance().getSignatureCertificate(handled, !handled);
                BaseSigner signer2 = SmartCardManager.getInstance().getSigner(pinno, signerCert2);

                try
                {
                    signedData.addSigner(ESignatureType.TYPE_BES, signerCert2, signer2, null, eParameters);
                    signedData.detachContent();
                }
                catch (tr.gov.galrebex.renvevik.esya.api.cmssignature.validation.CertificateValidationException e)
                {
                    System.Console.WriteLine(e.getCertStatusInfo().getDetailedMessage());
                    SmartCardManager.getInstance().logout();
                    throw;
                }
                SmartCardManager.getInstance().logout();

                var signed = signedData.getEncoded();

                tr.gov.galrebex.renvevik.esya.asn.util.AsnIO.dosyayaz(signed, signedEReceteFilePath);

                IslemSonuc xmlSonuc = this.Sign(signedEReceteFilePath, pinno, smartCardManager);
                if (!xmlSonuc.sonuc)
                    return xmlSonuc;

                islemsonuc.sonuc = true;
                return islemsonuc;
            }
            catch (XMLSignatureException e1)
            {
                islemsonuc.msj = e1.Message;
                if (e1.InnerException?.Message != null)
                {
                    islemsonuc.msj = islemsonuc.msj + "\r\n" + e1.InnerException.Message;
                }
                if (e1.StackTrace != null)
                {
                    islemsonuc.msj = islemsonuc.msj + "\r\n" + e1.StackTrace.ToString();
                }
                if (e1.InnerException?.StackTrace != null)
                {
                    islemsonuc.msj = islemsonuc.msj + "\r\n" + e1.InnerException.StackTrace.ToString();
                }
                islemsonuc.sonuc = false;
                return islemsonuc;
            }
            catch (Exception e2)
            {
                islemsonuc.msj = e2.Message;
                if (e2.InnerException?.Message != null)
                {
                    islemsonuc.msj = islemsonuc.msj + "\r\n" + e2.InnerException.Message;
                }
                if (e2.StackTrace != null)
                {
                    islemsonuc.msj = islemsonuc.msj + "\r\n" + e2.StackTrace.ToString();
                }
                if (e2.InnerException?.StackTrace != null)
                {
                    islemsonuc.msj = islemsonuc.msj + "\r\n" + e2.InnerException.StackTrace.ToString();
                }
                islemsonuc.sonuc = false;
                return islemsonuc;
            }
        }

        /// <summary>
        /// Signs the file contents as an encapsulated CAdES-BES, written beside the source as
        /// name.p7s; msj is that path.
        /// </summary>
        public IslemSonuc XadesImzala(string sourceFilePath, string pinno, SmartCardManager smartCardManager)
        {
            String policyFile = "certval-policy.xml";

            if (POLICY == null)
            {
                try
                {
                    System.IO.FileStream input = new System.IO.FileStream(policyFile, System.IO.FileMode.Open);
                    POLICY = tr.gov.galrebex.renvevik.esya.api.certificate.validation.policy.PolicyReader.readValidationPolicy(input);
                    input.Close();
                }
                catch (System.IO.FileNotFoundException e)
                {
                    throw new SystemException("Policy file could not be found", e);
                }
            }

            BaseSignedData signedData = new BaseSignedData();
            ISignable signable = new SignableByteArray(File.ReadAllBytes(sourceFilePath));

            signedData.addContent(signable);

            var eParameters = new Dictionary<string, object>
            {
                    {EParameters.P_VALIDATE_CERTIFICATE_BEFORE_SIGNING, false},
                    {EParameters.P_CERT_VALIDATION_POLICY, policyFile}
            };

            bool handled = true;
            ECertificate signerCert = SmartCardManager.getInstance().getSignatureCertificate(handled, !handled);
            BaseSigner signer = SmartCardManager.getInstance().getSigner(pinno, signerCert);

            try
            {
                signedData.addSigner(ESignatureType.TYPE_BES, signerCert, signer, null, eParameters);
            }
            catch (tr.gov.galrebex.renvevik.esya.api.cmssignature.validation.CertificateValidationException e)
            {
                System.Console.WriteLine(e.getCertStatusInfo().getDetailedMessage());
                SmartCardManager.getInstance().logout();
                throw;
            }
            SmartCardManager.getInstance().logout();

            var signed = signedData.getEncoded();

            string signedFilePath = Path.ChangeExtension(sourceFilePath, ".p7s");
            tr.gov.galrebex.renvevik.esya.asn.util.AsnIO.dosyayaz(signed, signedFilePath);


            return new IslemSonuc { sonuc = true, msj = signedFilePath };
        }
    }
}
