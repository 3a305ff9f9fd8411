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
	[GeneratedCode("wsdl", "4.0.30319.1"), DebuggerStepThrough, DesignerCategory("code"), WebServiceBinding(Name="MSS_StatusQueryBinding", Namespace="http://ralrovantech.com/mobilesignature/validation/soap")]
	public class MSS_StatusQueryService : SoapHttpClientProtocol
	{
		private SendOrPostCallback statusQueryOperationCompleted;

		private MSS_StatusQueryCompletedEventHandler statusQueryCompleted;

		public event MSS_StatusQueryCompletedEventHandler MSS_StatusQueryCompleted
		{
			add
			{
				MSS_StatusQueryCompletedEventHandler mSSStatusQueryCompletedEventHandler = this.statusQueryCompleted;
				MSS_StatusQueryCompletedEventHandler mSSStatusQueryCompletedEventHandler1;
				do
				{
					mSSStatusQueryCompletedEventHandler1 = mSSStatusQueryCompletedEventHandler;
					MSS_StatusQueryCompletedEventHandler mSSStatusQueryCompletedEventHandler2 = (MSS_StatusQueryCompletedEventHandler)Delegate.Combine(mSSStatusQueryCompletedEventHandler1, value);
					mSSStatusQueryCompletedEventHandler = Interlocked.CompareExchange<MSS_StatusQueryCompletedEventHandler>(ref this.statusQueryCompleted, mSSStatusQueryCompletedEventHandler2, mSSStatusQueryCompletedEventHandler1);
				}
				while ((object)mSSStatusQueryCompletedEventHandler != (object)mSSStatusQueryCompletedEventHandler1);
			}
			remove
			{
				MSS_StatusQueryCompletedEventHandler mSSStatusQueryCompletedEventHandler = this.statusQueryCompleted;
				MSS_StatusQueryCompletedEventHandler mSSStatusQueryCompletedEventHandler1;
				do
				{
					mSSStatusQueryCompletedEventHandler1 = mSSStatusQueryCompletedEventHandler;
					MSS_StatusQueryCompletedEventHandler mSSStatusQueryCompletedEventHandler2 = (MSS_StatusQueryCompletedEventHandler)Delegate.Remove(mSSStatusQueryCompletedEventHandler1, value);
					mSSStatusQueryCompletedEventHandler = Interlocked.CompareExchange<MSS_StatusQueryCompletedEventHandler>(ref this.statusQueryCompleted, mSSStatusQueryCompletedEventHandler2, mSSStatusQueryCompletedEventHandler1);
				}
				while ((object)mSSStatusQueryCompletedEventHandler != (object)mSSStatusQueryCompletedEventHandler1);
			}
		}

		public MSS_StatusQueryService()
		{
			this.SoapVersion = SoapProtocolVersion.Soap12;
            this.Url = ServiceConstants.MSS_STATUS_LOCATION;
		}

		[SoapRpcMethod("tns:MSS_StatusQuery", RequestNamespace="", ResponseNamespace="http://ralrovantech.com/mobilesignature/validation/soap", Use=SoapBindingUse.Literal)]
		[return: XmlElement("MSS_StatusResp")]
		public MSS_StatusRespType MSS_StatusQuery(MSS_StatusReqType MSS_StatusReq)
		{
			return (MSS_StatusRespType)base.Invoke("MSS_StatusQuery", new object[] { MSS_StatusReq })[0];
		}

		public IAsyncResult BeginMSS_StatusQuery(MSS_StatusReqType MSS_StatusReq, AsyncCallback callback, object asyncState)
		{
			return base.BeginInvoke("MSS_StatusQuery", new object[] { MSS_StatusReq }, callback, asyncState);
		}

		public MSS_StatusRespType EndMSS_StatusQuery(IAsyncResult asyncResult)
		{
			return (MSS_StatusRespType)base.EndInvoke(asyncResult)[0];
		}

		public void MSS_StatusQueryAsync(MSS_StatusReqType MSS_StatusReq)
		{
			this.MSS_StatusQueryAsync(MSS_StatusReq, null);
		}

		public void MSS_StatusQueryAsync(MSS_StatusReqType MSS_StatusReq, object userState)
		{
			if (this.statusQueryOperationCompleted == null)
			{
				this.statusQueryOperationCompleted = new SendOrPostCallback(this.OnStatusQueryOperationCompleted);
			}
            base.InvokeAsync("MSS_StatusQuery", new object[] { MSS_StatusReq }, this.statusQueryOperationCompleted, userState);
		}

		private void OnStatusQueryOperationCompleted(object arg)
		{
			if (this.statusQueryCompleted != null)
			{
				InvokeCompletedEventArgs invokeCompletedEventArg = (InvokeCompletedEventArgs)arg;
				this.statusQueryCompleted(this, new MSS_StatusQueryCompletedEventArgs(invokeCompletedEventArg.Results, invokeCompletedEventArg.Error, invokeCompletedEventArg.Cancelled, invokeCompletedEventArg.UserState));
			}
		}

		public new void CancelAsync(object userState)
		{
			base.CancelAsync(userState);
		}
	}

	[GeneratedCode("wsdl", "4.0.30319.1")]
	public delegate void MSS_StatusQueryCompletedEventHandler(object sender, MSS_StatusQueryCompletedEventArgs e);
}
