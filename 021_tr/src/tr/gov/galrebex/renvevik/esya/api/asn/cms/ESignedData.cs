/*
 * Wraps a generated SignedData and edits it in place: the content info is swapped by reference and
 * signer infos are appended by growing the array, so getEncoded reflects each change. Certificates
 * are read out by filtering the certificate choices down to X.509 certificates.
 */
using System.Collections.Generic;
using tr.gov.galrebex.renvevik.esya.api.asn.x509;
using Certificate = tr.gov.galrebex.renvevik.esya.asn.x509.Certificate;
using CertificateChoices = tr.gov.galrebex.renvevik.esya.asn.cms.CertificateChoices;
using SignedData = tr.gov.galrebex.renvevik.esya.asn.cms.SignedData;
using SignerInfo = tr.gov.galrebex.renvevik.esya.asn.cms.SignerInfo;
using SignerInfos = tr.gov.galrebex.renvevik.esya.asn.cms.SignerInfos;

namespace tr.gov.galrebex.renvevik.esya.api.asn.cms
{
    /// <summary>
    /// CMS SignedData over the generated SignedData; changes made through it show in getEncoded.
    /// </summary>
    public class ESignedData
    {
        private readonly SignedData mSignedData;

        public ESignedData(SignedData aSignedData)
        {
            mSignedData = aSignedData;
        }

        public ESignedData(byte[] aEncoded)
            : this(AsnCoder.decode(new SignedData(), aEncoded))
        { }

        public SignedData getObject()
        {
            return mSignedData;
        }

        public EEncapsulatedContentInfo getEncapsulatedContentInfo()
        {
            // A new wrapper is made on each call, but around the same generated object, so changes
            // made through it reach this SignedData.
            return new EEncapsulatedContentInfo(mSignedData.encapContentInfo);
        }

        public void setEncapsulatedContentInfo(EEncapsulatedContentInfo aInfo)
        {
            mSignedData.encapContentInfo = aInfo.getObject();
        }

        /// <summary>
        /// The X.509 certificates of the certificates field (other certificate kinds are skipped).
        /// </summary>
        public List<ECertificate> getCertificates()
        {
            List<ECertificate> certificates = new List<ECertificate>();
            // An absent certificates field, or one with no element array, gives an empty list
            // rather than null.
            if (mSignedData.certificates == null || mSignedData.certificates.elements == null)
                return certificates;
            foreach (CertificateChoices choice in mSignedData.certificates.elements)
            {
                Certificate certificate = choice.GetElement() as Certificate;
                if (certificate != null)
                    certificates.Add(new ECertificate(AsnCoder.encode(certificate)));
            }
            return certificates;
        }

        /// <summary>
        /// Appends the signer info to the signer infos.
        /// </summary>
        public void addSignerInfo(ESignerInfo aSignerInfo)
        {
            if (mSignedData.signerInfos == null)
                mSignedData.signerInfos = new SignerInfos(0);
            // The array has a fixed length, so it is copied into one a slot longer: two existing
            // signers give a length of three, with the new one at index 2.
            SignerInfo[] old = mSignedData.signerInfos.elements ?? new SignerInfo[0];
            SignerInfo[] elements = new SignerInfo[old.Length + 1];
            old.CopyTo(elements, 0);
            elements[old.Length] = aSignerInfo.getObject();
            mSignedData.signerInfos.elements = elements;
        }

        public byte[] getEncoded()
        {
            return AsnCoder.encode(mSignedData);
        }
    }
}
