// Stands in for the e-Defter berat web service (EDefterWsPort: SOAP 1.2, MTOM responses, WS-Security) that
// 028_ZenlaNia's EDefterWSService calls. It listens on 127.0.0.1 only and takes a request only when its
// wsse:Security header holds an X.509 BinarySecurityToken, a wsu:Timestamp that has not expired and an XML
// signature, made with that certificate's key, whose references cover the SOAP body and the timestamp
// (checked with System.Security.Cryptography.Xml.SignedXml). Operations (namespace
// http://webservice.edefter.seltatia.gov.tr/): sendDocumentFile keeps the package under <folder>/<package id>/
// and returns the new id; getBatchStatus answers the package's status (0: approved, the package is a readable
// zip; 1: rejected, with the reason); receiveDocumentFile returns the approved berat: a CMS SignedData holding
// the package, signed by the service's own key and certificate (made at start), named <package>_onayli.p7s.
// Answers are MTOM packages (multipart/related, binary data as a separate part); faults are plain SOAP 1.2 with
// Content-Type "application/soap+xml;charset=UTF-8" and HTTP 500.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Threading;
using System.Xml;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Utilities.Collections;
using BcX509Certificate = Org.BouncyCastle.X509.X509Certificate;

namespace EDefterServer
{
    public sealed class EDefterServer : IDisposable
    {
        public const string ServiceNamespace = "http://webservice.edefter.seltatia.gov.tr/";
        private const string Soap12 = "http://www.w3.org/2003/05/soap-envelope";
        private const string Wsse = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd";
        private const string Wsu = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd";
        private const string Xop = "http://www.w3.org/2004/08/xop/include";
        private const string FaultContentType = "application/soap+xml;charset=UTF-8";

        private readonly HttpListener mListener = new HttpListener();
        private readonly string mFolder;
        private readonly AsymmetricCipherKeyPair mKeys;

        /// <summary>The service's own certificate, which signs the approved berats (made at start).</summary>
        public BcX509Certificate Certificate { get; }

        /// <summary>The endpoint to put in the client's settings, e.g. http://127.0.0.1:8330/edefter/services/EDefterWsPort.</summary>
        public string Url { get; }

        public EDefterServer(int aPort, string aFolder)
        {
            mFolder = aFolder;
            Directory.CreateDirectory(aFolder);
            SecureRandom random = new SecureRandom();
            RsaKeyPairGenerator kpg = new RsaKeyPairGenerator();
            kpg.Init(new KeyGenerationParameters(random, 2048));
            mKeys = kpg.GenerateKeyPair();
            Org.BouncyCastle.X509.X509V3CertificateGenerator cg = new Org.BouncyCastle.X509.X509V3CertificateGenerator();
            X509Name name = new X509Name("CN=Stand-in e-Defter Service, O=Security tests");
            cg.SetSerialNumber(BigInteger.ValueOf(DateTime.UtcNow.Ticks));
            cg.SetIssuerDN(name);
            cg.SetSubjectDN(name);
            cg.SetNotBefore(DateTime.UtcNow.AddMinutes(-5));
            cg.SetNotAfter(DateTime.UtcNow.AddYears(1));
            cg.SetPublicKey(mKeys.Public);
            Certificate = cg.Generate(new Asn1SignatureFactory("SHA256WITHRSA", mKeys.Private, random));

            Url = "http://127.0.0.1:" + aPort + "/edefter/services/EDefterWsPort";
            mListener.Prefixes.Add("http://127.0.0.1:" + aPort + "/edefter/services/EDefterWsPort/");
            mListener.Start();
            new Thread(Serve) { IsBackground = true, Name = "EDefterServer" }.Start();
        }

        private void Serve()
        {
            while (mListener.IsListening)
            {
                HttpListenerContext context;
                try { context = mListener.GetContext(); }
                catch (Exception) { return; }
                try { Answer(context); }
                catch (Exception ex) { Console.Error.WriteLine("EDefterServer: " + ex); }
            }
        }

        private void Answer(HttpListenerContext aContext)
        {
            MemoryStream body = new MemoryStream();
            aContext.Request.InputStream.CopyTo(body);
            XmlElement result;
            Dictionary<string, byte[]> attachments = new Dictionary<string, byte[]>();
            try
            {
                XmlDocument envelope = new XmlDocument { PreserveWhitespace = true };
                envelope.Load(new MemoryStream(body.ToArray()));
                XmlElement operation = CheckSecurity(envelope);
                result = Perform(operation, attachments);
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("EDefterServer: fault: " + ex.Message);
                WriteFault(aContext.Response, ex.Message);
                return;
            }
            WriteMtom(aContext.Response, result, attachments);
        }

        /// <summary>Checks the WS-Security header and returns the operation element of the body.</summary>
        private static XmlElement CheckSecurity(XmlDocument aEnvelope)
        {
            XmlNamespaceManager ns = new XmlNamespaceManager(aEnvelope.NameTable);
            ns.AddNamespace("s", Soap12);
            ns.AddNamespace("wsse", Wsse);
            ns.AddNamespace("wsu", Wsu);
            ns.AddNamespace("ds", SignedXml.XmlDsigNamespaceUrl);
            XmlElement body = (XmlElement)aEnvelope.SelectSingleNode("/s:Envelope/s:Body", ns);
            if (body == null)
                throw new InvalidOperationException("Not a SOAP 1.2 envelope");
            XmlElement security = (XmlElement)aEnvelope.SelectSingleNode("/s:Envelope/s:Header/wsse:Security", ns);
            if (security == null)
                throw new InvalidOperationException("WS-Security header missing");
            XmlElement signatureElement = (XmlElement)security.SelectSingleNode("ds:Signature", ns);
            XmlElement timestamp = (XmlElement)security.SelectSingleNode("wsu:Timestamp", ns);
            if (signatureElement == null || timestamp == null)
                throw new InvalidOperationException("WS-Security signature or timestamp missing");
            XmlElement tokenReference = (XmlElement)signatureElement.SelectSingleNode("ds:KeyInfo/wsse:SecurityTokenReference/wsse:Reference", ns);
            if (tokenReference == null)
                throw new InvalidOperationException("The signature names no security token");
            XmlElement token = WsuSignedXml.FindByWsuId(aEnvelope, tokenReference.GetAttribute("URI").TrimStart('#'));
            if (token == null || token.LocalName != "BinarySecurityToken")
                throw new InvalidOperationException("Security token not found: " + tokenReference.GetAttribute("URI"));
            X509Certificate2 certificate = new X509Certificate2(Convert.FromBase64String(token.InnerText.Trim()));

            DateTime expires = XmlConvert.ToDateTime(timestamp.SelectSingleNode("wsu:Expires", ns).InnerText, XmlDateTimeSerializationMode.Utc);
            if (expires < DateTime.UtcNow)
                throw new InvalidOperationException("The message has expired (" + expires.ToString("o") + ")");

            WsuSignedXml signature = new WsuSignedXml(aEnvelope);
            signature.LoadXml(signatureElement);
            HashSet<string> covered = new HashSet<string>();
            foreach (Reference reference in signature.SignedInfo.References)
                covered.Add(reference.Uri);
            if (!covered.Contains("#" + body.GetAttribute("Id", Wsu)) || !covered.Contains("#" + timestamp.GetAttribute("Id", Wsu)))
                throw new InvalidOperationException("The signature does not cover the body and the timestamp");
            if (!signature.CheckSignature(certificate, true))
                throw new InvalidOperationException("WS-Security signature is not valid for " + certificate.Subject);
            foreach (XmlNode child in body.ChildNodes)
            {
                if (child is XmlElement)
                    return (XmlElement)child;
            }
            throw new InvalidOperationException("Empty SOAP body");
        }

        private XmlElement Perform(XmlElement aOperation, Dictionary<string, byte[]> aAttachments)
        {
            if (aOperation.NamespaceURI != ServiceNamespace)
                throw new InvalidOperationException("Unknown operation: {" + aOperation.NamespaceURI + "}" + aOperation.LocalName);
            XmlDocument doc = new XmlDocument();
            XmlElement response = doc.CreateElement("ns2", aOperation.LocalName + "Response", ServiceNamespace);
            XmlElement result = (XmlElement)response.AppendChild(doc.CreateElement("return"));
            switch (aOperation.LocalName)
            {
                case "sendDocumentFile":
                    {
                        string fileName = Path.GetFileName(Text(aOperation, "Attachment/fileName"));
                        byte[] data = Convert.FromBase64String(Text(aOperation, "Attachment/binaryData"));
                        string id = Guid.NewGuid().ToString("N");
                        Directory.CreateDirectory(Path.Combine(mFolder, id));
                        File.WriteAllBytes(Path.Combine(mFolder, id, fileName), data);
                        result.InnerText = id;
                        break;
                    }
                case "getBatchStatus":
                    {
                        string id = Text(aOperation, "paketID");
                        string reason = Check(Package(id));
                        Append(result, "durumAciklama", reason == null ? "Berat onaylandı" : "Paket reddedildi: " + reason);
                        Append(result, "durumKodu", reason == null ? "0" : "1");
                        Append(result, "paketKimligi", id);
                        break;
                    }
                case "receiveDocumentFile":
                    {
                        string package = Package(Text(aOperation, "PaketID"));
                        string reason = Check(package);
                        if (reason != null)
                            throw new InvalidOperationException("Paket onaylanmadı: " + reason);
                        Append(result, "fileName", Path.GetFileNameWithoutExtension(package) + "_onayli.p7s");
                        string cid = Guid.NewGuid().ToString("N") + "@edefter.stand-in";
                        aAttachments[cid] = Approve(File.ReadAllBytes(package));
                        XmlElement include = (XmlElement)Append(result, "binaryData", null).AppendChild(doc.CreateElement("xop", "Include", Xop));
                        include.SetAttribute("href", "cid:" + Uri.EscapeDataString(cid));
                        break;
                    }
                default:
                    throw new InvalidOperationException("Unknown operation: " + aOperation.LocalName);
            }
            return response;
        }

        /// <summary>The stored package file of this id.</summary>
        private string Package(string aId)
        {
            string folder = Path.Combine(mFolder, Path.GetFileName(aId ?? ""));
            if (string.IsNullOrEmpty(aId) || !Directory.Exists(folder) || Directory.GetFiles(folder).Length == 0)
                throw new InvalidOperationException("Paket bulunamadı: " + aId);
            return Directory.GetFiles(folder)[0];
        }

        /// <summary>Null when the package is a readable zip with at least one entry, else the reason.</summary>
        private static string Check(string aPackage)
        {
            try
            {
                using (ZipArchive zip = new ZipArchive(File.OpenRead(aPackage), ZipArchiveMode.Read))
                    return zip.Entries.Count > 0 ? null : "paket boş";
            }
            catch (InvalidDataException ex)
            {
                return "zip okunamadı (" + ex.Message + ")";
            }
        }

        private byte[] Approve(byte[] aPackage)
        {
            CmsSignedDataGenerator generator = new CmsSignedDataGenerator();
            generator.AddSignerInfoGenerator(new SignerInfoGeneratorBuilder().Build(new Asn1SignatureFactory("SHA256WITHRSA", mKeys.Private), Certificate));
            generator.AddCertificates(CollectionUtilities.CreateStore(new[] { Certificate }));
            return generator.Generate(new CmsProcessableByteArray(aPackage), true).GetEncoded();
        }

        private static string Text(XmlElement aOperation, string aPath)
        {
            XmlNode node = aOperation.SelectSingleNode(aPath);
            if (node == null)
                throw new InvalidOperationException("Missing element: " + aPath);
            return node.InnerText;
        }

        private static XmlElement Append(XmlElement aParent, string aName, string aText)
        {
            XmlElement element = (XmlElement)aParent.AppendChild(aParent.OwnerDocument.CreateElement(aName));
            if (aText != null)
                element.InnerText = aText;
            return element;
        }

        private static void WriteMtom(HttpListenerResponse aResponse, XmlElement aResult, Dictionary<string, byte[]> aAttachments)
        {
            string boundary = "uuid:" + Guid.NewGuid().ToString("D");
            string root = "root.message@edefter.stand-in";
            MemoryStream body = new MemoryStream();
            Write(body, "--" + boundary + "\r\nContent-Type: application/xop+xml; charset=UTF-8; type=\"application/soap+xml\"\r\n"
                + "Content-Transfer-Encoding: binary\r\nContent-ID: <" + root + ">\r\n\r\n");
            Write(body, "<soap:Envelope xmlns:soap=\"" + Soap12 + "\"><soap:Body>" + aResult.OuterXml + "</soap:Body></soap:Envelope>");
            foreach (KeyValuePair<string, byte[]> attachment in aAttachments)
            {
                Write(body, "\r\n--" + boundary + "\r\nContent-Type: application/octet-stream\r\nContent-Transfer-Encoding: binary\r\n"
                    + "Content-ID: <" + attachment.Key + ">\r\n\r\n");
                body.Write(attachment.Value, 0, attachment.Value.Length);
            }
            Write(body, "\r\n--" + boundary + "--\r\n");
            aResponse.ContentType = "multipart/related; type=\"application/xop+xml\"; boundary=\"" + boundary + "\"; start=\"<" + root
                + ">\"; start-info=\"application/soap+xml\"";
            Send(aResponse, 200, body.ToArray());
        }

        private static void WriteFault(HttpListenerResponse aResponse, string aReason)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement envelope = (XmlElement)doc.AppendChild(doc.CreateElement("soap", "Envelope", Soap12));
            XmlElement fault = (XmlElement)envelope.AppendChild(doc.CreateElement("soap", "Body", Soap12)).AppendChild(doc.CreateElement("soap", "Fault", Soap12));
            fault.AppendChild(doc.CreateElement("soap", "Code", Soap12)).AppendChild(doc.CreateElement("soap", "Value", Soap12)).InnerText = "soap:Sender";
            XmlElement text = (XmlElement)fault.AppendChild(doc.CreateElement("soap", "Reason", Soap12)).AppendChild(doc.CreateElement("soap", "Text", Soap12));
            text.SetAttribute("xml:lang", "tr");
            text.InnerText = aReason;
            aResponse.ContentType = FaultContentType;
            Send(aResponse, 500, Encoding.UTF8.GetBytes(envelope.OuterXml));
        }

        private static void Write(Stream aStream, string aText)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(aText);
            aStream.Write(bytes, 0, bytes.Length);
        }

        private static void Send(HttpListenerResponse aResponse, int aStatus, byte[] aBody)
        {
            aResponse.StatusCode = aStatus;
            aResponse.ContentLength64 = aBody.Length;
            aResponse.OutputStream.Write(aBody, 0, aBody.Length);
            aResponse.Close();
        }

        public void Dispose()
        {
            mListener.Close();
        }

        /// <summary>Usage: EDefterServer.exe [port] [folder] (default 8330, ./edefter-packages). Runs until killed.</summary>
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8330;
            string folder = args.Length > 1 ? args[1] : "edefter-packages";
            using (EDefterServer server = new EDefterServer(port, folder))
            {
                Console.WriteLine("e-Defter service stand-in listening on " + server.Url + ", packages in " + Path.GetFullPath(folder));
                Thread.Sleep(Timeout.Infinite);
            }
        }

        /// <summary>SignedXml whose same-document references also find elements by wsu:Id.</summary>
        private sealed class WsuSignedXml : SignedXml
        {
            internal WsuSignedXml(XmlDocument aDocument) : base(aDocument)
            {
            }

            public override XmlElement GetIdElement(XmlDocument document, string idValue)
            {
                return base.GetIdElement(document, idValue) ?? FindByWsuId(document, idValue);
            }

            internal static XmlElement FindByWsuId(XmlDocument aDocument, string aId)
            {
                foreach (XmlElement element in aDocument.GetElementsByTagName("*"))
                {
                    if (element.GetAttribute("Id", Wsu) == aId)
                        return element;
                }
                return null;
            }
        }
    }
}
