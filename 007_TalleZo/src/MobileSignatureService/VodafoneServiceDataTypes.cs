namespace TalleZo.MobileSignatureService
{
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="VodafoneFingerPrintResult", Namespace="http://Solrafen/MobileSigner")]
    [global::System.SerializableAttribute()]
    public class VodafoneFingerPrintResult : object, global::System.Runtime.Serialization.IExtensibleDataObject, global::System.ComponentModel.INotifyPropertyChanged {
        
        [global::System.NonSerializedAttribute()]
        private global::System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FingerPrintField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string HashOfSignedAttributesField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SignedAttributesBytesField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UserCertField;

        [global::System.ComponentModel.BrowsableAttribute(false)]
        public global::System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string FingerPrint {
            get {
                return this.FingerPrintField;
            }
            set {
                if ((object.ReferenceEquals(this.FingerPrintField, value) != true)) {
                    this.FingerPrintField = value;
                    this.RaisePropertyChanged("FingerPrint");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string HashOfSignedAttributes {
            get {
                return this.HashOfSignedAttributesField;
            }
            set {
                if ((object.ReferenceEquals(this.HashOfSignedAttributesField, value) != true)) {
                    this.HashOfSignedAttributesField = value;
                    this.RaisePropertyChanged("HashOfSignedAttributes");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string SignedAttributesBytes {
            get {
                return this.SignedAttributesBytesField;
            }
            set {
                if ((object.ReferenceEquals(this.SignedAttributesBytesField, value) != true)) {
                    this.SignedAttributesBytesField = value;
                    this.RaisePropertyChanged("SignedAttributesBytes");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string UserCert {
            get {
                return this.UserCertField;
            }
            set {
                if ((object.ReferenceEquals(this.UserCertField, value) != true)) {
                    this.UserCertField = value;
                    this.RaisePropertyChanged("UserCert");
                }
            }
        }
        
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// Vodafone a Gidecek olan veri

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="VodafoneMobileSignReq", Namespace="http://Solrafen/MobileSigner")]
    [global::System.SerializableAttribute()]
    public class VodafoneMobileSignReq : object, global::System.Runtime.Serialization.IExtensibleDataObject, global::System.ComponentModel.INotifyPropertyChanged {
        [global::System.NonSerializedAttribute()]
        private global::System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private TalleZo.MobileSignatureService.VodafoneFingerPrintResult FingerPrintResultField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string HashForSign64Field;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PhoneNumberField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DisplayTextField;

        [global::System.ComponentModel.BrowsableAttribute(false)]
        public global::System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public TalleZo.MobileSignatureService.VodafoneFingerPrintResult FingerPrintResult {
            get {
                return this.FingerPrintResultField;
            }
            set {
                if ((object.ReferenceEquals(this.FingerPrintResultField, value) != true)) {
                    this.FingerPrintResultField = value;
                    this.RaisePropertyChanged("FingerPrintResult");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string HashForSign64 {
            get {
                return this.HashForSign64Field;
            }
            set {
                if ((object.ReferenceEquals(this.HashForSign64Field, value) != true)) {
                    this.HashForSign64Field = value;
                    this.RaisePropertyChanged("HashForSign64");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string PhoneNumber {
            get {
                return this.PhoneNumberField;
            }
            set {
                if ((object.ReferenceEquals(this.PhoneNumberField, value) != true)) {
                    this.PhoneNumberField = value;
                    this.RaisePropertyChanged("PhoneNumber");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string DisplayText {
            get {
                return this.DisplayTextField;
            }
            set {
                if ((object.ReferenceEquals(this.DisplayTextField, value) != true)) {
                    this.DisplayTextField = value;
                    this.RaisePropertyChanged("DisplayText");
                }
            }
        }
        
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

   

    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://Solrafen/MobileSigner")]
    public class SignHashRequestBody {

        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string hashForSign64;

        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string displayText;

        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string phoneNumber;

        [global::System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public int iOperator;
        
        public SignHashRequestBody() {
        }
        
        public SignHashRequestBody(string hashForSign64, string displayText, string phoneNumber, int iOperator) {
            this.hashForSign64 = hashForSign64;
            this.displayText = displayText;
            this.phoneNumber = phoneNumber;
            this.iOperator = iOperator;
        }
    }

    

}
