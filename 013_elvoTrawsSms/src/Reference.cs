namespace elvoTra.ws_Sms {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ws_Sms.Service1Soap")]
    public interface Service1Soap {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/sendSingleSMS", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string sendSingleSMS(string username, string password, string numbers, string message, string origin, string sd, string ed);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/sendSingleSMS", ReplyAction="*")]
        System.Threading.Tasks.Task<string> sendSingleSMSAsync(string username, string password, string numbers, string message, string origin, string sd, string ed);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/sendSingleSMSobj", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        SmsSonuc sendSingleSMSobj(string username, string password, string numbers, string message, string origin, string sd, string ed);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/sendSingleSMSobj", ReplyAction="*")]
        System.Threading.Tasks.Task<SmsSonuc> sendSingleSMSobjAsync(string username, string password, string numbers, string message, string origin, string sd, string ed);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/sendSingleSMSEndDate", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string sendSingleSMSEndDate(string username, string password, string numbers, string message, string origin, string sd, string ed);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/sendSingleSMSEndDate", ReplyAction="*")]
        System.Threading.Tasks.Task<string> sendSingleSMSEndDateAsync(string username, string password, string numbers, string message, string origin, string sd, string ed);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/sendSingleSMSXML", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string sendSingleSMSXML(string username, string password, string XML);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/sendSingleSMSXML", ReplyAction="*")]
        System.Threading.Tasks.Task<string> sendSingleSMSXMLAsync(string username, string password, string XML);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/sendNtoNSMS", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string sendNtoNSMS(string username, string password, string xmData, string origin, string sd, string ed);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/sendNtoNSMS", ReplyAction="*")]
        System.Threading.Tasks.Task<string> sendNtoNSMSAsync(string username, string password, string xmData, string origin, string sd, string ed);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/sendNtoNSMSobj", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        SmsSonuc sendNtoNSMSobj(string username, string password, string xmData, string origin, string sd, string ed);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/sendNtoNSMSobj", ReplyAction="*")]
        System.Threading.Tasks.Task<SmsSonuc> sendNtoNSMSobjAsync(string username, string password, string xmData, string origin, string sd, string ed);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/DLL_ALICI_EKLE", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string DLL_ALICI_EKLE(string username, string password, string xmData, string _mesajXML, string _MsgTime, string _startDateXML, string origin, int msgcount, int SPCallNumber);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/DLL_ALICI_EKLE", ReplyAction="*")]
        System.Threading.Tasks.Task<string> DLL_ALICI_EKLEAsync(string username, string password, string xmData, string _mesajXML, string _MsgTime, string _startDateXML, string origin, int msgcount, int SPCallNumber);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/sendSMSbyInteractive", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        void sendSMSbyInteractive(string ACODE, string UCODE, string Message, string senderGSM);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/sendSMSbyInteractive", ReplyAction="*")]
        System.Threading.Tasks.Task sendSMSbyInteractiveAsync(string ACODE, string UCODE, string Message, string senderGSM);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/SendGroupMessage", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string SendGroupMessage(string username, string password, string Message, string xml, string SendDate, string EndDate, string Origin);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/SendGroupMessage", ReplyAction="*")]
        System.Threading.Tasks.Task<string> SendGroupMessageAsync(string username, string password, string Message, string xml, string SendDate, string EndDate, string Origin);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/sendEmail", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        int sendEmail(string username, string password, string emailAdress, string subject, string messageText);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/sendEmail", ReplyAction="*")]
        System.Threading.Tasks.Task<int> sendEmailAsync(string username, string password, string emailAdress, string subject, string messageText);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/getSmsDetailFromID", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string getSmsDetailFromID(string username, string password, string msgid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/getSmsDetailFromID", ReplyAction="*")]
        System.Threading.Tasks.Task<string> getSmsDetailFromIDAsync(string username, string password, string msgid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/getSmsDetailFromIDList", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Sms[] getSmsDetailFromIDList(string username, string password, string msgid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/getSmsDetailFromIDList", ReplyAction="*")]
        System.Threading.Tasks.Task<Sms[]> getSmsDetailFromIDListAsync(string username, string password, string msgid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/getSmsDetailFromIDListbyStatus", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Sms[] getSmsDetailFromIDListbyStatus(string username, string password, string msgid, int BekleyenleriGetir);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/getSmsDetailFromIDListbyStatus", ReplyAction="*")]
        System.Threading.Tasks.Task<Sms[]> getSmsDetailFromIDListbyStatusAsync(string username, string password, string msgid, int BekleyenleriGetir);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/GetReportDetailbyNumber", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string GetReportDetailbyNumber(string username, string password, string reportStartDate, string reportEndDate, string number);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/GetReportDetailbyNumber", ReplyAction="*")]
        System.Threading.Tasks.Task<string> GetReportDetailbyNumberAsync(string username, string password, string reportStartDate, string reportEndDate, string number);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/reportSmsSummaryList", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        SmsPaket[] reportSmsSummaryList(string username, string password, string startdate, string enddate);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/reportSmsSummaryList", ReplyAction="*")]
        System.Threading.Tasks.Task<SmsPaket[]> reportSmsSummaryListAsync(string username, string password, string startdate, string enddate);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/reportSmsSummary", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Data.DataSet reportSmsSummary(string username, string password, string startdate, string enddate);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/reportSmsSummary", ReplyAction="*")]
        System.Threading.Tasks.Task<System.Data.DataSet> reportSmsSummaryAsync(string username, string password, string startdate, string enddate);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/GetUserInfo", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Kisi GetUserInfo(string username, string password);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/GetUserInfo", ReplyAction="*")]
        System.Threading.Tasks.Task<Kisi> GetUserInfoAsync(string username, string password);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/GetSubUserList", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        KisiAlt[] GetSubUserList(string username, string password);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/GetSubUserList", ReplyAction="*")]
        System.Threading.Tasks.Task<KisiAlt[]> GetSubUserListAsync(string username, string password);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/getSmsOriginatorList", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string getSmsOriginatorList(string username, string password);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/getSmsOriginatorList", ReplyAction="*")]
        System.Threading.Tasks.Task<string> getSmsOriginatorListAsync(string username, string password);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/getSmsOriginatorListbyList", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string[] getSmsOriginatorListbyList(string username, string password);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/getSmsOriginatorListbyList", ReplyAction="*")]
        System.Threading.Tasks.Task<string[]> getSmsOriginatorListbyListAsync(string username, string password);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/getBalckList", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        BlackListResult getBalckList(string username, string password, string date);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/getBalckList", ReplyAction="*")]
        System.Threading.Tasks.Task<BlackListResult> getBalckListAsync(string username, string password, string date);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/getGroupList", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Group[] getGroupList(string username, string password);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/getGroupList", ReplyAction="*")]
        System.Threading.Tasks.Task<Group[]> getGroupListAsync(string username, string password);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/getSMSCredit", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string getSMSCredit(string username, string password);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/getSMSCredit", ReplyAction="*")]
        System.Threading.Tasks.Task<string> getSMSCreditAsync(string username, string password);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/getCreditMobile", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string getCreditMobile(string username, string password);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/getCreditMobile", ReplyAction="*")]
        System.Threading.Tasks.Task<string> getCreditMobileAsync(string username, string password);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/getTTKontor", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        TTQuota getTTKontor(string username, string password);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/getTTKontor", ReplyAction="*")]
        System.Threading.Tasks.Task<TTQuota> getTTKontorAsync(string username, string password);
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://smsgateway.example/webservices/")]
    public partial class Sms {
        
        private string statuCodeField;
        
        private string messageField;
        
        private string dateField;
        
        private string dateError1Field;
        
        private string senderField;
        
        private string statuField;
        
        private string nummerField;
        
        private string textField;
        
        /// <remarks/>
        public string StatuCode {
            get {
                return this.statuCodeField;
            }
            set {
                this.statuCodeField = value;
            }
        }
        
        /// <remarks/>
        public string Message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
            }
        }
        
        /// <remarks/>
        public string Date {
            get {
                return this.dateField;
            }
            set {
                this.dateField = value;
            }
        }
        
        /// <remarks/>
        public string DateError1 {
            get {
                return this.dateError1Field;
            }
            set {
                this.dateError1Field = value;
            }
        }
        
        /// <remarks/>
        public string Sender {
            get {
                return this.senderField;
            }
            set {
                this.senderField = value;
            }
        }
        
        /// <remarks/>
        public string Statu {
            get {
                return this.statuField;
            }
            set {
                this.statuField = value;
            }
        }
        
        /// <remarks/>
        public string Nummer {
            get {
                return this.nummerField;
            }
            set {
                this.nummerField = value;
            }
        }
        
        /// <remarks/>
        public string Text {
            get {
                return this.textField;
            }
            set {
                this.textField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://smsgateway.example/webservices/")]
    public partial class SmsSonuc {
        
        private string errorField;
        
        private string messageListField;
        
        /// <remarks/>
        public string Error {
            get {
                return this.errorField;
            }
            set {
                this.errorField = value;
            }
        }
        
        /// <remarks/>
        public string MessageList {
            get {
                return this.messageListField;
            }
            set {
                this.messageListField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://smsgateway.example/webservices/")]
    public partial class SmsPaket {
        
        private string actionIdField;
        
        private string gonderilenField;
        
        private string iletilenField;
        
        private string iletilmeyenField;
        
        private string bekleyenField;
        
        private string sayfaSayisiField;
        
        private string kabulTarihiField;
        
        private string baslamaTarihiField;
        
        private string konsolidasyonTarihiField;
        
        private string eskiyeHazirlanmaTarihiField;
        
        private string baslamaZamaniField;
        
        private string gonderilenField2;
        
        private string iletilenField2;
        
        private string iletilmeyenField2;
        
        private string bekleyenField2;
        
        private string sayfaSayisiField2;
        
        /// <remarks/>
        public string ActionId {
            get {
                return this.actionIdField;
            }
            set {
                this.actionIdField = value;
            }
        }
        
        /// <remarks/>
        public string Gonderilen {
            get {
                return this.gonderilenField;
            }
            set {
                this.gonderilenField = value;
            }
        }
        
        /// <remarks/>
        public string Iletilen {
            get {
                return this.iletilenField;
            }
            set {
                this.iletilenField = value;
            }
        }
        
        /// <remarks/>
        public string Iletilmeyen {
            get {
                return this.iletilmeyenField;
            }
            set {
                this.iletilmeyenField = value;
            }
        }
        
        /// <remarks/>
        public string Bekleyen {
            get {
                return this.bekleyenField;
            }
            set {
                this.bekleyenField = value;
            }
        }
        
        /// <remarks/>
        public string SayfaSayisi {
            get {
                return this.sayfaSayisiField;
            }
            set {
                this.sayfaSayisiField = value;
            }
        }
        
        /// <remarks/>
        public string KabulTarihi {
            get {
                return this.kabulTarihiField;
            }
            set {
                this.kabulTarihiField = value;
            }
        }
        
        /// <remarks/>
        public string BaslamaTarihi {
            get {
                return this.baslamaTarihiField;
            }
            set {
                this.baslamaTarihiField = value;
            }
        }
        
        /// <remarks/>
        public string KonsolidasyonTarihi {
            get {
                return this.konsolidasyonTarihiField;
            }
            set {
                this.konsolidasyonTarihiField = value;
            }
        }
        
        /// <remarks/>
        public string EskiyeHazirlanmaTarihi {
            get {
                return this.eskiyeHazirlanmaTarihiField;
            }
            set {
                this.eskiyeHazirlanmaTarihiField = value;
            }
        }
        
        /// <remarks/>
        public string BaslamaZamani {
            get {
                return this.baslamaZamaniField;
            }
            set {
                this.baslamaZamaniField = value;
            }
        }
        
        /// <remarks/>
        public string Gonderilen2 {
            get {
                return this.gonderilenField2;
            }
            set {
                this.gonderilenField2 = value;
            }
        }
        
        /// <remarks/>
        public string Iletilen2 {
            get {
                return this.iletilenField2;
            }
            set {
                this.iletilenField2 = value;
            }
        }
        
        /// <remarks/>
        public string Iletilmeyen2 {
            get {
                return this.iletilmeyenField2;
            }
            set {
                this.iletilmeyenField2 = value;
            }
        }
        
        /// <remarks/>
        public string Bekleyen2 {
            get {
                return this.bekleyenField2;
            }
            set {
                this.bekleyenField2 = value;
            }
        }
        
        /// <remarks/>
        public string SayfaSayisi2 {
            get {
                return this.sayfaSayisiField2;
            }
            set {
                this.sayfaSayisiField2 = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://smsgateway.example/webservices/")]
    public partial class Kisi {
        
        private string adiField;
        
        private string soyadiField;
        
        private Rol rolField;
        
        private bool aktifMiField;
        
        /// <remarks/>
        public string Adi {
            get {
                return this.adiField;
            }
            set {
                this.adiField = value;
            }
        }
        
        /// <remarks/>
        public string Soyadi {
            get {
                return this.soyadiField;
            }
            set {
                this.soyadiField = value;
            }
        }
        
        /// <remarks/>
        public Rol Rol {
            get {
                return this.rolField;
            }
            set {
                this.rolField = value;
            }
        }
        
        /// <remarks/>
        public bool aktifMi {
            get {
                return this.aktifMiField;
            }
            set {
                this.aktifMiField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.2")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://smsgateway.example/webservices/")]
    public enum Rol {
        
        /// <remarks/>
        Admin,
        
        /// <remarks/>
        Kullanici,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://smsgateway.example/webservices/")]
    public partial class KisiAlt {
        
        private string userNameField;
        
        private string[] gsmField;
        
        /// <remarks/>
        public string UserName {
            get {
                return this.userNameField;
            }
            set {
                this.userNameField = value;
            }
        }
        
        /// <remarks/>
        public string[] Gsm {
            get {
                return this.gsmField;
            }
            set {
                this.gsmField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://smsgateway.example/webservices/")]
    public partial class BlackListResult {
        
        private ulong adedField;
        
        private string[] gsmField;
        
        /// <remarks/>
        public ulong Adet {
            get {
                return this.adedField;
            }
            set {
                this.adedField = value;
            }
        }
        
        /// <remarks/>
        public string[] Gsm {
            get {
                return this.gsmField;
            }
            set {
                this.gsmField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://smsgateway.example/webservices/")]
    public partial class Group {
        
        private string adiField;
        
        private string[] gsmListField;
        
        /// <remarks/>
        public string Adi {
            get {
                return this.adiField;
            }
            set {
                this.adiField = value;
            }
        }
        
        /// <remarks/>
        public string[] GsmList {
            get {
                return this.gsmListField;
            }
            set {
                this.gsmListField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.2")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://smsgateway.example/webservices/")]
    public partial class TTQuota {
        
        private string errorField;
        
        private ulong smsQuotaField;
        
        /// <remarks/>
        public string Error {
            get {
                return this.errorField;
            }
            set {
                this.errorField = value;
            }
        }
        
        /// <remarks/>
        public ulong SmsQuota {
            get {
                return this.smsQuotaField;
            }
            set {
                this.smsQuotaField = value;
            }
        }
    }
}
