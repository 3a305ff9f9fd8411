/*
 * Produces an enveloped XAdES signature inside an XML document. The signature element is appended
 * under the first element with the tag name contentName, and it covers the whole document through
 * an empty-URI reference with the enveloped transform. The certificate contributes key info and
 * its subject name. After signing, the signature value text is kept in SignatureValue and the full
 * document is returned as UTF-8 bytes.
 */
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml;
using Org.BouncyCastle.Security;
using SmartCardSignature.WindowsForm;
using tr.gov.galrebex.renvevik.esya.api.asn.x509;
using tr.gov.galrebex.renvevik.esya.api.cmssignature;
using tr.gov.galrebex.renvevik.esya.api.common.crypto;
using tr.gov.galrebex.renvevik.esya.api.xmlsignature;
using tr.gov.galrebex.renvevik.esya.api.xmlsignature.config;
using tr.gov.galrebex.renvevik.esya.api.xmlsignature.model;
using tr.gov.galrebex.renvevik.esya.api.xmlsignature.model.keyinfo;
using tr.gov.galrebex.renvevik.esya.api.xmlsignature.model.keyinfo.x509;
using tr.gov.galrebex.renvevik.esya.api.xmlsignature.model.xades;

namespace SmartCardSignature
{
    internal class EDefterSigner : IDocumentSigner
    {
        private string contentName;
        private XmlDocument defterDoc;
        /// <summary>
        /// Filled only by CreateSign; stays null until it has run.
        /// </summary>
        public string SignatureValue { get; set; }

        internal EDefterSigner(string xml, string contentName)
        {
            this.contentName = contentName;
            defterDoc = new XmlDocument { PreserveWhitespace = true };
            var stream = new MemoryStream(Encoding.UTF8.GetBytes(xml));
            XmlReader reader = XmlReader.Create(new StreamReader(stream));
            defterDoc.Load(reader);
        }

        public void Dispose()
        {
            //nothing
        }

        public byte[] CreateSign(ECertificate cert, BaseSigner baseSigner)
        {
            // The first element in document order with this tag name becomes the parent of the
            // signature.
            XmlElement xmlNode = (XmlElement)defterDoc.GetElementsByTagName(contentName).Item(0);
            string configBasePath = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "config");
            string configpath = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "config", "xmlsignature-config.xml");
            // Changes the process-wide current directory to the application folder before the
            // config is loaded.
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);

            Config config = new Config(configpath);

            Context context = new Context(configBasePath)
            {
                Config = config,
                Document = defterDoc
            };
            XMLSignature signature = new XMLSignature(context, false);

            // The signature element joins the document before signing; the enveloped transform
            // removes it again when the whole-document digest is computed.
            xmlNode.AppendChild(signature.Element);

            Transforms transforms = new Transforms(context);
            transforms.addTransform(new Transform(context, TransformType.ENVELOPED.Url));
            var signatureConfig = SignatureHelper.GetSignatureConfigFromCertificate(cert);

            // An empty URI references the entire containing document, digested with SHA-256 after
            // the enveloped transform.
            signature.addDocument("", "text/xml", transforms, DigestMethod.SHA_256, false);
            signature.SignedInfo.SignatureMethod = signatureConfig.SignatureMethod;
            signature.addKeyInfo(cert); //Opsiyonel Key Info Eleman
            var keyInfo = signature.createOrGetKeyInfo();

            // Appends the subject DN to the first key info element whose type X509Data can be
            // assigned to, then stops.
            var size = keyInfo.ElementCount;
            for (var i = 0; i < size; i++)
            {
                KeyInfoElement element = keyInfo.get(i);
                if (element.GetType().IsAssignableFrom(typeof(X509Data)))
                {
                    X509Data x509Data = (X509Data)element;
                    X509SubjectName subjectName = new X509SubjectName(context, cert.getSubject().stringValue());
                    x509Data.add(subjectName);
                    break;
                }
            }

            SignerRole signerRole = new SignerRole(context, new ClaimedRole[] {
                new ClaimedRole(context, "Supplier")
            });

            signature.QualifyingProperties.SignedSignatureProperties.SignerRole = signerRole;
            signature.QualifyingProperties.SignedSignatureProperties.SigningTime = DateTime.Now;
            // SignedInfo is canonicalized with exclusive C14N that keeps comments.
            signature.SignedInfo.CanonicalizationMethod = C14nMethod.EXCLUSIVE_WITH_COMMENTS;

            signature.sign(baseSigner);

            // Read after sign, so it holds the base64 text of the computed ds:SignatureValue.
            SignatureValue = signature.SignatureValueElement.InnerText;

            return Encoding.UTF8.GetBytes(defterDoc.InnerXml);
        }
    }
}
