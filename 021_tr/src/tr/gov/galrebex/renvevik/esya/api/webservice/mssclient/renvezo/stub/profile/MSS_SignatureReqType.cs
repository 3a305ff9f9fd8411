using System;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace tr.gov.galrebex.renvevik.esya.api.webservice.mssclient.renvezo.stub.profile
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ap.services.mssp.ega.com.tr")]
    public class MSS_SignatureReqType : MessageAbstractType
    {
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
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 0)]
        public MobileUserType MobileUser
        {
            get
            {
                return this.mobileUserField;
            }
            set
            {
                this.mobileUserField = value;
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 1)]
        public DataType DataToBeSigned
        {
            get
            {
                return this.dataToBeSignedField;
            }
            set
            {
                this.dataToBeSignedField = value;
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 2)]
        public DataType DataToBeDisplayed
        {
            get
            {
                return this.dataToBeDisplayedField;
            }
            set
            {
                this.dataToBeDisplayedField = value;
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 3)]
        public mssURIType SignatureProfile
        {
            get
            {
                return this.signatureProfileField;
            }
            set
            {
                this.signatureProfileField = value;
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 4)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Service", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
        public AdditionalServiceType[] AdditionalServices
        {
            get
            {
                return this.additionalServicesField;
            }
            set
            {
                this.additionalServicesField = value;
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 5)]
        public mssURIType MSS_Format
        {
            get
            {
                return this.mSS_FormatField;
            }
            set
            {
                this.mSS_FormatField = value;
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 6)]
        public KeyReferenceType KeyReference
        {
            get
            {
                return this.keyReferenceField;
            }
            set
            {
                this.keyReferenceField = value;
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 7)]
        public SignatureProfileComparisonType SignatureProfileComparison
        {
            get
            {
                return this.signatureProfileComparisonField;
            }
            set
            {
                this.signatureProfileComparisonField = value;
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SignatureProfileComparisonSpecified
        {
            get
            {
                return this.signatureProfileComparisonFieldSpecified;
            }
            set
            {
                this.signatureProfileComparisonFieldSpecified = value;
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.DateTime ValidityDate
        {
            get
            {
                return this.validityDateField;
            }
            set
            {
                this.validityDateField = value;
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValidityDateSpecified
        {
            get
            {
                return this.validityDateFieldSpecified;
            }
            set
            {
                this.validityDateFieldSpecified = value;
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "positiveInteger")]
        public string TimeOut
        {
            get
            {
                return this.timeOutField;
            }
            set
            {
                this.timeOutField = value;
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public MessagingModeType MessagingMode
        {
            get
            {
                return this.messagingModeField;
            }
            set
            {
                this.messagingModeField = value;
            }
        }
    }
}
