/*
 * Signs outgoing WSE SOAP messages with RSA-SHA256 by swapping the signing key inside
 * MessageSignature for a wrapper. When WSE asks the wrapper, Sha256SymmetricKeyAlgorithm, for its
 * signature formatter, it sets each SignatureReference digest to SHA-256. It then hands back
 * SmartCardSignatureFormatter, which produces the signature bytes through ImzalamaIslemleri.Imzala
 * rather than through the token's key. Verification still goes to the original key's formatter,
 * and GetIdElement widens the lookup of signed elements to wsu:Id attributes.
 */
using System;
using System.Xml;
using System.Reflection;
using Microsoft.Web.Services3.Security;
using Microsoft.Web.Services3.Security.Tokens;
using Microsoft.Web.Services3.Security.Cryptography;
using Microsoft.Web.Services3.Policy;
using System.Security.Cryptography;
using System.IO;
using Microsoft.Web.Services3.Security.X509;

namespace ZenlaNia
{
    class CustomSoapMessageSignature : MessageSignature
    {
        #region Constants
        /// <summary>
        /// Namespace URIs for SOAP 1.2 envelopes and for the WS-Security utility schema, registered
        /// as prefixes in GetIdElement.
        /// </summary>
        public const string NAMESPACE_ENVELOPE = "http://www.w3.org/2003/05/soap-envelope";
        public const string NAMESPACE_SECURITY_UTILITY = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd";
        #endregion

        #region Constructors
        public CustomSoapMessageSignature(SecurityToken token) :
            base(token)
        {
            /*
                WSE, herhangi bir imza algoritmasi belirlenmezse SHA1 secer.
            */
            Sha256SymmetricKeyAlgorithm newKey = new Sha256SymmetricKeyAlgorithm(base.SigningKey, this);
            // The private field is replaced through reflection; if no field of that name exists,
            // construction fails with the exception below instead of going on with the unchanged
            // key.
            FieldInfo field = typeof(MessageSignature).GetField("_signingKey", BindingFlags.NonPublic | BindingFlags.Instance);
            if (field is null)
                throw new Exception("Could not find _signingKey field info");
            field.SetValue(this, newKey);
            // Limits the signature to the SOAP body and the timestamp.
            base.SignatureOptions = SignatureOptions.IncludeSoapBody | SignatureOptions.IncludeTimestamp;
            
        }
        #endregion

        //XmlElement imzalanacak elemanlar belirlendigi yer.
        public override XmlElement GetIdElement(XmlDocument document, string idValue)
        {
            // The base lookup is tried first. Only when it finds nothing is the whole document
            // searched for an element whose wsu:Id attribute equals idValue.
            XmlElement ret = base.GetIdElement(document, idValue);
            if (ret != null)
            {
                return ret;
            }
            else
            {
                // lets try the SOAP 1.2 and WSU namespace

                XmlNamespaceManager nsManager = new XmlNamespaceManager(document.NameTable);
                nsManager.AddNamespace("s", NAMESPACE_ENVELOPE);
                nsManager.AddNamespace("wsu", NAMESPACE_SECURITY_UTILITY);

                return document.SelectSingleNode("//*[@wsu:Id=\"" + idValue + "\"]", nsManager) as XmlElement;
            }
        }
        #region Inner Classes

        //DigestMethod ayarlayalan yer.
        private class Sha256SymmetricKeyAlgorithm : SymmetricKeyAlgorithm
        {
            /// <summary>
            /// The token's original signing key, kept for its encryption, key-exchange and
            /// verification formatters.
            /// </summary>
            private readonly KeyAlgorithm _SymmetricKey;
            /// <summary>
            /// The owning signature, read so its SignedInfo references can be changed before
            /// signing.
            /// </summary>
            private readonly CustomSoapMessageSignature _MessageSignature;

            /// <summary>
            /// The wrapper exposes no raw key material: KeyBytes throws, KeySize reports 0, and Key
            /// returns null and ignores assignment.
            /// </summary>
            public override byte[] KeyBytes
            {
                get
                {
                    throw new NotSupportedException();
                }
                set
                {
                    throw new NotSupportedException();
                }
            }

            public override int KeySize
            {
                get
                {
                    return 0;
                }
            }

            public override System.Security.Cryptography.SymmetricAlgorithm Key
            {
                get
                {
                    return null;
                }
                set
                {
                    // no op
                }
            }

            public Sha256SymmetricKeyAlgorithm(KeyAlgorithm symmetricKey, CustomSoapMessageSignature signature)
            {
                _SymmetricKey = symmetricKey;
                _MessageSignature = signature;
            }

            public override EncryptionFormatter EncryptionFormatter
            {
                get { return _SymmetricKey.EncryptionFormatter; }
            }

            public override KeyExchangeFormatter KeyExchangeFormatter
            {
                get { return _SymmetricKey.KeyExchangeFormatter; }
            }

            public override SignatureFormatter SignatureFormatter
            {
                get
                {
                    // If SignedInfo or its references are not present, no digest is changed, but
                    // the formatter is still returned.
                    if (_MessageSignature != null && _MessageSignature.SignedInfo != null
                                                  && _MessageSignature.SignedInfo.References != null)
                    {
                        foreach (var reference in _MessageSignature.SignedInfo.References)
                        {
                            SignatureReference sigRef = reference as SignatureReference;                           
                            if (sigRef != null)
                                sigRef.DigestMethod = "http://www.w3.org/2001/04/xmlenc#sha256";
                        }
                    }
                    // A new formatter is created on every read of this property; it wraps the
                    // original key's formatter for verification.
                    return new SmartCardSignatureFormatter(_SymmetricKey.SignatureFormatter);
                }
            }
            /// <summary>
            /// No key is generated; the wrapper works only with the key it was given.
            /// </summary>
            public override void GenerateKey()
            {
                // no-op
            }
        }

        #region SmartCardSignatureFormatter

        //İmzalama işleminin yapıldığı yer.
        private class SmartCardSignatureFormatter : KeyedHashSignatureFormatter
        {
            private readonly SignatureFormatter _Formatter;

            public SmartCardSignatureFormatter(SignatureFormatter formatter)
            {
                _Formatter = formatter;
            }
            public override string AlgorithmURI
            {
                get { return "http://www.w3.org/2001/04/xmldsig-more#rsa-sha256"; }
            }

            public override byte[] Key
            {
                get
                {
                    return null;
                }
                set
                {
                    // no-op
                }
            }

            /// <summary>
            /// Reads data.Length bytes from the stream's current position in one Read call and
            /// signs that buffer.
            /// </summary>
            public override byte[] Sign(Stream data)
            {
                byte[] dataBytes = new byte[data.Length];
                data.Read(dataBytes, 0, dataBytes.Length);
                return Sign(dataBytes);
            }

            //Smartcard'dan sertifika seçilip imzalama işleminin yapıldığı yer.
            public override byte[] Sign(byte[] data)
            {
                // logout is called on BulunanKart after each signature, before the bytes are
                // returned; if Imzala throws, logout is not reached.
                byte[] imza = ImzalamaIslemleri.Imzala(data);
                ImzalamaIslemleri.BulunanKart.logout();
                return imza;
            }
            /// <summary>
            /// Verification does not use Imzala and is delegated to the original key's formatter.
            /// </summary>
            public override bool Verify(byte[] signature, Stream data)
            {
                return _Formatter.Verify(signature, data);
            }

            public override bool Verify(byte[] signature, byte[] data)
            {
                return _Formatter.Verify(signature, data);
            }
        }

        #endregion

        #endregion
    }
}
