using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace tr.gov.galrebex.renvevik.esya.api.webservice.mssclient.ralrovan.stub
{
	[XmlInclude(typeof(MessageAbstractType))]
	[GeneratedCode("wsdl", "4.0.30319.1"), DebuggerStepThrough, DesignerCategory("code"), WebServiceBinding(Name="MSS_SignatureBinding", Namespace="http://ralrovantech.com/mobilesignature/validation/soap")]
	public class MSS_SignatureService : SoapHttpClientProtocol
	{
		private SendOrPostCallback signatureOperationCompleted;

		private MSS_SignatureCompletedEventHandler signatureCompleted;

		public event MSS_SignatureCompletedEventHandler MSS_SignatureCompleted
		{
			add
			{
				MSS_SignatureCompletedEventHandler mSSSignatureCompletedEventHandler = this.signatureCompleted;
				MSS_SignatureCompletedEventHandler mSSSignatureCompletedEventHandler1;
				do
				{
					mSSSignatureCompletedEventHandler1 = mSSSignatureCompletedEventHandler;
					MSS_SignatureCompletedEventHandler mSSSignatureCompletedEventHandler2 = (MSS_SignatureCompletedEventHandler)Delegate.Combine(mSSSignatureCompletedEventHandler1, value);
					mSSSignatureCompletedEventHandler = Interlocked.CompareExchange<MSS_SignatureCompletedEventHandler>(ref this.signatureCompleted, mSSSignatureCompletedEventHandler2, mSSSignatureCompletedEventHandler1);
				}
                while ((object)mSSSignatureCompletedEventHandler != (object)mSSSignatureCompletedEventHandler1);
			}
			remove
			{
                MSS_SignatureCompletedEventHandler mSSSignatureCompletedEventHandler = this.signatureCompleted;
				MSS_SignatureCompletedEventHandler mSSSignatureCompletedEventHandler1;
				do
				{
					mSSSignatureCompletedEventHandler1 = mSSSignatureCompletedEventHandler;
					MSS_SignatureCompletedEventHandler mSSSignatureCompletedEventHandler2 = (MSS_SignatureCompletedEventHandler)Delegate.Remove(mSSSignatureCompletedEventHandler1, value);
					mSSSignatureCompletedEventHandler = Interlocked.CompareExchange<MSS_SignatureCompletedEventHandler>(ref this.signatureCompleted, mSSSignatureCompletedEventHandler2, mSSSignatureCompletedEventHandler1);
				}
                while ((object)mSSSignatureCompletedEventHandler != (object)mSSSignatureCompletedEventHandler1);
            }
		}

		public MSS_SignatureService()
		{
            this.SoapVersion = SoapProtocolVersion.Soap12;
            this.Url = ServiceConstants.MSS_SIGNATURE_LOCATION;
		}

		[SoapRpcMethod("uri", RequestNamespace="", ResponseNamespace="http://ralrovantech.com/mobilesignature/validation/soap", Use=SoapBindingUse.Literal)]
		[return: XmlElement("MSS_SignatureResp")]
		public MSS_SignatureRespType MSS_Signature(MSS_SignatureReqType MSS_SignatureReq)
		{
			return (MSS_SignatureRespType)base.Invoke("MSS_Signature", new object[] { MSS_SignatureReq })[0];
		}

		public IAsyncResult BeginMSS_Signature(MSS_SignatureReqType MSS_SignatureReq, AsyncCallback callback, object asyncState)
		{
			return base.BeginInvoke("MSS_Signature", new object[] { MSS_SignatureReq }, callback, asyncState);
		}

		public MSS_SignatureRespType EndMSS_Signature(IAsyncResult asyncResult)
		{
			return (MSS_SignatureRespType)base.EndInvoke(asyncResult)[0];
		}

		public void MSS_SignatureAsync(MSS_SignatureReqType MSS_SignatureReq)
		{
			this.MSS_SignatureAsync(MSS_SignatureReq, null);
		}

		public void MSS_SignatureAsync(MSS_SignatureReqType MSS_SignatureReq, object userState)
		{
			if (this.signatureOperationCompleted == null)
			{
				this.signatureOperationCompleted = new SendOrPostCallback(this.OnSignatureOperationCompleted);
			}
            base.InvokeAsync("MSS_Signature", new object[] { MSS_SignatureReq }, this.signatureOperationCompleted, userState);
		}

		private void OnSignatureOperationCompleted(object arg)
		{
			if (this.signatureCompleted != null)
			{
				InvokeCompletedEventArgs invokeCompletedEventArg = (InvokeCompletedEventArgs)arg;
				this.signatureCompleted(this, new MSS_SignatureCompletedEventArgs(invokeCompletedEventArg.Results, invokeCompletedEventArg.Error, invokeCompletedEventArg.Cancelled, invokeCompletedEventArg.UserState));
			}
		}

		public new void CancelAsync(object userState)
		{
			base.CancelAsync(userState);
		}
	}

	[GeneratedCode("wsdl", "4.0.30319.1")]
	public delegate void MSS_SignatureCompletedEventHandler(object sender, MSS_SignatureCompletedEventArgs e);
}
