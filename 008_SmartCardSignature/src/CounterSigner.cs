/*
 * Adds a XAdES counter signature to the first ds:Signature of an XML document that is already
 * signed. The constructor parses the XML with whitespace kept. CreateSign loads the signature
 * library config from the application's config folder and builds the counter signature under the
 * existing signature. It then fills in key info, a claimed signer role and a signing time, signs
 * through the card's BaseSigner, and returns the whole updated document as UTF-8 bytes.
 */
using SmartCardSignature.WindowsForm;
using System;
using System.IO;
using System.Text;
using System.Xml;
using tr.gov.galrebex.renvevik.esya.api.asn.x509;
using tr.gov.galrebex.renvevik.esya.api.common.crypto;
using tr.gov.galrebex.renvevik.esya.api.xmlsignature;
using tr.gov.galrebex.renvevik.esya.api.xmlsignature.config;
using tr.gov.galrebex.renvevik.esya.api.xmlsignature.model;
using tr.gov.galrebex.renvevik.esya.api.xmlsignature.model.keyinfo.x509;
using tr.gov.galrebex.renvevik.esya.api.xmlsignature.model.keyinfo;
using tr.gov.galrebex.renvevik.esya.api.xmlsignature.model.xades;

namespace SmartCardSignature
{
    public class CounterSigner : IDocumentSigner
    {
        private string contentName;
        private XmlDocument doc;

        public CounterSigner(string xml, string contentName)
        {
            this.contentName = contentName;
            // Whitespace is kept because altering it would change the canonical bytes that the
            // existing signature already covers.
            doc = new XmlDocument { PreserveWhitespace = true };
            var stream = new MemoryStream(Encoding.UTF8.GetBytes(xml));
            XmlReader reader = XmlReader.Create(new StreamReader(stream));
            doc.Load(reader);
        }

        public byte[] CreateSign(ECertificate cert, BaseSigner baseSigner)
        {
            string configBasePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory,"config");
            string configpath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config", "xmlsignature-config.xml");

            // Sets the process-wide current directory to the application folder before the config
            // is read; this affects every thread in the process.
            SetConfigDocPath();

            var config = new Config(configpath);

            Context context = new Context(configBasePath)
            {
                Config = config,
                Document = doc
            };
            // Time stamps are not validated while the existing signature is read into the library
            // model.
            context.ValidateTimeStamps = false;
            // Matches on the qualified tag name, so only an element written exactly as
            // "ds:Signature" is found, and only the first one in document order is countersigned.
            XMLSignature signedDoc = readSignature(doc, context,"ds:Signature");

            XMLSignature counterSignature = signedDoc.createCounterSignature();
            Transforms docTransforms = new Transforms(context);
            docTransforms.addTransform(new Transform(context, TransformType.ENVELOPED.Url));

            // The signature method is derived from the certificate through SignatureHelper, so it
            // follows the certificate's key.
            var signatureConfig = SignatureHelper.GetSignatureConfigFromCertificate(cert);           

            counterSignature.SignedInfo.SignatureMethod = signatureConfig.SignatureMethod;

            counterSignature.addKeyInfo(cert);        
            KeyInfo keyInfo = counterSignature.createOrGetKeyInfo();
            var size = keyInfo.ElementCount;
            // Walks the key info elements and appends the certificate's subject DN, as an
            // X509SubjectName, to the first element whose type X509Data can be assigned to, then
            // stops. If none matches, no subject name is added.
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

            // Every counter signature from this class claims the single fixed role "Supplier".
            SignerRole signerRole = new SignerRole(context, new ClaimedRole[] {
                new ClaimedRole(context, "Supplier")
            });
            
            counterSignature.QualifyingProperties.SignedSignatureProperties.SignerRole = signerRole;
            counterSignature.QualifyingProperties.SignedSignatureProperties.SigningTime = DateTime.Now;            

            ((Manifest)counterSignature.SignedInfo).getReference(1).setTransforms(docTransforms);

            // Digests and the signature value are computed through baseSigner here, so the card
            // must already be logged in and all properties must be set before this call. The
            // result lives inside doc, which is why doc is serialized afterwards.
            counterSignature.sign(baseSigner);

            return Encoding.UTF8.GetBytes(doc.InnerXml);
        }

        private XMLSignature readSignature(XmlDocument aDocument, Context aContext, string signElement = "ds:Signature")
        {
            // Item(0) returns null when no such element exists.
            XmlNode elm = aDocument.GetElementsByTagName(signElement).Item(0);
            return new XMLSignature((XmlElement)elm, aContext);
        }

        private void SetConfigDocPath()
        {
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
        }

        public void Dispose()
        {
            // nothing
        }
    }
}
