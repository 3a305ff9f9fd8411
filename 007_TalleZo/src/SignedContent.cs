/*
 * Parses encoded CMS signed data and offers its signers, content and re-encodings. Signers are
 * wrapped as Signatory objects. The detached form comes from re-parsing the encoding and dropping
 * the encapsulated content, and external content can be attached either to this instance or,
 * statically, to a separately supplied signature.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using tr.gov.galrebex.renvevik.esya.api.asn.cms;
using tr.gov.galrebex.renvevik.esya.api.cmssignature;
using tr.gov.galrebex.renvevik.esya.api.cmssignature.signature;

namespace TalleZo
{
    public class SignedContent
    {
        private BaseSignedData data;
        public SignedContent(byte[] signedContentData)
        {
            // Null is rejected before any parsing is attempted.
            if (signedContentData == null)
            {
                throw new ArgumentNullException("signedContentData");
            }
            data = new BaseSignedData(signedContentData);
        }
        public IEnumerable<Signatory> AllSigners
        {
            get
            {
                return data.getAllSigners().Select(x => new Signatory(x));
            }
        }
        public IEnumerable<Signatory> SignerList
        {
            get
            {
                return data.getSignerList().Select(x => new Signatory(x));
            }
        }
        public byte[] GetContent()
        {
            return data.getContent();
        }
        /// <summary>
        /// Re-encodes with the encapsulated content replaced by an entry of the same content type
        /// but no content, giving a detached signature; data itself is not changed.
        /// </summary>
        public byte[] GetSignatureDataWithoutContent()
        {
            EContentInfo signedDataCt = new EContentInfo(data.getEncoded());

            ESignedData signedData = new ESignedData(signedDataCt.getContent());
            EEncapsulatedContentInfo encapsCt = new EEncapsulatedContentInfo(signedData.getEncapsulatedContentInfo().getContentType(),
                                                                             null);

            signedData.setEncapsulatedContentInfo(encapsCt);
            signedDataCt.setContent(signedData.getEncoded());
            return signedDataCt.getEncoded();
        }
        public byte[] getEncoded()
        {
            return data.getEncoded();
        }
        public List<byte[]> GetAllSignatureValues()
        {
            List<byte[]> result = new List<byte[]>();
            // Collects the encoded SignerInfo of each signer from getAllSigners, not only the bare
            // signature value.
            foreach (var item in data.getAllSigners())
            {
                byte[] bytes = item.getSignerInfo().getEncoded();
                result.Add(bytes);
            }
            return result;
        }

        public bool IsExternalContent
        {
            get
            {
                return data.isExternalContent();
            }
        }

        /// <summary>
        /// Changes this instance's data in place, whereas the static overload parses a new copy and
        /// returns its encoding.
        /// </summary>
        public void AttachExternalContent(Content content)
        {
            data.attachExternalContent(content.SignableContent);
        }
        /// <summary>
        /// The content data of sign must itself be encoded signed data, because it is parsed as
        /// BaseSignedData.
        /// </summary>
        public static byte[] AttachExternalContent(Content sign, Content content)
        {
            BaseSignedData signedData = new BaseSignedData(sign.SignableContent.getContentData());
            ISignable contentData = content.SignableContent;
            signedData.attachExternalContent(contentData);
            return signedData.getEncoded();
        }
    }
}
