/*
 * Validates signature containers given as a file path, a byte array or a stream. It reads each
 * container with SignatureFactory under a context from ESigner.createContext and wraps the
 * library's result. ESignValidateResult holds either one container result or a merged list of
 * signature results. SignatureValidationInfo wraps one signature and its result, and builds
 * certificate, timestamp, detail and counter-signature wrappers when they are read. Each
 * validation first checks the licence, and the input stream is closed once validation ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Context = tr.gov.galrebex.renvevik.esya.api.signature.Context;
using ContainerValidationResult = tr.gov.galrebex.renvevik.esya.api.signature.ContainerValidationResult;
using DetailType = tr.gov.galrebex.renvevik.esya.api.signature.ValidationResultDetail;
using Signable = tr.gov.galrebex.renvevik.esya.api.signature.Signable;
using Stream = System.IO.Stream;
using ExternalSignature = tr.gov.galrebex.renvevik.esya.api.signature.Signature;
using ExternalSignatureValidationResult = tr.gov.galrebex.renvevik.esya.api.signature.SignatureValidationResult;
using Config = tr.gov.galrebex.renvevik.esya.api.signature.config.Config;
using FileStream = System.IO.FileStream;
using MemoryStream = System.IO.MemoryStream;
using SignatureFactory = tr.gov.galrebex.renvevik.esya.api.signature.SignatureFactory;
using FileMode = System.IO.FileMode;
using FileAccess = System.IO.FileAccess;

namespace TalleZo
{
    public class ESignValidator
    {
        /// <summary>
        /// Created once per validator. Data set through SetContextData stays on it for every later
        /// validation by this instance.
        /// </summary>
        Context _context;


        /// <summary>
        /// The error flag set to true makes any call to this method a compile error.
        /// </summary>
        [Obsolete("ESigner altındaki createContext() metodunu kullan.", true)]
        internal static Context createContext()
        {
            //Context tarafından ihtiyaç duyulan olan ayar dosyasının (gerekli sertifika store bilgileri, kütüphane özellikleri, 
            //conf dosyaları ve lisans bilgileri)bulunduğu working dizinin konumu Context'e bildirilir
            Uri uriDir = new Uri(AppSettings.WorkingDirectory);
            // The context is given the working directory as an absolute URI, and the configuration
            // file path comes from Requirements.ConfigFile.
            Context context = new Context(new Uri(uriDir.AbsoluteUri));
            Config config = new Config(new Requirements.ConfigFile().FileFullName);
            context.setConfig(config);
            return context;
        }

        public ESignValidator()
        {
            _context = ESigner.createContext();
        }

        public void SetContextData(Signable detachedData) => _context.setData(detachedData);


        public ESignValidateResult ValidateFile(string filePath)
        {
            ESignValidateResult validateResult;
            // FileMode.Open throws if the file does not exist.
            using (Stream file = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                validateResult = Validate(file);
            return validateResult;
        }

        public ESignValidateResult ValidateFile(byte[] fileBytes)
        {
            ESignValidateResult validateResult;
            using (Stream str = new MemoryStream(fileBytes))
                validateResult = Validate(str);
            return validateResult;
        }

        /// <summary>
        /// The stream is closed even when validation throws, so the caller cannot reuse it
        /// afterward.
        /// </summary>
        public ESignValidateResult ValidateFile(Stream stream)
        {
            try
            {
                return Validate(stream);
            }
            finally
            {
                stream.Close();
            }
        }

        protected virtual ESignValidateResult Validate(Stream stream)
        {
            // Runs before the container is read; a failed check throws out of this method.
            Licence.CheckLicence(Licence.LicenceModules.Validation);
            ESignValidateResult signValidateResult = null;
            try
            {
                // verifyAll checks every signature in the container and returns them as one
                // result.
                ContainerValidationResult containerValidationResult = SignatureFactory.readContainer(stream, _context).verifyAll();
                signValidateResult = new ESignValidateResult(containerValidationResult);
            }
            finally
            {
                // Validate closes the stream itself. The overloads that also close it are fine,
                // because closing a stream twice is allowed.
                stream.Close();
            }
            return signValidateResult;
        }
    }

    public class ESignValidateResult
    {
        ContainerValidationResult validationResult;
        protected IEnumerable<SignatureValidationInfo> listResult;
        public ESignValidateResult() { }
        public ESignValidateResult(ContainerValidationResult containerValidationResult)
        {
            validationResult = containerValidationResult;
            // The dictionary key is the signature and the value is its result. Select is deferred,
            // so each enumeration builds new SignatureValidationInfo objects, and values cached or
            // set on one pass are not kept for the next.
            listResult = validationResult.getSignatureValidationResults()?.Select(x => new SignatureValidationInfo(x.Value, x.Key));
        }

        /// <summary>
        /// Merged results have no container result; IsValid judges them by their signatures' results.
        /// </summary>
        public ESignValidateResult(IEnumerable<ESignValidateResult> resulstForMerge)
        {
            // Deferred as well: each source's SignatureValidationResults is read only when this
            // sequence is enumerated.
            listResult = resulstForMerge.SelectMany(x => x.SignatureValidationResults);
        }

        public virtual IEnumerable<SignatureValidationInfo> SignatureValidationResults { get => listResult; internal set => listResult = value; }
        /// <summary>
        /// A container result type of 0 counts as valid, matching ValidationResultType.Valid.
        /// Merged results use All, so merging no signatures counts as valid.
        /// </summary>
        public virtual bool IsValid => validationResult != null ? validationResult.getResultType() == 0 : listResult.All(x => x.Result == SignatureValidationInfo.ValidationResultType.Valid);
    }

    public class SignatureValidationInfo
    {
        ExternalSignature signature;
        ExternalSignatureValidationResult signatureValidationResult;

        ValidationResultType? validationResultType;
        string message;
        Certificate certificate;
        public SignatureValidationInfo() { }
        public SignatureValidationInfo(ExternalSignatureValidationResult signatureValidationResult, ExternalSignature signature)
        {
            this.signatureValidationResult = signatureValidationResult;
            this.signature = signature;
        }

        public Certificate Certificate
        {
            get
            {
                // Built on first read and reused after that; this needs signatureValidationResult
                // to be set.
                if (certificate == null) certificate = new Certificate(signatureValidationResult.getCertificateStatusInfo().getCertificate());
                return certificate;
            }
            internal set => certificate = value;
        }

        /// <summary>
        /// Null when there is no signature; each enumeration wraps the timestamps again.
        /// </summary>
        public virtual IEnumerable<TimeStampInfo> TimeStamps => signature?.getAllTimestampInfos().Select(x => new TimeStampInfo(x));

        public DateTime? SigningTime => signature?.getSigningTime();

        public string SignatureAlgorithm => signature?.getSignatureAlg().getName();

        /// <summary>
        /// The library's short enum value is converted to int and then to SignatureTypes, so both
        /// enums must share their numbering.
        /// </summary>
        public SignatureTypes? SignatureType => signature?.getSignatureType() == null ? (SignatureTypes?)null : (SignatureTypes?)Convert.ToInt32((short)signature.getSignatureType());

        public string Name => signatureValidationResult?.getCheckMessage();

        /// <summary>
        /// The library text is cached on first read, and a set value replaces it.
        /// </summary>
        public string Message { get => message ?? (message = signatureValidationResult?.getCheckResult()); set => message = value; }


        public IEnumerable<ValidationResultDetail> Details => signatureValidationResult?.getDetails()?.Select(x => new ValidationResultDetail(x));

        /// <summary>
        /// Each enumeration calls verify() again on every counter-signature.
        /// </summary>
        public IEnumerable<SignatureValidationInfo> CounterSignatureValidationResults => signature?.getCounterSignatures()?.Select(x => new SignatureValidationInfo(x.verify(), x));

        /// <summary>
        /// Cached on first read; an assigned value overrides the library's result. The cast relies
        /// on the library using 0, 1 and 2 as below.
        /// </summary>
        public ValidationResultType Result { get => validationResultType ?? (validationResultType = (ValidationResultType)signatureValidationResult.getResultType()).Value; set => validationResultType = value; }

        public enum ValidationResultType
        {
            Valid = 0,
            Invalid = 1,
            Incomplete = 2,
        }
        /// <summary>
        /// Wraps one check inside a signature result; Result uses the same numeric mapping as the
        /// enum above.
        /// </summary>
        public class ValidationResultDetail
        {
            DetailType detail;
            internal ValidationResultDetail(DetailType detail)
            {
                this.detail = detail;
            }

            public string Name => detail.getCheckMessage();

            public string Message => detail.getCheckResult();

            public ValidationResultType Result => (ValidationResultType)detail.getResultType();
        }
    }
}
