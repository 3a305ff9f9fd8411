using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;

namespace tr.gov.galrebex.renvevik.esya.api.webservice.mssclient.ralrovan.stub
{
	[GeneratedCode("wsdl", "4.0.30319.1"), DebuggerStepThrough, DesignerCategory("code")]
	public class MSS_StatusQueryCompletedEventArgs : AsyncCompletedEventArgs
	{
		private object[] results;

		public MSS_StatusRespType Result
		{
			get
			{
				this.RaiseExceptionIfNecessary();
				return (MSS_StatusRespType)this.results[0];
			}
		}

		internal MSS_StatusQueryCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
		{
			this.results = results;
		}
	}
}
