/*
 * Chooses digest and signature algorithm names for a certificate from its public-key OID. EC keys
 * get SHA-256 below 384 key bits and SHA-384 from 384 up, so a 521-bit key also gets SHA-384,
 * whatever was requested. RSA keys keep a requested SHA-2 digest after normalisation. Any other
 * key type falls back to SHA-256 and to RSA with SHA-256. GetSignatureAlgorithm reuses
 * GetDigestAlgorithm for EC keys, and the EC key size comes from a chain of fallbacks that ends at
 * 256.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using tr.gov.galrebex.renvevik.esya.api.common.crypto;
using tr.gov.galrebex.renvevik.esya.api.crypto.alg;

namespace ESigner
{
    public static class SignatureAlgorithmPicker
    {
        private const string OidRsa = "1.2.840.113549.1.1.1"; // rsaEncryption (PKCS#1)
        private const string OidEc = "1.2.840.10045.2.1";     // idEcPublicKey

        public static string GetDigestAlgorithm(X509Certificate2 cert, string requested)
        {
            if (cert == null) throw new ArgumentNullException("cert");

            if (IsEc(cert))
            {
                var bits = GetEcKeyBits(cert);
                if (bits < 384)
                    return "SHA-256";
                else
                    return "SHA-384";
            }
            else if (IsRsa(cert))
            {
                // SHA-1 survives normalisation but is not in this list, so it falls back to
                // SHA-256.
                var d = NormalizeDigest(requested);
                if (d == "SHA-224" || d == "SHA-256" || d == "SHA-384" || d == "SHA-512")
                    return d;

                return "SHA-256";
            }

            return "SHA-256";
        }

        public static string GetSignatureAlgorithm(X509Certificate2 cert, string digest)
        {
            if (cert == null) throw new ArgumentNullException("cert");

            if (IsEc(cert))
            {
                digest = GetDigestAlgorithm(cert, digest);
                if (digest == "SHA-384")
                    return Algorithms.SIGNATURE_ECDSA_SHA384;
                else
                    return Algorithms.SIGNATURE_ECDSA_SHA256;
            }

            if (IsRsa(cert))
            {
                // The digest is compared exactly as passed, without NormalizeDigest, so "SHA384"
                // or "sha-384" select RSA with SHA-256. Only the hyphenated upper-case form that
                // GetDigestAlgorithm returns picks the other algorithms.
                if (digest == "SHA-224")
                    return Algorithms.SIGNATURE_RSA_SHA224;
                else if (digest == "SHA-384")
                    return Algorithms.SIGNATURE_RSA_SHA384;
                else if (digest == "SHA-512")
                    return Algorithms.SIGNATURE_RSA_SHA512;
                else
                    return Algorithms.SIGNATURE_RSA_SHA256;
            }

            return Algorithms.SIGNATURE_RSA_SHA256;
        }

        private static bool IsRsa(X509Certificate2 cert)
        {
            return cert != null
                   && cert.PublicKey != null
                   && cert.PublicKey.Oid != null
                   && cert.PublicKey.Oid.Value == OidRsa;
        }
        private static bool IsEc(X509Certificate2 cert)
        {
            return cert != null
                   && cert.PublicKey != null
                   && cert.PublicKey.Oid != null
                   && cert.PublicKey.Oid.Value == OidEc;
        }

        // Anahtar boyunu cıkarır
        private static int GetEcKeyBits(X509Certificate2 cert)
        {
            // Public key key boyut
            try
            {
                // Three sources are tried in turn, each in its own try so that any exception moves
                // on to the next. They are the key object's KeySize, then the curve named in the
                // parameters string, then the curve OID decoded from the raw parameters. If none
                // gives a positive size, 256 is assumed.
                System.Security.Cryptography.AsymmetricAlgorithm algo =
                    (cert.PublicKey != null) ? cert.PublicKey.Key : null;
                if (algo != null)
                {
                    int size = algo.KeySize;
                    if (size > 0)
                        return size;
                }
            }
            catch { }

            // Parametre oid'sinden cozme  (ör. "ECC (Named Curve secp256r1 (1.2.840.10045.3.1.7))")
            try
            {
                int bits = MapCurveToBits(cert.GetKeyAlgorithmParametersString());
                if (bits > 0) return bits;
            }
            catch { }

            // EncodedParameters -> OID byte[] cozümle
            try
            {
                var der = cert.PublicKey.EncodedParameters.RawData;
                var oid = DecodeDerOid(der); // "1.2.840.10045.3.1.7"
                int bits = MapCurveToBits(oid);
                if (bits > 0) return bits;
            }
            catch { }

            // varsayılan olarak 256
            return 256;
        }

        /// <summary>
        /// Matches known curve names and dotted OIDs as substrings after trimming and lower-casing,
        /// so a longer descriptive string still matches. An unknown curve returns 0, which makes
        /// the caller try its next source.
        /// </summary>
        private static int MapCurveToBits(string s)
        {
            if (string.IsNullOrEmpty(s)) return 0;
            s = s.Trim().ToLowerInvariant();

            // isim tabanlı
            if (s.Contains("secp256r1") || s.Contains("prime256v1")) return 256;
            if (s.Contains("secp384r1")) return 384;
            if (s.Contains("secp521r1")) return 521;

            // oid tabanlı
            if (s.Contains("1.2.840.10045.3.1.7")) return 256; // P-256
            if (s.Contains("1.3.132.0.34")) return 384; // P-384
            if (s.Contains("1.3.132.0.35")) return 521; // P-521

            return 0;
        }

        // DER Oid
        private static string DecodeDerOid(byte[] der)
        {
            // Expects tag 0x06, then one length byte, then the content. For 06 08 2A 86 48 CE 3D
            // 03 01 07: 0x2A (42) gives 1.2, 86 48 gives 6*128+72 = 840, CE 3D gives 78*128+61 =
            // 10045, then 3, 1 and 7 follow, yielding 1.2.840.10045.3.1.7.
            if (der == null || der.Length < 3) return null;
            int i = 0;
            if (der[i++] != 0x06) return null;     // OBJECT IDENTIFIER
            int len = der[i++];
            if (len > der.Length - i) return null;

            int end = i + len;
            if (i >= end) return null;

            byte first = der[i++];
            int a = first / 40;
            int b = first % 40;
            var sb = new System.Text.StringBuilder();
            sb.Append(a).Append('.').Append(b);

            long val = 0;
            while (i < end)
            {
                byte x = der[i++];
                // Each later component is base-128, with the high bit set on every byte except its
                // last; low seven bits are shifted in until a byte without 0x80 closes the value.
                val = (val << 7) | (x & 0x7F);
                if ((x & 0x80) == 0)
                {
                    sb.Append('.').Append(val);
                    val = 0;
                }
            }
            return sb.ToString();
        }

        private static string NormalizeDigest(string s)
        {
            // Null or blank input means SHA-256. The checks run 512, 384, 224, 256 in that order.
            // So "sha256WithRSA" becomes "SHA256RSA" and maps to SHA-256, while a string holding
            // both 512 and 256 maps to SHA-512.
            if (string.IsNullOrWhiteSpace(s)) return "SHA-256";
            s = s.Trim().ToUpperInvariant().Replace("_", "-").Replace("WITH", "");
            if (s.IndexOf("512", StringComparison.Ordinal) >= 0) return "SHA-512";
            if (s.IndexOf("384", StringComparison.Ordinal) >= 0) return "SHA-384";
            if (s.IndexOf("224", StringComparison.Ordinal) >= 0) return "SHA-224";
            if (s.IndexOf("256", StringComparison.Ordinal) >= 0) return "SHA-256";
            if (s.IndexOf("SHA-1", StringComparison.Ordinal) >= 0 || s.IndexOf("SHA1", StringComparison.Ordinal) >= 0) return "SHA-1";
            return "SHA-256";
        }
    }

}
