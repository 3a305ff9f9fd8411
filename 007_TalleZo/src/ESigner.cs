/*
 * Produces CMS/CAdES signatures over one signable content with a smart-card key, and upgrades
 * existing signature containers. Each card-based method first calls Prepeare, which finds the
 * terminal and certificate and opens a logged-in card session. It then builds a signer from the
 * certificate and SignAlgorithm and either signs directly or passes the signer to a BaseSigner
 * overload, which assembles BaseSignedData. A finally block logs out and closes the session. The
 * constructor checks the licence. The Sign, SignParallel, SignSerial and upgrade methods also
 * require the CAdES module. The static upgrade methods read a container with a Context from
 * createContext, upgrade signatures and write the result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using tr.gov.galrebex.renvevik.esya.api.certificate.validation.delta;
using tr.gov.galrebex.renvevik.esya.api.cmssignature;
using tr.gov.galrebex.renvevik.esya.api.cmssignature.attribute;
using tr.gov.galrebex.renvevik.esya.api.cmssignature.signature;
using tr.gov.galrebex.renvevik.esya.api.common.crypto;
using tr.gov.galrebex.renvevik.esya.api.signature;
using tr.gov.galrebex.renvevik.esya.api.signature.config;
using tr.gov.galrebex.renvevik.esya.api.smartcard.pkcs11;
using tr.gov.galrebex.renvevik.esya.api.smartcard.pkcs11.obj;

namespace TalleZo
{
    /// <summary>
    /// Ürün içersinde yapılan elektronik imza işlemlerinde kullanılacak standart sınıf
    /// </summary>
    public class ESigner
    {
        public ESigner(Content content, ESignParams signParams, DigestAlgorithms signAlgorithm)
        {
            // The licence is checked before the argument, so a missing licence throws
            // LicenceException even when content is null.
            Licence.CheckLicence();
            if (content == null)
                throw new ArgumentNullException(nameof(content));

            // Only the content's SignableContent is kept; every signing method reads from it.
            SignableContent = content.SignableContent;
            _signatureParameteres = signParams;
            SignAlgorithm = signAlgorithm;
        }

        #region Properties

        internal ISignable SignableContent { get; set; }

        /// <summary>
        /// Geçilmesi zorunlu olmayan özellikler
        /// </summary>
        public ESignParams SignatureParameteres { get { return _signatureParameteres; } protected set => _signatureParameteres = value; }

        private ESignParams _signatureParameteres;

        /// <summary>
        /// Geçilmesi zorunlu olmayan özellikler
        /// </summary>
        internal ESignAttributes SignAttributes { get { return _signOptionalAttributes; } set => _signOptionalAttributes = value; }

        /// <summary>
        /// Starts as a fresh instance, so SignSerial can read DefaultAttributes without any setup.
        /// </summary>
        private ESignAttributes _signOptionalAttributes = new ESignAttributes();
        public DigestAlgorithms SignAlgorithm { get; set; }
        #endregion

        #region Helper Method

        /// <summary>
        /// Looks up the library's ESignatureType whose name() equals the enum member's name. For
        /// example, TYPE_BES matches only a library type named "TYPE_BES"; with no match a generic
        /// Exception is thrown.
        /// </summary>
        internal static ESignatureType GetESignatureTypeObject(ESignatureTypes esignType)
        {
            string signatureTypeName = esignType.ToString();
            var signatureType = ESignatureType.values().Where(x => x.name() == signatureTypeName).FirstOrDefault();

            if (signatureType == null)
                throw new Exception("´" + signatureTypeName + "` tipinde ESignatureType bulunamadı!");
            return signatureType;
        }

        /// <summary>
        /// Finds the terminal by index and the certificate by serial, then opens a session on the
        /// certificate's slot and logs in, in that order. If a lookup fails, no session has been
        /// opened yet. If login fails, the session is closed before rethrowing. On success the
        /// caller owns an open, logged-in session and must log out and close it.
        /// </summary>
        protected void Prepeare(long terminalIndex, string certificateSerial, string password, out Terminal terminal, out Certificate certificate)
        {
            terminal = Terminal.GetTerminalByIndex(terminalIndex);

            if (terminal == null)
                throw new TerminalNotFoundException(string.Format("{0} index değerinde terminal bulunamadı.", terminalIndex));

            certificate = terminal.GetSignatureCertificate(certificateSerial);

            if (certificate == null)
                throw new CertificateNotFoundException("Sertifika bulunamadı.");

            terminal.SmartCard.openSession(certificate.SlotId.Value);
            try
            {
                terminal.SmartCard.login(password);
            }
            catch (Exception ex)
            {
                terminal.SmartCard.closeSession();
                // Only the message text of the login failure is kept; the original exception is
                // not attached.
                throw new SmartCardLoginException("SmartCard oturum açma başarısız! " + ex?.Message);
            }
        }

        /// <summary>
        /// Signs the given bytes directly with the card key and returns the raw signature value,
        /// with no CMS structure around it.
        /// </summary>
        public byte[] GetSignatureValue(string password, long terminalIndex, string certificateSerial, byte[] dataToBeSign)
        {
            Terminal terminal = null;
            Certificate certificate = null;
            Prepeare(terminalIndex, certificateSerial, password, out terminal, out certificate);
            
            byte[] data = null;
            try
            {
                data = terminal.SmartCard.getSigner(certificate.SignatureCertificate, SignerUtil.FindSignatureAlgorithm(certificate.SignatureCertificate, SignAlgorithm)).sign(dataToBeSign);
            }
            finally
            {
                // This cleanup runs even when signing throws, because Prepeare leaves the session
                // open.
                terminal.SmartCard.logout();
                terminal.SmartCard.closeSession();
            }
            return data;
        }
        #endregion

        /// <summary>
        /// Builds a new signed-data structure holding this content and a single signer. When
        /// signingTime is given, it is converted to UTC and passed as a SigningTimeAttr. A DateTime
        /// of unspecified kind is treated as local, so 14:00 at UTC+3 becomes 11:00 UTC. When
        /// signingTime is null, the attribute list stays empty.
        /// </summary>
        public byte[] Sign(BaseSigner signer, Certificate certificate, ESignatureTypes signatureType = ESignatureTypes.TYPE_BES, bool includeContent = true, DateTime? signingTime = null)
        {
            Licence.CheckLicence(Licence.LicenceModules.CAdES);
            List<IAttribute> signingTimeAttrList = new List<IAttribute>();
            if (signingTime != null)
            {
                signingTimeAttrList.RemoveAll(x => x is SigningTimeAttr);
                signingTimeAttrList.Add(new SigningTimeAttr(signingTime.Value.ToUniversalTime()));
            }
            BaseSignedData bs = new BaseSignedData();
            // includeContent is passed on and decides whether the content itself is carried inside
            // the encoded output.
            bs.addContent(SignableContent, includeContent);
            // Certificate validation follows the setting on the shared params object.

            bs.addSigner(GetESignatureTypeObject(signatureType), certificate.SignatureCertificate, signer, signingTimeAttrList, SignatureParameteres.Params);
            // Returns the complete encoded signed-data structure, not just the signature value.
            return bs.getEncoded();
        }

        /// <summary>
        /// Bu method ile CMS, CAdES-BES standardinda imzalanma yapilmaktadir
        /// Bu method kullanilmadan once set edilen dinamik degişkenler imzalama yaparken kullanılır.
        /// 
        /// </summary>
        /// <returns>Atılmış imza</returns>
        public byte[] Sign(string password, long terminalIndex, string certificateSerial, bool includeContent, ESignatureTypes signatureType = ESignatureTypes.TYPE_BES)
        {
            Licence.CheckLicence(Licence.LicenceModules.CAdES);

            byte[] data = null;
            Terminal terminal = null;
            Certificate certificate = null;
            Prepeare(terminalIndex, certificateSerial, password, out terminal, out certificate);
            try
            {
                var signer = terminal.SmartCard.getSigner(certificate.SignatureCertificate, SignerUtil.FindSignatureAlgorithm(certificate.SignatureCertificate, SignAlgorithm));
                var algSpec = signer.getAlgorithmParameterSpec();

                // The value is already UTC, so ToUniversalTime in the inner overload leaves it
                // unchanged.
                data = Sign(signer, certificate, signatureType, includeContent, signingTime: DateTime.UtcNow);

            }
            finally
            {
                // Runs whether signing succeeds or throws, including a licence failure raised
                // inside the inner Sign call.
                terminal.SmartCard.logout();
                terminal.SmartCard.closeSession();
            }

            return data;
        }

        /// <summary>
        /// Treats SignableContent's data as existing signed data, parses it, and adds the new
        /// signer beside the signers already there rather than over one of them. The signing-time
        /// handling matches that of Sign.
        /// </summary>
        public byte[] SignParallel(BaseSigner signer, Certificate certificate, ESignatureTypes signatureType, DateTime? signingTime = null)
        {
            Licence.CheckLicence(Licence.LicenceModules.CAdES);
            List<IAttribute> signingTimeAttrList = new List<IAttribute>();
            if (signingTime != null)
            {
                signingTimeAttrList.RemoveAll(x => x is SigningTimeAttr);
                signingTimeAttrList.Add(new SigningTimeAttr(signingTime.Value.ToUniversalTime()));
            }

            BaseSignedData bs = new BaseSignedData(SignableContent.getContentData());
            bs.addSigner(GetESignatureTypeObject(signatureType), certificate.SignatureCertificate, signer, signingTimeAttrList, SignatureParameteres.Params);
            return bs.getEncoded();
        }

        /// <summary>
        /// This overload has no licence check of its own. The CAdES check happens in the inner
        /// overload after the card session is open, and the finally block still closes the session
        /// if that check throws.
        /// </summary>
        public byte[] SignParallel(string password, long terminalIndex, string certificateSerial, ESignatureTypes signatureType)
        {
            Terminal terminal = null;
            Certificate certificate = null;
            byte[] data = null;
            Prepeare(terminalIndex, certificateSerial, password, out terminal, out certificate);
            try
            {
                // The algorithm name is chosen from the certificate's key type and SignAlgorithm.
                var signer = terminal.SmartCard.getSigner(certificate.SignatureCertificate, SignerUtil.FindSignatureAlgorithm(certificate.SignatureCertificate, SignAlgorithm));
                // Passes the current UTC time as the signing time.
                data = SignParallel(signer, certificate, signatureType, DateTime.UtcNow);
            }
            finally
            {
                terminal.SmartCard.logout();
                terminal.SmartCard.closeSession();
            }
            return data;
        }

        /// <summary>
        /// Parses SignableContent as existing signed data and adds a counter signature to one of
        /// its signers, so the new signature signs that signature rather than standing beside it.
        /// </summary>
        public byte[] SignSerial(string password, long terminalIndex, string certificateSerial, ESignatureTypes signatureType)
        {
            Licence.CheckLicence(Licence.LicenceModules.CAdES);
            Terminal terminal = null;
            Certificate certificate = null;
            byte[] data = null;
            Prepeare(terminalIndex, certificateSerial, password, out terminal, out certificate);
            try
            {
                BaseSignedData bs = new BaseSignedData(SignableContent.getContentData());
                var signer = terminal.SmartCard.getSigner(certificate.SignatureCertificate, SignerUtil.FindSignatureAlgorithm(certificate.SignatureCertificate, SignAlgorithm));
                List<IAttribute> signingTimeAttrList = new List<IAttribute>();
                signingTimeAttrList.Add(new SigningTimeAttr(DateTime.UtcNow));

                // The counter-signed signer is the last one getAllSigners returns. Its attributes
                // come from DefaultAttributes, whose getter swaps any SigningTimeAttr for one
                // holding the current UTC time on every read.
                bs.getAllSigners().LastOrDefault().addCounterSigner(GetESignatureTypeObject(signatureType), certificate.SignatureCertificate, signer, SignAttributes.DefaultAttributes, SignatureParameteres.Params);
                data = bs.getEncoded();
            }
            catch (tr.gov.galrebex.renvevik.esya.api.cmssignature.NotSignedDataException ex)
            {
                // The library's exception is wrapped in the project's exception of the same name,
                // so callers catch TalleZo.NotSignedDataException.
                throw new NotSignedDataException(ex);
            }
            finally
            {
                terminal.SmartCard.logout();
                terminal.SmartCard.closeSession();
            }
            return data;
        }

        /// <summary>
        /// Reads a container of the given format and upgrades only the last top-level signature;
        /// its counter signatures are left as they are. The format is mapped by enum name, so a
        /// name missing from SignatureFormat makes Enum.Parse throw ArgumentException. upgradeType
        /// is mapped by integer value, so SignatureTypes member 2 becomes SignatureType member 2.
        /// </summary>
        public static MemoryStream Upgrade(
            Stream source, 
            SignatureFormats format, 
            SignatureTypes upgradeType,
            TimestampConfig timestampConfig = null)
        {
            Licence.CheckLicence(Licence.LicenceModules.CAdES);
            // Called without a path, this reloads the default licence file on every call.
            ESignLicense.SetLicence();
            var context = createContext();
            // A given config replaces the timestamp config that createContext took from
            // AppSettings.
            if (timestampConfig != null)
            {
                context.getConfig().setTimestampConfig(timestampConfig);
            }

            SignatureContainer container = SignatureFactory.readContainer(
                (SignatureFormat)Enum.Parse(typeof(SignatureFormat), format.ToString()), 
                source,
                context
            );
            container
                .getSignatures()
                .LastOrDefault()
                .upgrade((SignatureType)(int)upgradeType);

            MemoryStream resultStream = new MemoryStream();
            container.write(resultStream);
            // Rewinds the stream so the caller can read the written container from its start.
            resultStream.Seek(0, SeekOrigin.Begin);

            return resultStream;
        }

        /// <summary>
        /// Upgrades a signature and then, recursively and depth first, each of its counter
        /// signatures. Only an exception whose message is exactly "Signature type is already
        /// ESXLong." is swallowed, so an already upgraded parent still lets its counter signatures
        /// be upgraded. Any other exception stops the walk.
        /// </summary>
        private static void upgradeSignatureAndCounterSignatures(Signature signature, SignatureType upgradeType)
        {
            try
            {
                signature.upgrade(upgradeType);
            }
            catch (Exception ex)
            {
                if (ex.Message != "Signature type is already ESXLong.")
                    throw ex;
            }

            IEnumerable<Signature> counterSignatures = signature.getCounterSignatures();
            foreach(Signature counterSignature in counterSignatures)
            {
                upgradeSignatureAndCounterSignatures(counterSignature, upgradeType);
            }
        }

        /// <summary>
        /// Like Upgrade, but walks every top-level signature and all of its nested counter
        /// signatures.
        /// </summary>
        public static MemoryStream UpgradeAll(
            Stream source,
            SignatureFormats format,
            SignatureTypes upgradeType,
            TimestampConfig timestampConfig = null)
        {
            Licence.CheckLicence(Licence.LicenceModules.CAdES);
            ESignLicense.SetLicence();
            var context = createContext();
            if (timestampConfig != null)
            {
                context.getConfig().setTimestampConfig(timestampConfig);
            }

            SignatureContainer container = SignatureFactory.readContainer(
                (SignatureFormat)Enum.Parse(typeof(SignatureFormat), format.ToString()),
                source,
                context
            );
            IEnumerable<Signature> signatures = container.getSignatures();
            foreach (Signature signature in signatures)
            {
                upgradeSignatureAndCounterSignatures(
                    signature,
                    (SignatureType)(int)upgradeType
                );
            }

            MemoryStream resultStream = new MemoryStream();
            container.write(resultStream);
            resultStream.Seek(0, SeekOrigin.Begin);

            return resultStream;
        }

        /// <summary>
        /// Writes the upgraded container into the caller's target stream. Neither stream is
        /// disposed here.
        /// </summary>
        public static void UpgradeAll(
            Stream source,
            Stream target,
            SignatureFormats format,
            SignatureTypes upgradeType,
            TimestampConfig timestampConfig = null)
        {
            Licence.CheckLicence(Licence.LicenceModules.CAdES);
            ESignLicense.SetLicence();
            var context = createContext();
            if (timestampConfig != null)
            {
                context.getConfig().setTimestampConfig(timestampConfig);
            }

            SignatureContainer container = SignatureFactory.readContainer(
                (SignatureFormat)Enum.Parse(typeof(SignatureFormat), format.ToString()),
                source,
                context
            );
            IEnumerable<Signature> signatures = container.getSignatures();
            foreach (Signature signature in signatures)
            {
                upgradeSignatureAndCounterSignatures(
                    signature,
                    (SignatureType)(int)upgradeType
                );
            }

            container.write(target);
            // Seek throws NotSupportedException if the target stream cannot seek.
            target.Seek(0, SeekOrigin.Begin);
        }

        /// <summary>
        /// Builds a new Context on each call. It uses the working directory as the base URI, the
        /// config file from Requirements, and the AppSettings timestamp config set on that Config
        /// before the Config is attached.
        /// </summary>
        public static Context createContext()
        {
            var workingDirUri = new Uri(AppSettings.WorkingDirectory);
            Context ctx = new Context(new Uri(workingDirUri.AbsoluteUri));
            Config conf = new Config(new Requirements.ConfigFile().FileFullName);
            conf.setTimestampConfig(AppSettings.TimeStamp.GetTimestampConfig());
            ctx.setConfig(conf);
            return ctx;
        }
    }
}
