namespace ZenlaNia
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.Runtime.InteropServices;
    using TelroNex;


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.33440")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="EDefterWSServiceSoapBinding", Namespace="http://webservice.edefter.seltatia.gov.tr/")]
    public class EDefterWSService : SeltatiaWsServiceBase {
        private bool useDefaultCredentialsSetExplicitly;

        // The endpoints come from the program's config file (appSettings EDefterWsTestUrl, EDefterWsCanliUrl), read from
        // the file itself: under Mono, System.Web's configuration takes over ConfigurationManager.AppSettings once an
        // ASMX client is made outside the default application domain.
        public EDefterWSService() {            
            this.SoapVersion = System.Web.Services.Protocols.SoapProtocolVersion.Soap12;
            if (ImzalamaIslemleri.TestOrCanli == "Test")
            {
                this.Url = System.Configuration.ConfigurationManager.OpenExeConfiguration(System.Configuration.ConfigurationUserLevel.None).AppSettings.Settings["EDefterWsTestUrl"]?.Value;
            }
            else
            {
                this.Url = System.Configuration.ConfigurationManager.OpenExeConfiguration(System.Configuration.ConfigurationUserLevel.None).AppSettings.Settings["EDefterWsCanliUrl"]?.Value;
            }            
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }

        /// <remarks/>
        public event sendDocumentFileCompletedEventHandler sendDocumentFileCompleted;
        
        /// <remarks/>
        public event getBatchStatusCompletedEventHandler getBatchStatusCompleted;
        
        /// <remarks/>
        public event receiveDocumentFileCompletedEventHandler receiveDocumentFileCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:SendDocumentFile", RequestNamespace="http://webservice.edefter.seltatia.gov.tr/", ResponseNamespace="http://webservice.edefter.seltatia.gov.tr/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string sendDocumentFile([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] attachment Attachment) {
            return ((string)(this.Invoke("sendDocumentFile", new object[] {
                        Attachment})[0]));
        }
        
        /// <remarks/>
        public void sendDocumentFileAsync(attachment Attachment) {
            this.sendDocumentFileAsync(Attachment, null);
        }
        private System.Threading.SendOrPostCallback sendDocumentFileOperationCompleted;

        /// <remarks/>
        public void sendDocumentFileAsync(attachment Attachment, object userState) {
            if ((this.sendDocumentFileOperationCompleted == null)) {
                this.sendDocumentFileOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsendDocumentFileOperationCompleted);
            }
            this.InvokeAsync("sendDocumentFile", new object[] {
                        Attachment}, this.sendDocumentFileOperationCompleted, userState);
        }
        
        private void OnsendDocumentFileOperationCompleted(object arg) {
            if ((this.sendDocumentFileCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.sendDocumentFileCompleted(this, new sendDocumentFileCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:GetBatchStatus", RequestNamespace="http://webservice.edefter.seltatia.gov.tr/", ResponseNamespace="http://webservice.edefter.seltatia.gov.tr/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public durum getBatchStatus([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string paketID) {
            return ((durum)(this.Invoke("getBatchStatus", new object[] {
                        paketID})[0]));
        }
        
        /// <remarks/>
        public void getBatchStatusAsync(string paketID) {
            this.getBatchStatusAsync(paketID, null);
        }
        private System.Threading.SendOrPostCallback getBatchStatusOperationCompleted;

        /// <remarks/>
        public void getBatchStatusAsync(string paketID, object userState) {
            if ((this.getBatchStatusOperationCompleted == null)) {
                this.getBatchStatusOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetBatchStatusOperationCompleted);
            }
            this.InvokeAsync("getBatchStatus", new object[] {
                        paketID}, this.getBatchStatusOperationCompleted, userState);
        }
        
        private void OngetBatchStatusOperationCompleted(object arg) {
            if ((this.getBatchStatusCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getBatchStatusCompleted(this, new getBatchStatusCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:ReceiveDocumentFile", RequestNamespace="http://webservice.edefter.seltatia.gov.tr/", ResponseNamespace="http://webservice.edefter.seltatia.gov.tr/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public attachment receiveDocumentFile([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string PaketID) {
            return ((attachment)(this.Invoke("receiveDocumentFile", new object[] {
                        PaketID})[0]));
        }
        
        /// <remarks/>
        public void receiveDocumentFileAsync(string PaketID) {
            this.receiveDocumentFileAsync(PaketID, null);
        }
        private System.Threading.SendOrPostCallback receiveDocumentFileOperationCompleted;

        /// <remarks/>
        public void receiveDocumentFileAsync(string PaketID, object userState) {
            if ((this.receiveDocumentFileOperationCompleted == null)) {
                this.receiveDocumentFileOperationCompleted = new System.Threading.SendOrPostCallback(this.OnreceiveDocumentFileOperationCompleted);
            }
            this.InvokeAsync("receiveDocumentFile", new object[] {
                        PaketID}, this.receiveDocumentFileOperationCompleted, userState);
        }
        
        private void OnreceiveDocumentFileOperationCompleted(object arg) {
            if ((this.receiveDocumentFileCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.receiveDocumentFileCompleted(this, new receiveDocumentFileCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.33440")]
    public delegate void sendDocumentFileCompletedEventHandler(object sender, sendDocumentFileCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.33440")]
    public delegate void getBatchStatusCompletedEventHandler(object sender, getBatchStatusCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.33440")]
    public delegate void receiveDocumentFileCompletedEventHandler(object sender, receiveDocumentFileCompletedEventArgs e);    

    [Guid("42B3FE11-8661-4530-8689-023FDC5C6CB3")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public abstract class SeltatiaConnectServiceBase<T> where T : Microsoft.Web.Services3.WebServicesClientProtocol, new()
    {
#pragma warning disable CA1859 // Change return type of method to increase performance
        protected T CreateClient()
#pragma warning restore CA1859 // Change return type of method to increase performance
        {
            var ws = new T();

            var token = new Microsoft.Web.Services3.Security.Tokens.X509SecurityToken(ImzalamaIslemleri.SmartCardX509Certificate2());
            ws.RequestSoapContext.Security.Tokens.Add(token);

            var elements = new CustomSoapMessageSignature(token);
            ws.RequestSoapContext.Security.Elements.Add(elements);

            return ws;
        }
    }

    public abstract class SeltatiaWsServiceBase : Microsoft.Web.Services3.WebServicesClientProtocol
    {
        private const string FAULT_CONTENT_TYPE = "application/soap+xml;charset=UTF-8";

        protected override System.Xml.XmlReader GetReaderForMessage(SoapClientMessage message, int bufferSize)
        {
            if (FAULT_CONTENT_TYPE.Equals(message.ContentType, StringComparison.CurrentCultureIgnoreCase))
                RequireMtom = false;

            return base.GetReaderForMessage(message, bufferSize);
        }

        protected override System.Net.WebResponse GetWebResponse(System.Net.WebRequest request)
        {
            RequireMtom = true;
            return base.GetWebResponse(request);
        }

        public string ToStringFromStream(System.IO.Stream stream)
        {
            stream.Position = 0;
            using (var reader = new System.IO.StreamReader(stream, System.Text.Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }
    }

    [Guid("783DC298-D683-41B9-BE64-086FFB06F5CB")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class LedgerConnectService : SeltatiaConnectServiceBase<EDefterWSService>
    {
        public durum GetBatchStatus(string packageId)
        {
            using (var ws = CreateClient())
            {
                return ws.getBatchStatus(packageId);
            }
        }

        public string SendDocumentFile(attachment attachment)
        {
            using (var ws = CreateClient())
            {
                return ws.sendDocumentFile(attachment);
            }
        }

        public attachment ReceiveDocumentFile(string packageId)
        {
            using (var ws = CreateClient())
            {
                return ws.receiveDocumentFile(packageId);
            }
        }
    }
}
