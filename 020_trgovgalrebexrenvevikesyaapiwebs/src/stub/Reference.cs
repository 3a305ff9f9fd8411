namespace tr.gov.galrebex.renvevik.esya.api.webservice.mssclient.ralrovan.stub {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://uri.etsi.org/TS102204/v1.1.2#")]
    public partial class MSS_SignatureReqType: MessageAbstractType {
        
        private MobileUserType mobileUserField;
        
        private DataType dataToBeSignedField;
        
        private DataType dataToBeDisplayedField;
        
        private mssURIType signatureProfileField;
        
        private AdditionalServiceType[] additionalServicesField;
        
        private mssURIType mSS_FormatField;
        
        private KeyReferenceType keyReferenceField;
        
        private SignatureProfileComparisonType signatureProfileComparisonField;
        
        private bool signatureProfileComparisonFieldSpecified;
        
        private System.DateTime validityDateField;
        
        private bool validityDateFieldSpecified;
        
        private string timeOutField;
        
        private MessagingModeType messagingModeField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public MobileUserType MobileUser {
            get {
                return this.mobileUserField;
            }
            set {
                this.mobileUserField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public DataType DataToBeSigned {
            get {
                return this.dataToBeSignedField;
            }
            set {
                this.dataToBeSignedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public DataType DataToBeDisplayed {
            get {
                return this.dataToBeDisplayedField;
            }
            set {
                this.dataToBeDisplayedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public mssURIType SignatureProfile {
            get {
                return this.signatureProfileField;
            }
            set {
                this.signatureProfileField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=4)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Service", IsNullable=false)]
        public AdditionalServiceType[] AdditionalServices {
            get {
                return this.additionalServicesField;
            }
            set {
                this.additionalServicesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public mssURIType MSS_Format {
            get {
                return this.mSS_FormatField;
            }
            set {
                this.mSS_FormatField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public KeyReferenceType KeyReference {
            get {
                return this.keyReferenceField;
            }
            set {
                this.keyReferenceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public SignatureProfileComparisonType SignatureProfileComparison {
            get {
                return this.signatureProfileComparisonField;
            }
            set {
                this.signatureProfileComparisonField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SignatureProfileComparisonSpecified {
            get {
                return this.signatureProfileComparisonFieldSpecified;
            }
            set {
                this.signatureProfileComparisonFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.DateTime ValidityDate {
            get {
                return this.validityDateField;
            }
            set {
                this.validityDateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValidityDateSpecified {
            get {
                return this.validityDateFieldSpecified;
            }
            set {
                this.validityDateFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="positiveInteger")]
        public string TimeOut {
            get {
                return this.timeOutField;
            }
            set {
                this.timeOutField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public MessagingModeType MessagingMode {
            get {
                return this.messagingModeField;
            }
            set {
                this.messagingModeField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="MSS_ProfileQuery", WrapperNamespace="", IsWrapped=true)]
    public partial class MSS_ProfileQueryRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public MSS_ProfileReqType MSS_ProfileReq;
        
        public MSS_ProfileQueryRequest() {
        }
        
        public MSS_ProfileQueryRequest(MSS_ProfileReqType MSS_ProfileReq) {
            this.MSS_ProfileReq = MSS_ProfileReq;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="MSS_ProfileQueryResponse", WrapperNamespace="http://ralrovantech.com/mobilesignature/validation/soap", IsWrapped=true)]
    public partial class MSS_ProfileQueryResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public MSS_ProfileRespType MSS_ProfileResp;
        
        public MSS_ProfileQueryResponse() {
        }
        
        public MSS_ProfileQueryResponse(MSS_ProfileRespType MSS_ProfileResp) {
            this.MSS_ProfileResp = MSS_ProfileResp;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="MSS_StatusQuery", WrapperNamespace="", IsWrapped=true)]
    public partial class MSS_StatusQueryRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public MSS_StatusReqType MSS_StatusReq;
        
        public MSS_StatusQueryRequest() {
        }
        
        public MSS_StatusQueryRequest(MSS_StatusReqType MSS_StatusReq) {
            this.MSS_StatusReq = MSS_StatusReq;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="MSS_StatusQueryResponse", WrapperNamespace="http://ralrovantech.com/mobilesignature/validation/soap", IsWrapped=true)]
    public partial class MSS_StatusQueryResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public MSS_StatusRespType MSS_StatusResp;
        
        public MSS_StatusQueryResponse() {
        }
        
        public MSS_StatusQueryResponse(MSS_StatusRespType MSS_StatusResp) {
            this.MSS_StatusResp = MSS_StatusResp;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="MSS_Signature", WrapperNamespace="", IsWrapped=true)]
    public partial class MSS_SignatureRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public MSS_SignatureReqType MSS_SignatureReq;
        
        public MSS_SignatureRequest() {
        }
        
        public MSS_SignatureRequest(MSS_SignatureReqType MSS_SignatureReq) {
            this.MSS_SignatureReq = MSS_SignatureReq;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="MSS_SignatureResponse", WrapperNamespace="http://ralrovantech.com/mobilesignature/validation/soap", IsWrapped=true)]
    public partial class MSS_SignatureResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public MSS_SignatureRespType MSS_SignatureResp;
        
        public MSS_SignatureResponse() {
        }
        
        public MSS_SignatureResponse(MSS_SignatureRespType MSS_SignatureResp) {
            this.MSS_SignatureResp = MSS_SignatureResp;
        }
    }
}
