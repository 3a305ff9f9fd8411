using Org.BouncyCastle.X509;
using System;
using System.Collections.Generic;
using System.IO;
using tr.gov.galrebex.renvevik.esya.api.certificate.validation.ocsp;
using tr.gov.galrebex.renvevik.esya.api.certificate.validation.policy;
using tr.gov.galrebex.renvevik.esya.api.cmssignature;
using tr.gov.galrebex.renvevik.esya.api.cmssignature.attribute;
using tr.gov.galrebex.renvevik.esya.api.cmssignature.signature;
using tr.gov.galrebex.renvevik.esya.api.common.crypto;
using tr.gov.galrebex.renvevik.esya.api.crypto.alg;
using tr.gov.galrebex.renvevik.esya.api.infra.certstore;
using tr.gov.galrebex.renvevik.esya.api.infra.tsclient;
using tr.gov.galrebex.renvevik.esya.api.signature;
using tr.gov.galrebex.renvevik.esya.api.signature.config;
using tr.gov.galrebex.renvevik.esya.api.smartcard.pkcs11;
using tr.gov.galrebex.renvevik.esya.api.smartcard.pkcs11.obj;
using tr.gov.galrebex.renvevik.esya.api.smartcard.pkcs11.type.type;

namespace TalleZo
{
    /// <summary>
    /// Bu clas Elektronik imza ile CMS, CAdES-BES imza atma işlemlerinde basitlik sağlamak amaçlanmış geliştirilmiştir.
    /// Geliştirilirken karmaşık elektronik imza yapısı basitleştirilmiştir.
    /// Lib içerisinde elektronik imza işlemlerinde kullanılabilen tüm işlemler bulunmakta.
    /// Bu class sadece CMS, CAdES-BES imzalar için kullanılabilir.
    /// </summary>
    public static class EasySigner
    {
        #region Helper
        /// <summary>
        /// Rejects both null and empty strings, so an empty PIN or certificate number fails with
        /// ArgumentNullException rather than reaching the card.
        /// </summary>
        private static void NullCheck(string param, string name)
        {
            if (string.IsNullOrEmpty(param))
                throw new ArgumentNullException(name);
        }

        /// <summary>
        /// Object overload; only null is rejected, so an empty stream or a zero-length digest array
        /// passes through.
        /// </summary>
        private static void NullCheck(object param, string name)
        {
            if (param == null)
                throw new ArgumentNullException(name);
        }

        /// <summary>
        /// Every facade call builds a fresh ESigner with default policy; certificate validation
        /// before signing is switched off here and again inside ESigner.Sign.
        /// </summary>
        private static ESigner CreateSigner(Content content, ESignParams.TimestampSettings timestampSettings, DigestAlgorithms digestAlgorithm)
        {
            // The ESigner constructor runs the licence check, so every public signing call below
            // throws LicenceException before any card access if no valid licence is set.
            ESignParams signatureParams = new ESignParams(new SignerPolicy());
            signatureParams.ValidateCertificateBeforeSigning = false;
            // A null timestampSettings is passed on as is.
            signatureParams.TimeStampServerInfo = timestampSettings;
            return new ESigner(content, signatureParams, digestAlgorithm);
        }
        #endregion

        /// <summary>
        /// Lists card readers, or HSM slots when isHsm is true.
        /// </summary>
        public static IEnumerable<Terminal> GetTerminals(bool isHsm = false)
        {
            return Terminal.GetTerminals(isHsm);
        }

        /// <summary>
        /// Throws if no terminal exists at terminalIndex, because the lookup result is dereferenced
        /// directly.
        /// </summary>
        public static IEnumerable<Certificate> GetCertificates(long terminalIndex, bool isHsm = false)
        {
            return Terminal.GetTerminalByIndex(terminalIndex, isHsm).SignatureCertificates;
        }

        /// <summary>
        /// Convenience wrappers that validate arguments, build an ESigner and sign on the smart
        /// card in one call, opening and closing the card session each time.
        /// </summary>
        public static class CAdES
        {
            /// <param name="content">İmzalanacak bilgi</param>
            /// <param name="terminal">Akılı kart okuyucuya ait slot indis numarası</param>
            /// <param name="certificateNumber">Sertifika seri numarası</param>
            /// <param name="pin">Kartı kullanabilmek için gereken şifre</param>
            /// <param name="includeContent">İmzalanacak bilgi paketin içine ekleyip atılsın mı?</param>
            /// <param name="signatureType">CAdES imza formatı, Default BES</param>
            /// <param name="timestampSettings">Zaman damgası formatı, Default null</param>
            /// <param name="digestAlgorithm">İmza algoritması, Default SHA256</param>
            /// <returns>Atılmış imzayı geri döner</returns>
            /// <exception cref="ArgumentNullException"></exception>
            /// <exception cref="ArgumentException"></exception>
            public static byte[] Sign(Stream content, int terminal, string certificateNumber, string pin, bool includeContent, ESignatureTypes signatureType = ESignatureTypes.TYPE_BES, ESignParams.TimestampSettings timestampSettings = null, DigestAlgorithms digestAlgorithm = DigestAlgorithms.SHA256)
            {
                // Argument checks come before CreateSigner so that bad input is reported without
                // touching the licence or the card.
                NullCheck(content, nameof(content));
                NullCheck(certificateNumber, nameof(certificateNumber));
                NullCheck(pin, nameof(pin));

                ESigner eSigner = CreateSigner(Content.ContentFromStream(content), timestampSettings, digestAlgorithm);
                // The terminal int widens to the long index used by ESigner.
                return eSigner.Sign(pin, terminal, certificateNumber, includeContent, signatureType);
            }
            /// <summary>
            /// Seri imza atar; yeni imza, verilen imzalı içerikteki son imzanın üzerine karşı imza olarak eklenir.
            /// </summary>
            /// <param name="content">İmzalanacak bilgi</param>
            /// <param name="terminal">Akılı kart okuyucuya ait slot indis numarası</param>
            /// <param name="certificateNumber">Sertifika seri numarası</param>
            /// <param name="pin">Kartı kullanabilmek için gereken şifre</param>
            /// <param name="includeContent">İmzalanacak bilgi paketin içine ekleyip atılsın mı?</param>
            /// <param name="signatureType">CAdES imza formatı, Default BES</param>
            /// <param name="timestampSettings">Zaman damgası formatı, Default null</param>
            /// <param name="digestAlgorithm">İmza algoritması, Default SHA256</param>
            /// <returns>Atılmış imzayı geri döner</returns>
            /// <exception cref="ArgumentNullException"></exception>
            /// <exception cref="ArgumentException"></exception>
            public static byte[] SignSerial(Stream content, int terminal, string certificateNumber, string pin, bool includeContent, ESignatureTypes signatureType = ESignatureTypes.TYPE_BES, ESignParams.TimestampSettings timestampSettings = null, DigestAlgorithms digestAlgorithm = DigestAlgorithms.SHA256)
            {
                // The content must already be signed data; the counter signature goes on the last
                // signer, and unsigned input raises NotSignedDataException.
                NullCheck(content, nameof(content));
                NullCheck(certificateNumber, nameof(certificateNumber));
                NullCheck(pin, nameof(pin));

                ESigner eSigner = CreateSigner(Content.ContentFromStream(content), timestampSettings, digestAlgorithm);
                // includeContent is accepted but not forwarded; the existing signed data keeps its
                // own content setting.
                return eSigner.SignSerial(pin, terminal, certificateNumber, signatureType);
            }
            /// <param name="content">İmzalanacak bilgi</param>
            /// <param name="terminal">Akılı kart okuyucuya ait slot indis numarası</param>
            /// <param name="certificateNumber">Sertifika seri numarası</param>
            /// <param name="pin">Kartı kullanabilmek için gereken şifre</param>
            /// <param name="includeContent">İmzalanacak bilgi paketin içine ekleyip atılsın mı?</param>
            /// <param name="signatureType">CAdES imza formatı, Default BES</param>
            /// <param name="timestampSettings">Zaman damgası formatı, Default null</param>
            /// <param name="digestAlgorithm">İmza algoritması, Default SHA256</param>
            /// <returns>Atılmış imzayı geri döner</returns>
            /// <exception cref="ArgumentNullException"></exception>
            /// <exception cref="ArgumentException"></exception>
            public static byte[] SignParallel(Stream content, int terminal, string certificateNumber, string pin, bool includeContent, ESignatureTypes signatureType = ESignatureTypes.TYPE_BES, ESignParams.TimestampSettings timestampSettings = null, DigestAlgorithms digestAlgorithm = DigestAlgorithms.SHA256)
            {
                // Content must be existing signed data; the new signer is added next to the ones
                // already there.
                NullCheck(content, nameof(content));
                NullCheck(certificateNumber, nameof(certificateNumber));
                NullCheck(pin, nameof(pin));

                ESigner eSigner = CreateSigner(Content.ContentFromStream(content), timestampSettings, digestAlgorithm);
                // includeContent is not forwarded here either.
                return eSigner.SignParallel(pin, terminal, certificateNumber, signatureType);
            }
            /// <param name="digest">İmzalanacak bilgi</param>
            /// <param name="terminal">Akılı kart okuyucuya ait slot indis numarası</param>
            /// <param name="certificateNumber">Sertifika seri numarası</param>
            /// <param name="pin">Kartı kullanabilmek için gereken şifre</param>
            /// <param name="signatureType">CAdES imza formatı, Default BES</param>
            /// <param name="timestampSettings">Zaman damgası formatı, Default null</param>
            /// <param name="digestAlgorithm">İmza algoritması, Default SHA256</param>
            /// <returns>Atılmış imzayı geri döner</returns>
            /// <exception cref="ArgumentNullException"></exception>
            /// <exception cref="ArgumentException"></exception>
            public static byte[] SignDigest(byte[] digest, int terminal, string certificateNumber, string pin, ESignatureTypes signatureType = ESignatureTypes.TYPE_BES, ESignParams.TimestampSettings timestampSettings = null, DigestAlgorithms digestAlgorithm = DigestAlgorithms.SHA256)
            {
                // Only the null check applies; a digest of the wrong length for digestAlgorithm is
                // not rejected here.
                NullCheck(digest, nameof(digest));
                NullCheck(certificateNumber, nameof(certificateNumber));
                NullCheck(pin, nameof(pin));

                ESigner eSigner = CreateSigner(Content.ContentFromDigest(digest), timestampSettings, digestAlgorithm);
                // The content is always detached, since the signed object is only a digest.
                return eSigner.Sign(pin, terminal, certificateNumber, false, signatureType);
            }
        }
    }
}
