// Part of the stand-in for WSE 3.0 (Microsoft.Web.Services3.dll): security tokens of
// Microsoft.Web.Services3.Security.Tokens. An X509SecurityToken goes into the WS-Security header as a
// wsse:BinarySecurityToken (X.509 v3, base64) that signatures refer to by its wsu:Id.
using System;
using System.Security.Cryptography.X509Certificates;
using System.Xml;
using Microsoft.Web.Services3.Security.Cryptography;

namespace Microsoft.Web.Services3.Security.Tokens
{
    public abstract class SecurityToken
    {
        private readonly string mId = "SecurityToken-" + Guid.NewGuid().ToString("D");

        /// <summary>The wsu:Id of the token's element.</summary>
        public string Id
        {
            get { return mId; }
        }

        public abstract KeyAlgorithm Key { get; }

        /// <summary>The token's element in the WS-Security header.</summary>
        public abstract XmlElement GetXml(XmlDocument document);

        /// <summary>The ValueType that a wsse:Reference to this token carries.</summary>
        internal abstract string ValueType { get; }
    }

    public class X509SecurityToken : SecurityToken
    {
        internal const string X509v3 = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-x509-token-profile-1.0#X509v3";
        private const string Base64Binary = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-soap-message-security-1.0#Base64Binary";

        private readonly X509Certificate2 mCertificate;

        public X509SecurityToken(X509Certificate2 certificate)
        {
            if (certificate == null)
                throw new ArgumentNullException("certificate");
            mCertificate = certificate;
        }

        public X509Certificate2 Certificate
        {
            get { return mCertificate; }
        }

        public override KeyAlgorithm Key
        {
            get { return new RsaKeyAlgorithm(mCertificate); }
        }

        internal override string ValueType
        {
            get { return X509v3; }
        }

        public override XmlElement GetXml(XmlDocument document)
        {
            XmlElement token = document.CreateElement("wsse", "BinarySecurityToken", Security.WsseNamespace);
            token.SetAttribute("ValueType", X509v3);
            token.SetAttribute("EncodingType", Base64Binary);
            Security.SetAttribute(token, "wsu", "Id", Security.WsuNamespace, Id);
            token.AppendChild(document.CreateTextNode(Convert.ToBase64String(mCertificate.RawData)));
            return token;
        }
    }
}
