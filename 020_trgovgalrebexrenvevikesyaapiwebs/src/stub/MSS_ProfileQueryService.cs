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
	[GeneratedCode("wsdl", "4.0.30319.1"), DebuggerStepThrough, DesignerCategory("code"), WebServiceBinding(Name="MSS_ProfileQueryBinding", Namespace="http://ralrovantech.com/mobilesignature/validation/soap")]
	public class MSS_ProfileQueryService : SoapHttpClientProtocol
	{
		private SendOrPostCallback profileQueryOperationCompleted;

		private MSS_ProfileQueryCompletedEventHandler profileQueryCompleted;

		public event MSS_ProfileQueryCompletedEventHandler MSS_ProfileQueryCompleted
		{
			add
			{
				MSS_ProfileQueryCompletedEventHandler mSSProfileQueryCompletedEventHandler = this.profileQueryCompleted;
				MSS_ProfileQueryCompletedEventHandler mSSProfileQueryCompletedEventHandler1;
				do
				{
					mSSProfileQueryCompletedEventHandler1 = mSSProfileQueryCompletedEventHandler;
					MSS_ProfileQueryCompletedEventHandler mSSProfileQueryCompletedEventHandler2 = (MSS_ProfileQueryCompletedEventHandler)Delegate.Combine(mSSProfileQueryCompletedEventHandler1, value);
					mSSProfileQueryCompletedEventHandler = Interlocked.CompareExchange<MSS_ProfileQueryCompletedEventHandler>(ref this.profileQueryCompleted, mSSProfileQueryCompletedEventHandler2, mSSProfileQueryCompletedEventHandler1);
				}
				while ((object)mSSProfileQueryCompletedEventHandler != (object)mSSProfileQueryCompletedEventHandler1);
			}
			remove
			{
				MSS_ProfileQueryCompletedEventHandler mSSProfileQueryCompletedEventHandler = this.profileQueryCompleted;
				MSS_ProfileQueryCompletedEventHandler mSSProfileQueryCompletedEventHandler1;
				do
				{
					mSSProfileQueryCompletedEventHandler1 = mSSProfileQueryCompletedEventHandler;
					MSS_ProfileQueryCompletedEventHandler mSSProfileQueryCompletedEventHandler2 = (MSS_ProfileQueryCompletedEventHandler)Delegate.Remove(mSSProfileQueryCompletedEventHandler1, value);
					mSSProfileQueryCompletedEventHandler = Interlocked.CompareExchange<MSS_ProfileQueryCompletedEventHandler>(ref this.profileQueryCompleted, mSSProfileQueryCompletedEventHandler2, mSSProfileQueryCompletedEventHandler1);
				}
				while ((object)mSSProfileQueryCompletedEventHandler != (object)mSSProfileQueryCompletedEventHandler1);
			}
		}

		public MSS_ProfileQueryService()
		{
			this.SoapVersion = SoapProtocolVersion.Soap12;
            this.Url = ServiceConstants.MSS_PROFILE_LOCATION;
		}

		[SoapRpcMethod("tns:MSS_ProfileQuery", RequestNamespace="", ResponseNamespace="http://ralrovantech.com/mobilesignature/validation/soap", Use=SoapBindingUse.Literal)]
		[return: XmlElement("MSS_ProfileResp")]
		public MSS_ProfileRespType MSS_ProfileQuery(MSS_ProfileReqType MSS_ProfileReq)
		{
			return (MSS_ProfileRespType)base.Invoke("MSS_ProfileQuery", new object[] { MSS_ProfileReq })[0];
		}

		public IAsyncResult BeginMSS_ProfileQuery(MSS_ProfileReqType MSS_ProfileReq, AsyncCallback callback, object asyncState)
		{
			return base.BeginInvoke("MSS_ProfileQuery", new object[] { MSS_ProfileReq }, callback, asyncState);
		}

		public MSS_ProfileRespType EndMSS_ProfileQuery(IAsyncResult asyncResult)
		{
			return (MSS_ProfileRespType)base.EndInvoke(asyncResult)[0];
		}

		public void MSS_ProfileQueryAsync(MSS_ProfileReqType MSS_ProfileReq)
		{
			this.MSS_ProfileQueryAsync(MSS_ProfileReq, null);
		}

		public void MSS_ProfileQueryAsync(MSS_ProfileReqType MSS_ProfileReq, object userState)
		{
			if (this.profileQueryOperationCompleted == null)
			{
				this.profileQueryOperationCompleted = new SendOrPostCallback(this.OnProfileQueryOperationCompleted);
			}
            base.InvokeAsync("MSS_ProfileQuery", new object[] { MSS_ProfileReq }, this.profileQueryOperationCompleted, userState);
		}

		private void OnProfileQueryOperationCompleted(object arg)
		{
			if (this.profileQueryCompleted != null)
			{
				InvokeCompletedEventArgs invokeCompletedEventArg = (InvokeCompletedEventArgs)arg;
				this.profileQueryCompleted(this, new MSS_ProfileQueryCompletedEventArgs(invokeCompletedEventArg.Results, invokeCompletedEventArg.Error, invokeCompletedEventArg.Cancelled, invokeCompletedEventArg.UserState));
			}
		}

		public new void CancelAsync(object userState)
		{
			base.CancelAsync(userState);
		}
	}

	[GeneratedCode("wsdl", "4.0.30319.1")]
	public delegate void MSS_ProfileQueryCompletedEventHandler(object sender, MSS_ProfileQueryCompletedEventArgs e);
}
