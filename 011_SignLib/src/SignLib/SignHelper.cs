/*
 * Wraps XML signing, PDF signing, signature verification and certificate validation so that each
 * public operation reports its outcome through an IslemSonuc instead of throwing. Creating a
 * SignHelper loads the license first. The signing methods then build a library context rooted at
 * the entry assembly, add the document, get a certificate and signer from a smart card or a shared
 * manager, sign, and write the result next to the input under a derived file name.
 * isValidCertificate checks a certificate against the policy cached by
 * CertValidationPolicyManager, and the smart-card and parallel signing methods call it before
 * signing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

using tr.gov.galrebex.renvevik.esya.api.asn.x509;


using tr.gov.galrebex.renvevik.esya.api.xmlsignature;

using tr.gov.galrebex.renvevik.esya.api.xmlsignature.document;

using tr.gov.galrebex.renvevik.esya.api.smartcard.pkcs11;

using tr.gov.galrebex.renvevik.esya.api.common.util.bag;

using tr.gov.galrebex.renvevik.esya.api.smartcard.util;

using tr.gov.galrebex.renvevik.esya.api.common.util;
using tr.gov.galrebex.renvevik.esya.api.certificate.validation;

using tr.gov.galrebex.renvevik.esya.api.certificate.validation.check.certificate;
using tr.gov.galrebex.renvevik.esya.api.certificate.validation.policy;

using tr.gov.galrebex.renvevik.esya.api.common.crypto;

using tr.gov.galrebex.renvevik.esya.api.asn.cms;

using tr.gov.galrebex.renvevik.esya.api.crypto.alg;

using tr.gov.galrebex.renvevik.esya.api.signature;

using tr.gov.galrebex.renvevik.esya.api.signature.config;

using tr.gov.galrebex.renvevik.esya.api.cmssignature.example.util;

using Context = tr.gov.galrebex.renvevik.esya.api.xmlsignature.Context;

namespace SignLib
{
    public partial class SignHelper
    {
        /// <summary>
        /// The license file is opened on every construction. If the file is missing or unreadable,
        /// the constructor throws instead of returning an IslemSonuc.
        /// </summary>
        public SignHelper()
        {
            /// her sınıfın nesnesi türetiminde lisans kontrolü yapılsın.
            LisansHelper.LoadFullLicense();
        }

        /// <summary>
        /// Validates the certificate against the shared policy as of the current UTC instant. sonuc
        /// is true only when the status is exactly VALID; any exception gives sonuc false with just
        /// the exception message in msj.
        /// </summary>
        public IslemSonuc isValidCertificate(ECertificate certificate)
        {
            IslemSonuc islemSonuc = new IslemSonuc();
            try
            {
                ValidationPolicy policy = CertValidationPolicyManager.getInstance().getValidationPolicy();

                ValidationSystem vs = CertificateValidation.createValidationSystem(policy);
                // Sets the reference time for validation to the current UTC instant rather than
                // local time.
                vs.setBaseValidationTime(DateTime.UtcNow);

                // get status
                CertificateStatusInfo certificateStatusInfo = CertificateValidation.validateCertificate(vs, certificate);

                CertificateStatus certificateStatus = certificateStatusInfo.getCertificateStatus();

                String message = certificateStatus.textAl();
                // msj starts as null, and concatenating null with a string yields just that
                // string. msj therefore ends up as status text, check results and detailed
                // message, each followed by a newline.
                islemSonuc.msj = islemSonuc.msj + message + Environment.NewLine;
                islemSonuc.msj = islemSonuc.msj + certificateStatusInfo.checkResultsToString() + Environment.NewLine;
                islemSonuc.msj = islemSonuc.msj + certificateStatusInfo.getDetailedMessage() + Environment.NewLine;

                // Every other status is a failure, even though msj still carries the full
                // explanation.
                islemSonuc.sonuc = certificateStatus == CertificateStatus.VALID;
            }
            catch (Exception ex)
            {
                islemSonuc.msj = ex.Message;
                islemSonuc.sonuc = false;
            }

            return islemSonuc;
        }

        /// <summary>
        /// Signs the XML file with the first qualified certificate on a detected smart card, after
        /// logging in with pinno and passing isValidCertificate. The output is written as a .xsig
        /// file in the input's folder. On success msj holds the output path; on any failure it
        /// holds a reason.
        /// </summary>
        public IslemSonuc eReceteImzala_SmartCardSigner(string eReceteSourceFilePath, string pinno)
        {
            // Parametersiz yazma işlemi.
            IslemSonuc islemSonuc = new IslemSonuc();
            String signedFilePath = null;
            try
            {
                // İmzalama işleminin yapılması

                String entryAssemblyPath = Assembly.GetEntryAssembly().Location;

                // Here the context is given the full entry assembly file path, while the other
                // methods pass its directory. Certificate validation inside the library is
                // switched on as well.
                Context context = new Context(entryAssemblyPath);
                context.ValidateCertificates = true;

                XMLSignature signature = new XMLSignature(context);
                signature.SigningTime = DateTime.Now;

                // xml olarak gönderilmiş bu dosya Parametersiz imzalanacak
                signature.addDocument(eReceteSourceFilePath, null, true);

                // Akıllı kart üzerindeki nitelikli sertifika bulunup bu sertifika ile imzalama yapılıyacak.

                Pair<Int64, CardType> cardTypeAndSlot = SmartOp.findCardTypeAndSlot();
                // The pair's first element is the slot and the second is the card type. The
                // session is opened on that slot.
                Int64 slot = cardTypeAndSlot.getmObj1();
                CardType cardType = cardTypeAndSlot.getmObj2();
                SmartCard smartCard = new SmartCard(cardType);
                Int64 session = smartCard.openSession(slot);

                // Login happens before the inner try, so only a successful login is paired with
                // the logout and session close in its finally block.
                smartCard.login(session, pinno);

                try
                {
                    ECertificate sertifika;

                    List<byte[]> signCerts = smartCard.getSignatureCertificates(session);
                    // A null or empty list ends the method with a failure message. Because the
                    // return is inside the try, the finally block still logs out and closes the
                    // session.
                    if (signCerts == null || signCerts.Count == 0)
                    {
                        islemSonuc.msj = "Kartın içerisinde sertifika bulunamadı.";
                        islemSonuc.sonuc = false;
                        return islemSonuc;
                    }
                    sertifika = null;
                    // Takes the first certificate, in the card's own order, that reports itself
                    // qualified. Any later qualified certificate is ignored.
                    foreach (byte[] iterCert in signCerts)
                    {
                        ECertificate signECert = new ECertificate(iterCert);
                        if (signECert.isQualifiedCertificate())
                        {
                            sertifika = signECert;
                            break;
                        }
                    }
                    if (sertifika == null)
                    {
                        islemSonuc.msj = "Kartın içerisinde nitelikli sertifika bulunamadı.";
                        islemSonuc.sonuc = false;
                        return islemSonuc;
                    }

                    // The signer finds the private key by the certificate's serial number and
                    // signs with RSA over SHA-256. It is built before validation but used only
                    // after validation passes.
                    BaseSigner signer = new SCSignerWithCertSerialNo(smartCard, session, slot, sertifika.getSerialNumber().GetData(), SignatureAlg.RSA_SHA256.getName());

                    // On failure the validation message is returned unchanged, and the finally
                    // block still releases the card.
                    IslemSonuc validCertificateSonuc = isValidCertificate(sertifika);

                    if (validCertificateSonuc.sonuc == false)
                    {
                        islemSonuc.msj = validCertificateSonuc.msj;
                        islemSonuc.sonuc = false;
                        return islemSonuc;
                    }

                    // The certificate goes into KeyInfo before sign is called, so it is part of
                    // what gets signed and written.
                    signature.addKeyInfo(sertifika);

                    signature.sign(signer);
                }
                finally
                {
                    // Runs on every exit from the inner block, including the three early returns
                    // and any exception thrown by sign.
                    smartCard.logout(session);
                    smartCard.closeSession(session);
                }

                // imzalanan e-Reçetenin kayıt edildiği bölüm.
                FileInfo fileinfo = new FileInfo(eReceteSourceFilePath);
                string folder = fileinfo.Directory.FullName;

                // Swaps .xml for .xsig in the file name, e.g. recete.xml becomes recete.xsig.
                // Replace changes every occurrence and is case-sensitive, so a name without .xml
                // stays the same, and FileMode.Create then replaces that existing file.
                signedFilePath = folder + "/" + fileinfo.Name.Replace(".xml", ".xsig");
                FileStream fileStream = new FileStream(signedFilePath, FileMode.Create);
                signature.write(fileStream);
                fileStream.Close();

                islemSonuc.msj = signedFilePath;
                islemSonuc.sonuc = true;

            }
            catch (XMLSignatureException ex)
            {
                // Both handlers build the same text: the prefix "Hata Oluştu." followed directly
                // by the exception message, with no separator.
                islemSonuc.msj = "Hata Oluştu." + ex.Message;
                islemSonuc.sonuc = false;
            }
            catch (Exception ex)
            {
                islemSonuc.msj = "Hata Oluştu." + ex.Message;
                islemSonuc.sonuc = false;
            }

            return islemSonuc;

        }

        /// <summary>
        /// Signs the XML file with a certificate and signer taken from the caller's
        /// SmartCardManager and writes a .xsig file beside the input. No isValidCertificate check
        /// runs here. On failure msj gathers inner messages and stack traces as well as the
        /// message.
        /// </summary>
        public IslemSonuc eReceteImzala(string eReceteSourceFilePath, string pinno, SmartCardManager smartCardManager)
        {
            // Parametersiz yazma işlemi.
            IslemSonuc islemSonuc = new IslemSonuc();
            String signedFilePath = null;
            try
            {
                // İmzalama işleminin yapılması

                String entryAssemblyPath = Path.GetDirectoryName( Assembly.GetEntryAssembly().Location.ToString().Replace("draleVio.exe", ""));

                // The context is rooted at the directory that holds the entry assembly.
                Context context = new Context(entryAssemblyPath);

                XMLSignature signature = new XMLSignature(context);
                signature.SigningTime = DateTime.Now;

                // xml olarak gönderilmiş bu dosya Parametersiz imzalanacak
                signature.addDocument(eReceteSourceFilePath, null, true);

                // The certificate is read from the manager before any PIN handling.
                ECertificate sertifika = smartCardManager.getSignatureCertificate(true, false);

                // A null pinno also differs from string.Empty, so both null and non-empty values
                // log the manager out before getSigner receives the PIN. Only an empty string
                // keeps the current session state.
                if (pinno != string.Empty)
                    smartCardManager.logout();

                BaseSigner signer = smartCardManager.getSigner(pinno, sertifika);

                signature.addKeyInfo(sertifika);

                signature.sign(signer);

                // imzalanan e-Reçetenin kayıt edildiği bölüm.
                FileInfo fileinfo = new FileInfo(eReceteSourceFilePath);
                string folder = fileinfo.Directory.FullName;

                // Joins folder and name with a backslash where the other methods use a forward
                // slash; Windows paths accept either. For example, recete.xml becomes recete.xsig.
                signedFilePath = folder + "\\" + fileinfo.Name.Replace(".xml", ".xsig");
                FileStream fileStream = new FileStream(signedFilePath, FileMode.Create);
                signature.write(fileStream);
                fileStream.Close();

                islemSonuc.msj = signedFilePath;
                islemSonuc.sonuc = true;

            }
            catch (XMLSignatureException ex)
            {
                // msj collects the message, then the inner message, the stack trace and the inner
                // stack trace, each one that exists preceded by CRLF. For example, message "a"
                // with inner message "b" and no traces gives "a\r\nb".
                islemSonuc.msj = ex.Message;

                // The null-conditional operator lets a missing inner exception skip the check
                // instead of throwing inside the handler.
                if (ex.InnerException?.Message != null)
                {
                    islemSonuc.msj += "\r\n" + ex.InnerException.Message;
                }

                if (ex.StackTrace != null)
                {
                    islemSonuc.msj += "\r\n" + ex.StackTrace.ToString();
                }

                if (ex.InnerException?.StackTrace != null)
                {
                    islemSonuc.msj += "\r\n" + ex.InnerException.StackTrace.ToString();
                }

                islemSonuc.sonuc = false;
            }
            catch (Exception ex)
            {
                // Builds the same text, in the same order, as the XMLSignatureException handler
                // above.
                islemSonuc.msj = ex.Message;

                if (ex.InnerException?.Message != null)
                {
                    islemSonuc.msj += "\r\n" + ex.InnerException.Message;
                }

                if (ex.StackTrace != null)
                {
                    islemSonuc.msj += "\r\n" + ex.StackTrace.ToString();
                }

                if (ex.InnerException?.StackTrace != null)
                {
                    islemSonuc.msj += "\r\n" + ex.InnerException.StackTrace.ToString();
                }

                islemSonuc.sonuc = false;
            }


            return islemSonuc;

        }

        /// <summary>
        /// Parses an existing signature file, upgrades it to XAdES-T, which adds a signature
        /// timestamp, and writes the result beside the input. The original file is left untouched,
        /// and msj holds the new path.
        /// </summary>
        public IslemSonuc upgradeToEST(string signedEReceteFilePath)
        {
            // Parametersiz yazma işlemi.
            IslemSonuc islemSonuc = new IslemSonuc();
            String upgradedFilePath = null;
            try
            {
                String entryAssemblyPath = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location.ToString().Replace("draleVio.exe", ""));

                Context context = new Context(entryAssemblyPath);

                // Parsing runs with a fresh context rooted at the entry assembly's directory, like
                // the signing methods use.
                XMLSignature signature = XMLSignature.parse(new FileDocument(new FileInfo(signedEReceteFilePath)), context);

                signature.upgradeToXAdES_T();

                FileInfo fileinfo = new FileInfo(signedEReceteFilePath);
                string folder = fileinfo.Directory.FullName;

                // For example, recete.xsig becomes recete_EST.xsig. A name without .xsig is kept
                // as is, and FileMode.Create then replaces that file.
                upgradedFilePath = folder + "/" + fileinfo.Name.Replace(".xsig", "_EST.xsig");
                FileStream fileStream = new FileStream(upgradedFilePath, FileMode.Create);
                signature.write(fileStream);
                fileStream.Close();

                islemSonuc.msj = upgradedFilePath;
                islemSonuc.sonuc = true;

            }
            catch (XMLSignatureException ex)
            {
                islemSonuc.msj = "Hata Oluştu." + ex.Message;
                islemSonuc.sonuc = false;
            }
            catch (Exception ex)
            {
                islemSonuc.msj = "Hata Oluştu." + ex.Message;
                islemSonuc.sonuc = false;
            }


            return islemSonuc;

        }

        /// <summary>
        /// Parses and verifies the signature file, prints the result XML to the console and returns
        /// the same XML in msj. sonuc is true whenever verification finishes without throwing, so
        /// the verdict itself is found only inside that XML.
        /// </summary>
        public IslemSonuc verifySignature(string signedEReceteFilePath)
        {
            // Parametersiz yazma işlemi.
            IslemSonuc islemSonuc = new IslemSonuc();
            String verifySonucu = null;
            try
            {
                String entryAssemblyPath = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location.ToString().Replace("draleVio.exe", ""));

                Context context = new Context(entryAssemblyPath);

                XMLSignature signature = XMLSignature.parse(new FileDocument(new FileInfo(signedEReceteFilePath)), context);

                ValidationResult vr = signature.verify();

                System.Console.Out.WriteLine(vr.toXml());

                // toXml is called a second time here rather than reusing the printed text.
                verifySonucu = vr.toXml();

                islemSonuc.msj = verifySonucu;
                islemSonuc.sonuc = true;

            }
            catch (XMLSignatureException ex)
            {
                islemSonuc.msj = "Hata Oluştu." + ex.Message;
                islemSonuc.sonuc = false;
            }
            catch (Exception ex)
            {
                islemSonuc.msj = "Hata Oluştu." + ex.Message;
                islemSonuc.sonuc = false;
            }


            return islemSonuc;

        }

        /// <summary>
        /// Adds a counter-signature over the signature in the file, using the certificate and
        /// signer held by the shared KeyOrSmartCardSignManager, and writes the result to a new file
        /// with the _Counter suffix. No isValidCertificate check runs here.
        /// </summary>
        public IslemSonuc addSerialSignature(string signedEReceteFilePath)
        {
            // Parametersiz yazma işlemi.
            IslemSonuc islemSonuc = new IslemSonuc();
            String signedFilePath = null;
            try
            {
                String entryAssemblyPath = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location.ToString().Replace("draleVio.exe", ""));

                Context context = new Context(entryAssemblyPath);

                XMLSignature signature = XMLSignature.parse(new FileDocument(new FileInfo(signedEReceteFilePath)), context);

                // The counter-signature is created from the parsed signature, so writing that
                // outer signature later also writes the counter-signature.
                XMLSignature counterSignature = signature.createCounterSignature();
                counterSignature.SigningTime = DateTime.Now;

                // İmzalama işlemlerinde ortak bir arayüz sağlayan Manager.
                KeyOrSmartCardSignManager keyOrSmartCardSignManager = KeyOrSmartCardSignManager.Instance;

                // Eimza AR veya Akıllı Kart sayfalarından alınan sertifika.
                ECertificate sertifika = keyOrSmartCardSignManager.getSigningCertificate();

                // KeyInfo node'u olarak eImza AR veya Akıllı Kartın sertifikasını basıyoruz.
                counterSignature.addKeyInfo(sertifika);

                // The signer is requested for the same certificate that was placed in KeyInfo, so
                // the two match.
                BaseSigner signer = keyOrSmartCardSignManager.getSigner(sertifika);


                counterSignature.sign(signer);

                FileInfo fileinfo = new FileInfo(signedEReceteFilePath);
                string folder = fileinfo.Directory.FullName;

                // For example, recete.xsig becomes recete_Counter.xsig. The whole outer signature,
                // not just the counter-signature, is written.
                signedFilePath = folder + "/" + fileinfo.Name.Replace(".xsig", "_Counter.xsig");
                FileStream fileStream = new FileStream(signedFilePath, FileMode.Create);
                signature.write(fileStream);
                fileStream.Close();

                islemSonuc.msj = signedFilePath;
                islemSonuc.sonuc = true;

            }
            catch (XMLSignatureException ex)
            {
                islemSonuc.msj = "Hata Oluştu." + ex.Message;
                islemSonuc.sonuc = false;
            }
            catch (Exception ex)
            {
                islemSonuc.msj = "Hata Oluştu." + ex.Message;
                islemSonuc.sonuc = false;
            }


            return islemSonuc;

        }

        /// <summary>
        /// Builds a SignedDocument holding two independent signatures over the same XML file. Both
        /// use one certificate and one signer from KeyOrSmartCardSignManager, after that
        /// certificate passes isValidCertificate. The whole document is written as a single
        /// _PARALEL.xsig file.
        /// </summary>
        public IslemSonuc createParalelSignature(string eReceteSourceFilePath)
        {
            // Paralel İmza işlemi
            IslemSonuc islemSonuc = new IslemSonuc();
            String signedFilePath = null;
            try
            {
                String entryAssemblyPath = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location.ToString().Replace("draleVio.exe", ""));

                Context context = new Context(entryAssemblyPath);

                SignedDocument signedDocument = new SignedDocument(context);

                // Signatures made through signedDocument belong to it, so writing signedDocument
                // at the end emits both of them.
                XMLSignature signature1 = signedDocument.createSignature();
                signature1.SigningTime = DateTime.Now;
                signature1.addDocument(eReceteSourceFilePath, null, true);

                // İmzalama işlemlerinde ortak bir arayüz sağlayan Manager.
                KeyOrSmartCardSignManager keyOrSmartCardSignManager = KeyOrSmartCardSignManager.Instance;

                // Eimza AR veya Akıllı Kart sayfalarından alınan sertifika.
                ECertificate sertifika = keyOrSmartCardSignManager.getSigningCertificate();

                // Validation runs before either signature exists, so a failure returns before
                // anything is signed or written.
                IslemSonuc validCertificateSonuc = isValidCertificate(sertifika);

                if (validCertificateSonuc.sonuc == false)
                {
                    islemSonuc.msj = validCertificateSonuc.msj;
                    islemSonuc.sonuc = false;
                    return islemSonuc;
                }

                // KeyInfo node'u olarak eImza AR veya Akıllı Kartın sertifikasını basıyoruz.
                signature1.addKeyInfo(sertifika);

                BaseSigner signer = keyOrSmartCardSignManager.getSigner(sertifika);

                signature1.sign(signer);


                // Repeats the first signature's steps with its own signing time. The same signer
                // is reused, and the certificate is not validated again.
                XMLSignature signature2 = signedDocument.createSignature();
                signature2.SigningTime = DateTime.Now;
                signature2.addDocument(eReceteSourceFilePath, null, true);
                signature2.addKeyInfo(sertifika);

                signature2.sign(signer);

                FileInfo fileinfo = new FileInfo(eReceteSourceFilePath);
                string folder = fileinfo.Directory.FullName;

                // For example, recete.xml becomes recete_PARALEL.xsig.
                signedFilePath = folder + "/" + fileinfo.Name.Replace(".xml", "_PARALEL.xsig");
                FileStream fileStream = new FileStream(signedFilePath, FileMode.Create);
                signedDocument.write(fileStream);
                fileStream.Close();

                islemSonuc.msj = signedFilePath;
                islemSonuc.sonuc = true;

            }
            catch (XMLSignatureException ex)
            {
                islemSonuc.msj = "Hata Oluştu." + ex.Message;
                islemSonuc.sonuc = false;
            }
            catch (Exception ex)
            {
                islemSonuc.msj = "Hata Oluştu." + ex.Message;
                islemSonuc.sonuc = false;
            }


            return islemSonuc;

        }

    

        // PDF imzalama.
        public IslemSonuc pdfImzala(string filePath, string pinno, SmartCardManager smartCardManager)
        {
            // Parametersiz yazma işlemi.
            IslemSonuc islemSonuc = new IslemSonuc();
            String signedFilePath = null;
            try
            {
                // The license is loaded again for this call, in addition to the load done by the
                // constructor.
                LisansHelper.LoadFullLicense();
                //İmzalama işleminin yapılması
                String entryAssemblyPath = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location.ToString().Replace("draleVio.exe", ""));




                // PDF signing uses the library's general signature Context, which takes the
                // directory as a Uri.
                tr.gov.galrebex.renvevik.esya.api.signature.Context context = new tr.gov.galrebex.renvevik.esya.api.signature.Context(new Uri(entryAssemblyPath));

                ECertificate sertifika = smartCardManager.getSignatureCertificate(true, false);

                // Same PIN rule as eReceteImzala: null or non-empty pinno logs out first, while an
                // empty string keeps the session.
                if (pinno != string.Empty)
                    smartCardManager.logout();

                BaseSigner signer = smartCardManager.getSigner(pinno, sertifika);


                // The whole PDF is copied into memory, and the container reads a fresh stream over
                // that byte copy. The input file is therefore already closed when the output is
                // written.
                MemoryStream ms = new MemoryStream();

                using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                {
                    fs.CopyTo(ms);
                }


                // 1st create container using factory according to signature format
                SignatureContainer container = SignatureFactory.readContainer(SignatureFormat.PAdES, new MemoryStream(ms.ToArray()), context);

                // 2nd create signature
                tr.gov.galrebex.renvevik.esya.api.signature.Signature signature = container.createSignature(sertifika);

                // signing time is optional.
                signature.setSigningTime(DateTime.Now);

                // 3rd and last step is to sign
                signature.sign(signer);


                // For example, belge.pdf becomes belge_imzali.pdf. Replace is case-sensitive, so
                // belge.PDF keeps its name, and FileMode.Create then rewrites the input file from
                // the in-memory container.
                signedFilePath = filePath.Replace(".pdf", "_imzali.pdf");
                using (FileStream fs = new FileStream(signedFilePath, FileMode.Create, FileAccess.Write))
                {
                    // Writes the container, now holding the new signature, to the output file.
                    container.write(fs);
                }


                ms.Close();


                islemSonuc.msj = signedFilePath;
                islemSonuc.sonuc = true;

            }
            catch (XMLSignatureException ex)
            {
                // Uses the same message layout as eReceteImzala: the message, then the inner
                // message and stack traces each on a new line.
                islemSonuc.msj = ex.Message;

                if (ex.InnerException?.Message != null)
                {
                    islemSonuc.msj += "\r\n" + ex.InnerException.Message;
                }

                if (ex.StackTrace != null)
                {
                    islemSonuc.msj += "\r\n" + ex.StackTrace.ToString();
                }

                if (ex.InnerException?.StackTrace != null)
                {
                    islemSonuc.msj += "\r\n" + ex.InnerException.StackTrace.ToString();
                }

                islemSonuc.sonuc = false;
            }
            catch (Exception ex)
            {
                // Builds the same text for any exception that is not an XMLSignatureException.
                islemSonuc.msj = ex.Message;

                if (ex.InnerException?.Message != null)
                {
                    islemSonuc.msj += "\r\n" + ex.InnerException.Message;
                }

                if (ex.StackTrace != null)
                {
                    islemSonuc.msj += "\r\n" + ex.StackTrace.ToString();
                }

                if (ex.InnerException?.StackTrace != null)
                {
                    islemSonuc.msj += "\r\n" + ex.InnerException.StackTrace.ToString();
                }

                islemSonuc.sonuc = false;
            }


            return islemSonuc;

        }

    }
}
