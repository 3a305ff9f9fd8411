// Stands in for Microsoft Web Services Enhancements (WSE) 3.0, Microsoft.Web.Services3.dll, which is not
// available: only the types and members that 028_ZenlaNia calls. WebServicesClientProtocol is an ASMX client
// (System.Web.Services' SoapHttpClientProtocol) whose outgoing SOAP message gets, when its RequestSoapContext
// holds security tokens or message signatures, a WS-Security 1.0 header: a wsu:Timestamp, each token (an X.509
// BinarySecurityToken) and, for each MessageSignature, an XML signature (exclusive C14N) over the parts its
// SignatureOptions name, its value made by the SignatureFormatter of the signature's signing key. Responses
// that come MTOM/XOP-encoded (multipart/related) are decoded; with RequireMtom set, a response that is not MTOM
// is refused when it is read. Requests are sent as plain SOAP; only synchronous calls are supported.
using System;
using System.IO;
using System.Net;
using System.Web.Services.Protocols;
using System.Xml;

namespace Microsoft.Web.Services3
{
    public class WebServicesClientProtocol : SoapHttpClientProtocol
    {
        private readonly SoapContext mRequestSoapContext = new SoapContext();
        private bool mResponseIsMtom;

        /// <summary>The context of the next request: its WS-Security tokens and signatures.</summary>
        public SoapContext RequestSoapContext
        {
            get { return mRequestSoapContext; }
        }

        /// <summary>When true, the response must be MTOM-encoded.</summary>
        public bool RequireMtom { get; set; }

        protected override WebRequest GetWebRequest(Uri uri)
        {
            return new SecuredWebRequest(base.GetWebRequest(uri), mRequestSoapContext);
        }

        protected override WebResponse GetWebResponse(WebRequest request)
        {
            WebResponse response = base.GetWebResponse(request);
            mResponseIsMtom = Mtom.IsMtom(response.ContentType);
            return mResponseIsMtom ? new MtomDecodedResponse(response) : response;
        }

        protected override XmlReader GetReaderForMessage(SoapClientMessage message, int bufferSize)
        {
            if (RequireMtom && !mResponseIsMtom)
                throw new InvalidOperationException("MTOM is required, but the response is not MTOM-encoded (Content-Type: " + message.ContentType + ").");
            return base.GetReaderForMessage(message, bufferSize);
        }
    }

    /// <summary>The SOAP context of a message; here only its WS-Security header.</summary>
    public class SoapContext
    {
        private readonly global::Microsoft.Web.Services3.Security.Security mSecurity = new global::Microsoft.Web.Services3.Security.Security();

        public global::Microsoft.Web.Services3.Security.Security Security
        {
            get { return mSecurity; }
        }
    }

    /// <summary>
    /// The request of one call: the SOAP envelope written to it is kept until the stream is closed, then secured
    /// by the context and sent through the HTTP request it wraps.
    /// </summary>
    internal sealed class SecuredWebRequest : WebRequest
    {
        private readonly WebRequest mInner;
        private readonly SoapContext mContext;

        internal SecuredWebRequest(WebRequest aInner, SoapContext aContext)
        {
            mInner = aInner;
            mContext = aContext;
        }

        public override string Method { get { return mInner.Method; } set { mInner.Method = value; } }
        public override string ContentType { get { return mInner.ContentType; } set { mInner.ContentType = value; } }
        public override long ContentLength { get { return mInner.ContentLength; } set { } }
        public override WebHeaderCollection Headers { get { return mInner.Headers; } set { mInner.Headers = value; } }
        public override Uri RequestUri { get { return mInner.RequestUri; } }
        public override ICredentials Credentials { get { return mInner.Credentials; } set { mInner.Credentials = value; } }
        public override bool UseDefaultCredentials { get { return mInner.UseDefaultCredentials; } set { mInner.UseDefaultCredentials = value; } }
        public override bool PreAuthenticate { get { return mInner.PreAuthenticate; } set { mInner.PreAuthenticate = value; } }
        public override int Timeout { get { return mInner.Timeout; } set { mInner.Timeout = value; } }
        public override IWebProxy Proxy { get { return mInner.Proxy; } set { mInner.Proxy = value; } }
        public override string ConnectionGroupName { get { return mInner.ConnectionGroupName; } set { mInner.ConnectionGroupName = value; } }

        public override Stream GetRequestStream()
        {
            return new EnvelopeStream(this);
        }

        public override WebResponse GetResponse()
        {
            return mInner.GetResponse();
        }

        public override void Abort()
        {
            mInner.Abort();
        }

        private void Send(byte[] aEnvelope)
        {
            XmlDocument envelope = new XmlDocument { PreserveWhitespace = true };
            envelope.Load(new MemoryStream(aEnvelope));
            mContext.Security.Secure(envelope);
            MemoryStream secured = new MemoryStream();
            using (XmlWriter writer = XmlWriter.Create(secured, new XmlWriterSettings { Encoding = new System.Text.UTF8Encoding(false) }))
                envelope.Save(writer);
            mInner.ContentLength = secured.Length;
            using (Stream stream = mInner.GetRequestStream())
                secured.WriteTo(stream);
        }

        private sealed class EnvelopeStream : MemoryStream
        {
            private SecuredWebRequest mRequest;

            internal EnvelopeStream(SecuredWebRequest aRequest)
            {
                mRequest = aRequest;
            }

            protected override void Dispose(bool disposing)
            {
                SecuredWebRequest request = mRequest;
                mRequest = null;
                if (disposing && request != null)
                    request.Send(ToArray());
                base.Dispose(disposing);
            }
        }
    }

    /// <summary>A response whose MTOM package is turned back into a plain SOAP envelope.</summary>
    internal sealed class MtomDecodedResponse : WebResponse
    {
        private readonly WebResponse mInner;
        private readonly byte[] mEnvelope;
        private readonly string mContentType;

        internal MtomDecodedResponse(WebResponse aInner)
        {
            mInner = aInner;
            MemoryStream body = new MemoryStream();
            using (Stream stream = aInner.GetResponseStream())
                stream.CopyTo(body);
            mEnvelope = Mtom.Decode(aInner.ContentType, body.ToArray(), out mContentType);
        }

        public override string ContentType { get { return mContentType; } set { } }
        public override long ContentLength { get { return mEnvelope.Length; } set { } }
        public override WebHeaderCollection Headers { get { return mInner.Headers; } }
        public override Uri ResponseUri { get { return mInner.ResponseUri; } }

        public override Stream GetResponseStream()
        {
            return new MemoryStream(mEnvelope, false);
        }

        public override void Close()
        {
            mInner.Close();
        }
    }
}
