// Stands in for iText 5's iTextSharp.text.pdf.security.LtvVerification and PdfStamper.LtvVerification:
// gathers OCSP answers, CRLs and certificates for signatures and writes them into the document
// security store (/DSS with /VRI) of the stamper's incremental update.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Utilities.Encoders;
using Org.BouncyCastle.X509;

namespace iTextSharp.text.pdf.security
{
    public class LtvVerification
    {
        public enum Level { OCSP, CRL, OCSP_CRL, OCSP_OPTIONAL_CRL }

        public enum CertificateOption { SIGNING_CERTIFICATE, WHOLE_CHAIN }

        public enum CertificateInclusion { YES, NO }

        private static readonly ConditionalWeakTable<PdfStamper, LtvVerification> sOfStamper = new ConditionalWeakTable<PdfStamper, LtvVerification>();

        private readonly PdfStamper mStamper;
        /// <summary>Validation data per signature, under the upper-case hex SHA-1 of its /Contents (the VRI key).</summary>
        private readonly Dictionary<string, ValidationData> mValidated = new Dictionary<string, ValidationData>();

        private class ValidationData
        {
            public readonly List<byte[]> Crls = new List<byte[]>();
            public readonly List<byte[]> Ocsps = new List<byte[]>();
            public readonly List<byte[]> Certs = new List<byte[]>();
        }

        /// <summary>The one LtvVerification of a stamper (iText 5's PdfStamper.LtvVerification).</summary>
        internal static LtvVerification Of(PdfStamper stamper)
        {
            return sOfStamper.GetValue(stamper, s => new LtvVerification(s));
        }

        private LtvVerification(PdfStamper stamper)
        {
            mStamper = stamper;
        }

        /// <summary>
        /// Gathers the data for signature signatureName: for the signing certificate or every
        /// certificate of its chain below the root, an OCSP answer and/or CRLs as the level says.
        /// True when something was found.
        /// </summary>
        public bool AddVerification(string signatureName, OcspClientBouncyCastle ocsp, ICrlClient crl,
            CertificateOption certOption, Level level, CertificateInclusion certInclude)
        {
            PdfPkcs7 pk = mStamper.AcroFields.VerifySignature(signatureName);
            X509Certificate[] chain = pk.SignCertificateChain;
            ValidationData vd = new ValidationData();
            for (int i = 0; i < chain.Length; i++)
            {
                X509Certificate cert = chain[i];
                X509Certificate issuer = i + 1 < chain.Length ? chain[i + 1] : null;
                if (issuer == null && cert.IssuerDN.Equivalent(cert.SubjectDN))
                    break;
                byte[] ocspAnswer = null;
                if (ocsp != null && issuer != null && level != Level.CRL)
                {
                    ocspAnswer = ocsp.GetEncoded(cert, issuer, null);
                    if (ocspAnswer != null)
                        vd.Ocsps.Add(ocspAnswer);
                }
                if (crl != null && (level == Level.CRL || level == Level.OCSP_CRL || (level == Level.OCSP_OPTIONAL_CRL && ocspAnswer == null)))
                {
                    ICollection<byte[]> crls = crl.GetEncoded(cert, null);
                    if (crls != null)
                        vd.Crls.AddRange(crls.Where(c => !vd.Crls.Any(o => o.SequenceEqual(c))));
                }
                if (certInclude == CertificateInclusion.YES)
                    vd.Certs.Add(cert.GetEncoded());
                if (certOption == CertificateOption.SIGNING_CERTIFICATE)
                    break;
            }
            if (vd.Crls.Count == 0 && vd.Ocsps.Count == 0)
                return false;
            byte[] contents = mStamper.AcroFields.GetSignatureDictionary(signatureName).GetAsString(PdfName.Contents).GetOriginalBytes();
            mValidated[Hex.ToHexString(DigestUtilities.CalculateDigest("SHA1", contents)).ToUpperInvariant()] = vd;
            return true;
        }

        /// <summary>Writes the gathered data as /DSS of the catalog (its /VRI keyed by signature) in this update.</summary>
        public void Merge()
        {
            if (mValidated.Count == 0)
                return;
            PdfWriter writer = mStamper.Writer;
            PdfArray ocsps = new PdfArray();
            PdfArray crls = new PdfArray();
            PdfArray certs = new PdfArray();
            PdfDictionary vri = new PdfDictionary();
            foreach (KeyValuePair<string, ValidationData> entry in mValidated)
            {
                PdfDictionary one = new PdfDictionary();
                if (entry.Value.Ocsps.Count > 0)
                    one.Put(new PdfName("OCSP"), streams(writer, entry.Value.Ocsps, ocsps));
                if (entry.Value.Crls.Count > 0)
                    one.Put(new PdfName("CRL"), streams(writer, entry.Value.Crls, crls));
                if (entry.Value.Certs.Count > 0)
                    one.Put(new PdfName("Cert"), streams(writer, entry.Value.Certs, certs));
                vri.Put(new PdfName(entry.Key), writer.AddToBody(one, false).IndirectReference);
            }
            PdfDictionary dss = new PdfDictionary();
            dss.Put(new PdfName("VRI"), writer.AddToBody(vri, false).IndirectReference);
            if (ocsps.Size > 0)
                dss.Put(new PdfName("OCSPs"), writer.AddToBody(ocsps, false).IndirectReference);
            if (crls.Size > 0)
                dss.Put(new PdfName("CRLs"), writer.AddToBody(crls, false).IndirectReference);
            if (certs.Size > 0)
                dss.Put(new PdfName("Certs"), writer.AddToBody(certs, false).IndirectReference);
            PdfDictionary catalog = mStamper.Reader.Catalog;
            catalog.Put(new PdfName("DSS"), writer.AddToBody(dss, false).IndirectReference);
            // In append mode only objects marked as used are written again; the port keeps MarkUsed internal.
            typeof(PdfStamperImp).GetMethod("MarkUsed", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { typeof(PdfObject) }, null)
                .Invoke(writer, new object[] { catalog });
        }

        /// <summary>Each item as a compressed stream; the references go into the signature's array and the store's.</summary>
        private static PdfArray streams(PdfWriter writer, List<byte[]> items, PdfArray all)
        {
            PdfArray refs = new PdfArray();
            foreach (byte[] item in items)
            {
                PdfStream stream = new PdfStream(item);
                stream.FlateCompress();
                PdfIndirectReference reference = writer.AddToBody(stream, false).IndirectReference;
                refs.Add(reference);
                all.Add(reference);
            }
            return refs;
        }
    }

    public static class PdfStamperLtvExtensions
    {
        extension(PdfStamper stamper)
        {
            public LtvVerification LtvVerification => LtvVerification.Of(stamper);
        }
    }
}
