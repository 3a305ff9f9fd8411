/*
 * Treats one PDF signature field as a signature. sign runs iText's external-container signing,
 * where the inner CadesContainer builds a CAdES signature over the bytes iText hands over, and
 * then records the new field's name. Every other read goes through cades(), which rebuilds the
 * signed bytes from /ByteRange, parses /Contents as a BaseSignedData and caches the resulting
 * CAdESSignature. verify first checks the shape of the byte range. Before sign the field name is
 * null, and only the certificate and signing time are held.
 */
using System;
using System.Collections.Generic;
using System.IO;
using iTextSharp.text.pdf;
using iTextSharp.text.pdf.security;
using Org.BouncyCastle.Asn1;
using tr.gov.galrebex.renvevik.esya.api.asn.x509;
using tr.gov.galrebex.renvevik.esya.api.cmssignature;
using tr.gov.galrebex.renvevik.esya.api.cmssignature.signature;
using tr.gov.galrebex.renvevik.esya.api.common.crypto;
using tr.gov.galrebex.renvevik.esya.api.crypto.alg;
using tr.gov.galrebex.renvevik.esya.api.signature.attribute;

namespace tr.gov.galrebex.renvevik.esya.api.signature.impl
{
    /// <summary>
    /// One signature field of a PDF. Its /Contents is a detached CAdES signature (ETSI.CAdES.detached)
    /// over the bytes of its /ByteRange, which is read and checked as a CAdES signature.
    /// </summary>
    internal class PAdESSignature : Signature
    {
        /// <summary>Room reserved for the CMS in /Contents (bytes).</summary>
        private const int CONTENTS_SIZE = 16384;

        private readonly PAdESContainer mContainer;
        /// <summary>
        /// Null until sign for a new signature; for a signature read from the PDF, it is set from
        /// the start.
        /// </summary>
        private string mFieldName;
        private readonly ECertificate mCert;
        private DateTime? mSigningTime;
        /// <summary>
        /// Set on first use by cades(), so the field's CMS is parsed only once.
        /// </summary>
        private CAdESSignature mCades;

        internal PAdESSignature(PAdESContainer aContainer, string aFieldName, ECertificate aCert)
        {
            mContainer = aContainer;
            mFieldName = aFieldName;
            mCert = aCert;
        }

        public void setSigningTime(DateTime aTime)
        {
            mSigningTime = aTime;
        }

        /// <summary>Adds an invisible signature field to the PDF and signs its byte range.</summary>
        public void sign(BaseSigner aSigner)
        {
            PdfReader reader = new PdfReader(mContainer.getPdf());
            MemoryStream output = new MemoryStream();
            // The last argument turns on append mode, so the new revision is added after the
            // existing bytes.
            PdfStamper stamper = PdfStamper.CreateSignature(reader, output, '\0', null, true);
            PdfSignatureAppearance appearance = stamper.SignatureAppearance;
            // setSigningTime must be called before sign for the time to reach both the signing
            // dictionary and the CMS.
            if (mSigningTime.HasValue)
                appearance.SignDate = mSigningTime.Value;
            // iText reserves CONTENTS_SIZE bytes for /Contents, calls CadesContainer.Sign with the
            // range data, and writes the returned CMS into that space.
            MakeSignature.SignExternalContainer(appearance, new CadesContainer(this, aSigner), CONTENTS_SIZE);
            mContainer.setPdf(output.ToArray());
            // The new field is taken to be the last name the reader lists.
            List<string> names = new List<string>(new PdfReader(mContainer.getPdf()).AcroFields.GetSignatureNames());
            mFieldName = names[names.Count - 1];
        }

        public void upgrade(SignatureType aType)
        {
            cades().upgrade(aType);
        }

        /// <summary>The byte range must start the file and leave out only /Contents; then the CAdES checks.</summary>
        public SignatureValidationResult verify()
        {
            long[] range = byteRange();
            byte[] pdf = mContainer.getPdf();
            PdfDictionary dictionary = new PdfReader(pdf).AcroFields.GetSignatureDictionary(mFieldName);
            // The gap between the two ranges must be exactly the hex-written /Contents with its
            // two angle brackets; with 16384 bytes in /Contents, range[2] - range[1] must be
            // 32770.
            if (range.Length != 4 || range[0] != 0 || range[2] + range[3] > pdf.Length
                || range[2] - range[1] != dictionary.GetAsString(PdfName.Contents).GetOriginalBytes().Length * 2 + 2)
            {
                List<ValidationResultDetail> details = new List<ValidationResultDetail> { new ResultDetail("İmza", "/ByteRange belgeyi kapsamıyor", ResultType.INVALID) };
                // There is no certificate status, because the CMS is never read on this path.
                return new SignatureResult(mFieldName, details, null);
            }
            return cades().verify();
        }

        public List<Signature> getCounterSignatures()
        {
            return cades().getCounterSignatures();
        }

        public List<TimestampInfo> getAllTimestampInfos()
        {
            return cades().getAllTimestampInfos();
        }

        public DateTime? getSigningTime()
        {
            // Before sign, this returns the time given to setSigningTime.
            return mFieldName == null ? mSigningTime : cades().getSigningTime();
        }

        public SignatureAlg getSignatureAlg()
        {
            return cades().getSignatureAlg();
        }

        public SignatureType getSignatureType()
        {
            // A signature that is not yet made counts as BES.
            return mFieldName == null ? SignatureType.ES_BES : cades().getSignatureType();
        }

        private long[] byteRange()
        {
            PdfReader reader = new PdfReader(mContainer.getPdf());
            long[] range = reader.AcroFields.GetSignatureDictionary(mFieldName).GetAsArray(PdfName.Byterange).AsLongArray();
            reader.Close();
            return range;
        }

        /// <summary>The CMS of /Contents as a CAdES signature over the byte range.</summary>
        private CAdESSignature cades()
        {
            if (mCades != null)
                return mCades;
            // A signature that was never signed has no CMS to read.
            if (mFieldName == null)
                throw new SignatureException();
            PdfReader reader = new PdfReader(mContainer.getPdf());
            byte[] contents = reader.AcroFields.GetSignatureDictionary(mFieldName).GetAsString(PdfName.Contents).GetOriginalBytes();
            reader.Close();
            // /Contents is padded with zeros after the CMS.
            byte[] cms = new Asn1InputStream(contents).ReadObject().GetEncoded();
            long[] range = byteRange();
            MemoryStream signed = new MemoryStream();
            // The bytes from offset 0 up to range[1], followed by range[3] bytes starting at
            // range[2], are the bytes the CMS was made over.
            signed.Write(mContainer.getPdf(), 0, (int)range[1]);
            signed.Write(mContainer.getPdf(), (int)range[2], (int)range[3]);
            // A fresh context with the same config carries these bytes as data, so the CAdES
            // checks digest them instead of any encapsulated content.
            Context context = new Context();
            context.setConfig(mContainer.getContext().getConfig());
            context.setData(new SignableBytes(signed.ToArray(), mFieldName, "application/pdf"));
            CAdESContainer container = new CAdESContainer(new BaseSignedData(cms), context);
            // Only the first signer of the CMS is used.
            mCades = (CAdESSignature)container.getSignatures()[0];
            return mCades;
        }

        /// <summary>Makes the CMS for the byte range that iText hands over.</summary>
        private class CadesContainer : IExternalSignatureContainer
        {
            private readonly PAdESSignature mSignature;
            private readonly BaseSigner mSigner;

            internal CadesContainer(PAdESSignature aSignature, BaseSigner aSigner)
            {
                mSignature = aSignature;
                mSigner = aSigner;
            }

            public void ModifySigningDictionary(PdfDictionary aSigningDictionary)
            {
                // Marks the field's signature as detached CAdES under the Adobe default handler.
                aSigningDictionary.Put(PdfName.Filter, PdfName.AdobePpklite);
                aSigningDictionary.Put(PdfName.Subfilter, PdfName.EtsiCadesDetached);
            }

            public byte[] Sign(Stream aData)
            {
                // The port's range stream ends with -1 (Java style), which CopyTo does not take.
                MemoryStream data = new MemoryStream();
                byte[] buffer = new byte[8192];
                int n;
                while ((n = aData.Read(buffer, 0, buffer.Length)) > 0)
                    data.Write(buffer, 0, n);
                // The range data goes into a new CAdES container's context, so CAdESSignature.sign
                // passes it as external content and the CMS is made over these bytes.
                Context context = new Context();
                context.setConfig(mSignature.mContainer.getContext().getConfig());
                context.setData(new SignableBytes(data.ToArray(), null, "application/pdf"));
                CAdESContainer container = new CAdESContainer(context);
                Signature signature = container.createSignature(mSignature.mCert);
                if (mSignature.mSigningTime.HasValue)
                    signature.setSigningTime(mSignature.mSigningTime.Value);
                signature.sign(mSigner);
                MemoryStream cms = new MemoryStream();
                // The encoded SignedData is what iText writes into /Contents.
                container.write(cms);
                return cms.ToArray();
            }
        }
    }
}
