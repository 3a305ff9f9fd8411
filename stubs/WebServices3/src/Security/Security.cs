// Part of the stand-in for WSE 3.0 (Microsoft.Web.Services3.dll): the WS-Security header of a request
// (Security, with its Tokens and Elements) and MessageSignature, the XML signature over the SOAP body and the
// timestamp, of Microsoft.Web.Services3.Security.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Xml;
using Microsoft.Web.Services3.Security.Cryptography;
using Microsoft.Web.Services3.Security.Tokens;

namespace Microsoft.Web.Services3.Security
{
    /// <summary>
    /// The wsse:Security header of a message: a wsu:Timestamp (five minutes), the tokens and the signatures, in
    /// that order. Nothing is added to a message when both collections are empty.
    /// </summary>
    public class Security
    {
        internal const string WsseNamespace = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd";
        internal const string WsuNamespace = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd";
        /// <summary>
        /// The time to live is fixed in this stub. WSE lets the caller set the timestamp's time to
        /// live through the Security header's Timestamp.
        /// </summary>
        private static readonly TimeSpan TimeToLive = TimeSpan.FromMinutes(5);

        private readonly Collection<SecurityToken> mTokens = new Collection<SecurityToken>();
        private readonly Collection<MessageSignature> mElements = new Collection<MessageSignature>();

        public Collection<SecurityToken> Tokens
        {
            get { return mTokens; }
        }

        public Collection<MessageSignature> Elements
        {
            get { return mElements; }
        }

        internal void Secure(XmlDocument aEnvelope)
        {
            if (mTokens.Count == 0 && mElements.Count == 0)
                return;
            XmlElement envelope = aEnvelope.DocumentElement;
            string soap = envelope.NamespaceURI;
            XmlElement body = null, header = null;
            foreach (XmlNode child in envelope.ChildNodes)
            {
                if (child is XmlElement && child.NamespaceURI == soap && child.LocalName == "Body")
                    body = (XmlElement)child;
                if (child is XmlElement && child.NamespaceURI == soap && child.LocalName == "Header")
                    header = (XmlElement)child;
            }
            if (header == null)
                header = (XmlElement)envelope.InsertBefore(aEnvelope.CreateElement(envelope.Prefix, "Header", soap), body);

            XmlElement security = aEnvelope.CreateElement("wsse", "Security", WsseNamespace);
            security.SetAttribute("xmlns:wsu", WsuNamespace);
            SetAttribute(security, envelope.Prefix, "mustUnderstand", soap, soap == "http://schemas.xmlsoap.org/soap/envelope/" ? "1" : "true");
            header.AppendChild(security);

            DateTime now = DateTime.UtcNow;
            XmlElement timestamp = aEnvelope.CreateElement("wsu", "Timestamp", WsuNamespace);
            SetAttribute(timestamp, "wsu", "Id", WsuNamespace, "Timestamp-" + Guid.NewGuid().ToString("D"));
            timestamp.AppendChild(aEnvelope.CreateElement("wsu", "Created", WsuNamespace)).InnerText = XmlTime(now);
            timestamp.AppendChild(aEnvelope.CreateElement("wsu", "Expires", WsuNamespace)).InnerText = XmlTime(now + TimeToLive);
            security.AppendChild(timestamp);

            foreach (SecurityToken token in mTokens)
                security.AppendChild(token.GetXml(aEnvelope));
            foreach (MessageSignature signature in mElements)
                signature.Sign(aEnvelope, security, body, timestamp);
        }

        /// <summary>Sets a namespaced attribute under the given prefix.</summary>
        internal static void SetAttribute(XmlElement aElement, string aPrefix, string aName, string aNamespace, string aValue)
        {
            XmlAttribute attribute = aElement.OwnerDocument.CreateAttribute(aPrefix, aName, aNamespace);
            attribute.Value = aValue;
            aElement.SetAttributeNode(attribute);
        }

        private static string XmlTime(DateTime aUtc)
        {
            return aUtc.ToString("yyyy-MM-dd'T'HH:mm:ss.fff'Z'", System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    [Flags]
    public enum SignatureOptions
    {
        IncludeNone = 0,
        IncludeSoapBody = 0x10,
        IncludeTimestamp = 0x20
    }

    /// <summary>The references of a signature, filled when the message is signed.</summary>
    public class SignedInfo
    {
        private readonly ArrayList mReferences = new ArrayList();

        public ArrayList References
        {
            get { return mReferences; }
        }
    }

    /// <summary>A same-document reference ("#id"); its digest method is SHA-1 unless set otherwise.</summary>
    public class SignatureReference
    {
        public SignatureReference(string uri)
        {
            Uri = uri;
            DigestMethod = "http://www.w3.org/2000/09/xmldsig#sha1";
        }

        public string Uri { get; private set; }

        public string DigestMethod { get; set; }
    }

    /// <summary>
    /// An XML signature (exclusive C14N) in the WS-Security header over the message parts its SignatureOptions
    /// name, made with the SignatureFormatter of its signing key (at first the token's key) and pointing at the
    /// token through a wsse:SecurityTokenReference. Signing fills SignedInfo.References, then takes the
    /// formatter, then digests each reference with its DigestMethod.
    /// </summary>
    public class MessageSignature
    {
        private const string DsNamespace = SignedXml.XmlDsigNamespaceUrl;
        private const string ExcC14N = SignedXml.XmlDsigExcC14NTransformUrl;

        private readonly SecurityToken _securityToken;
        private KeyAlgorithm _signingKey;
        private readonly SignedInfo _signedInfo = new SignedInfo();

        public MessageSignature(SecurityToken token)
        {
            _securityToken = token;
            _signingKey = token.Key;
            SignatureOptions = SignatureOptions.IncludeSoapBody | SignatureOptions.IncludeTimestamp;
        }

        public KeyAlgorithm SigningKey
        {
            get { return _signingKey; }
        }

        public SignatureOptions SignatureOptions { get; set; }

        public SignedInfo SignedInfo
        {
            get { return _signedInfo; }
        }

        /// <summary>The element with an Id, id or ID attribute (no namespace) of this value, or null.</summary>
        public virtual XmlElement GetIdElement(XmlDocument document, string idValue)
        {
            foreach (string name in new[] { "Id", "id", "ID" })
            {
                XmlElement element = document.SelectSingleNode("//*[@" + name + "=\"" + idValue + "\"]") as XmlElement;
                if (element != null)
                    return element;
            }
            return null;
        }

        internal void Sign(XmlDocument aEnvelope, XmlElement aSecurity, XmlElement aBody, XmlElement aTimestamp)
        {
            _signedInfo.References.Clear();
            if ((SignatureOptions & SignatureOptions.IncludeTimestamp) != 0)
                _signedInfo.References.Add(new SignatureReference("#" + aTimestamp.GetAttribute("Id", Security.WsuNamespace)));
            if ((SignatureOptions & SignatureOptions.IncludeSoapBody) != 0)
            {
                if (!aBody.HasAttribute("Id", Security.WsuNamespace))
                {
                    aBody.SetAttribute("xmlns:wsu", Security.WsuNamespace);
                    Security.SetAttribute(aBody, "wsu", "Id", Security.WsuNamespace, "Id-" + Guid.NewGuid().ToString("D"));
                }
                _signedInfo.References.Add(new SignatureReference("#" + aBody.GetAttribute("Id", Security.WsuNamespace)));
            }
            SignatureFormatter formatter = _signingKey.SignatureFormatter;

            XmlElement signature = aEnvelope.CreateElement("ds", "Signature", DsNamespace);
            signature.SetAttribute("xmlns:ds", DsNamespace);
            XmlElement signedInfo = Child(signature, "SignedInfo");
            Child(signedInfo, "CanonicalizationMethod").SetAttribute("Algorithm", ExcC14N);
            Child(signedInfo, "SignatureMethod").SetAttribute("Algorithm", formatter.AlgorithmURI);
            foreach (SignatureReference reference in _signedInfo.References)
            {
                XmlElement target = GetIdElement(aEnvelope, reference.Uri.Substring(1));
                if (target == null)
                    throw new CryptographicException("Malformed reference element: " + reference.Uri);
                XmlElement element = Child(signedInfo, "Reference");
                element.SetAttribute("URI", reference.Uri);
                Child(Child(element, "Transforms"), "Transform").SetAttribute("Algorithm", ExcC14N);
                Child(element, "DigestMethod").SetAttribute("Algorithm", reference.DigestMethod);
                Child(element, "DigestValue").InnerText = Convert.ToBase64String(Digest(reference.DigestMethod).ComputeHash(Canonicalize(target)));
            }
            aSecurity.AppendChild(signature);

            byte[] value = formatter.Sign(new MemoryStream(Canonicalize(signedInfo)));
            Child(signature, "SignatureValue").InnerText = Convert.ToBase64String(value);
            XmlElement tokenReference = aEnvelope.CreateElement("wsse", "SecurityTokenReference", Security.WsseNamespace);
            Child(signature, "KeyInfo").AppendChild(tokenReference);
            XmlElement tokenLink = (XmlElement)tokenReference.AppendChild(aEnvelope.CreateElement("wsse", "Reference", Security.WsseNamespace));
            tokenLink.SetAttribute("URI", "#" + _securityToken.Id);
            tokenLink.SetAttribute("ValueType", _securityToken.ValueType);
        }

        private static XmlElement Child(XmlElement aParent, string aName)
        {
            return (XmlElement)aParent.AppendChild(aParent.OwnerDocument.CreateElement("ds", aName, DsNamespace));
        }

        private static HashAlgorithm Digest(string aDigestMethod)
        {
            switch (aDigestMethod)
            {
                case "http://www.w3.org/2000/09/xmldsig#sha1": return SHA1.Create();
                case "http://www.w3.org/2001/04/xmlenc#sha256": return SHA256.Create();
                case "http://www.w3.org/2001/04/xmlenc#sha512": return SHA512.Create();
                default: throw new CryptographicException("Unsupported digest method: " + aDigestMethod);
            }
        }

        /// <summary>Exclusive C14N of the element as it stands in its document.</summary>
        private static byte[] Canonicalize(XmlElement aElement)
        {
            XmlDocument copy = new XmlDocument { PreserveWhitespace = true };
            XmlElement root = (XmlElement)copy.ImportNode(aElement, true);
            for (XmlElement parent = aElement.ParentNode as XmlElement; parent != null; parent = parent.ParentNode as XmlElement)
            {
                foreach (XmlAttribute attribute in parent.Attributes)
                {
                    if (attribute.NamespaceURI == "http://www.w3.org/2000/xmlns/" && !root.HasAttribute(attribute.Name))
                        root.SetAttributeNode((XmlAttribute)copy.ImportNode(attribute, true));
                }
            }
            copy.AppendChild(root);
            XmlDsigExcC14NTransform transform = new XmlDsigExcC14NTransform();
            transform.LoadInput(copy);
            return ((MemoryStream)transform.GetOutput(typeof(Stream))).ToArray();
        }
    }
}
