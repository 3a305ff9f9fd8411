/*
 * Holds a PDF as a byte array and hands out PAdESSignature objects for its signature fields. A
 * signature's sign replaces the bytes through setPdf, so later reads and write see the signed PDF.
 */
using System.Collections.Generic;
using System.IO;
using iTextSharp.text.pdf;
using tr.gov.galrebex.renvevik.esya.api.asn.x509;

namespace tr.gov.galrebex.renvevik.esya.api.signature.impl
{
    /// <summary>
    /// A PDF with its signature fields (PAdES), read and signed with iTextSharp.LGPLv2.Core. Each
    /// new signature is an incremental update, so earlier signatures stay valid.
    /// </summary>
    internal class PAdESContainer : SignatureContainer
    {
        /// <summary>
        /// Each sign replaces this. Null means there is no PDF, which makes createSignature throw
        /// and getSignatures return an empty list.
        /// </summary>
        private byte[] mPdf;
        private readonly Context mContext;

        internal PAdESContainer(byte[] aPdf, Context aContext)
        {
            mPdf = aPdf;
            mContext = aContext;
        }

        internal byte[] getPdf()
        {
            return mPdf;
        }

        internal void setPdf(byte[] aPdf)
        {
            mPdf = aPdf;
        }

        internal Context getContext()
        {
            return mContext;
        }

        public Signature createSignature(ECertificate aCert)
        {
            if (mPdf == null)
                throw new SignatureException();
            return new PAdESSignature(this, null, aCert);
        }

        public List<Signature> getSignatures()
        {
            List<Signature> signatures = new List<Signature>();
            if (mPdf == null)
                return signatures;
            // The PDF is parsed again on each call, and each field becomes a signature known only
            // by its name.
            PdfReader reader = new PdfReader(mPdf);
            foreach (string name in reader.AcroFields.GetSignatureNames())
                signatures.Add(new PAdESSignature(this, name, null));
            reader.Close();
            return signatures;
        }

        public ContainerValidationResult verifyAll()
        {
            return new ContainerResult(getSignatures());
        }

        public void write(Stream aStream)
        {
            // Writes the current bytes, which include every signature added so far.
            aStream.Write(mPdf, 0, mPdf.Length);
        }
    }
}
