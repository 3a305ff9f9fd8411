namespace TalleZo.MobileSignatureService {
    using System.Diagnostics;
    using System.ServiceModel;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class MobileSignatureServiceSoapClient : System.ServiceModel.ClientBase<TalleZo.MobileSignatureService.MobileSignatureServiceSoap>, TalleZo.MobileSignatureService.MobileSignatureServiceSoap {
        public MobileSignatureServiceSoapClient() {
        }
        
        public MobileSignatureServiceSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public MobileSignatureServiceSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public MobileSignatureServiceSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public MobileSignatureServiceSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        TalleZo.MobileSignatureService.setCertificateInitialsResponse TalleZo.MobileSignatureService.MobileSignatureServiceSoap.setCertificateInitials(TalleZo.MobileSignatureService.setCertificateInitialsRequest request) {
            return base.Channel.setCertificateInitials(request);
        }
        
        public void setCertificateInitials(string phoneNumber, int iOperator) {
            TalleZo.MobileSignatureService.setCertificateInitialsRequest inValue = new TalleZo.MobileSignatureService.setCertificateInitialsRequest();
            inValue.Body = new TalleZo.MobileSignatureService.setCertificateInitialsRequestBody();
            inValue.Body.phoneNumber = phoneNumber;
            inValue.Body.iOperator = iOperator;
            TalleZo.MobileSignatureService.setCertificateInitialsResponse retVal = ((TalleZo.MobileSignatureService.MobileSignatureServiceSoap)(this)).setCertificateInitials(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        TalleZo.MobileSignatureService.SignHashResponse TalleZo.MobileSignatureService.MobileSignatureServiceSoap.SignHash(TalleZo.MobileSignatureService.SignHashRequest request) {
            return base.Channel.SignHash(request);
        }
        
        public string SignHash(string hashForSign64, string displayText, string phoneNumber, int iOperator) {
            TalleZo.MobileSignatureService.SignHashRequest inValue = new TalleZo.MobileSignatureService.SignHashRequest();
            inValue.Body = new TalleZo.MobileSignatureService.SignHashRequestBody();
            inValue.Body.hashForSign64 = hashForSign64;
            inValue.Body.displayText = displayText;
            inValue.Body.phoneNumber = phoneNumber;
            inValue.Body.iOperator = iOperator;
            TalleZo.MobileSignatureService.SignHashResponse retVal = ((TalleZo.MobileSignatureService.MobileSignatureServiceSoap)(this)).SignHash(inValue);
            return retVal.Body.SignHashResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        TalleZo.MobileSignatureService.getSigningCertResponse TalleZo.MobileSignatureService.MobileSignatureServiceSoap.getSigningCert(TalleZo.MobileSignatureService.getSigningCertRequest request) {
            return base.Channel.getSigningCert(request);
        }
        
        public string getSigningCert(TalleZo.MobileSignatureService.Operator gsmOperator) {
            TalleZo.MobileSignatureService.getSigningCertRequest inValue = new TalleZo.MobileSignatureService.getSigningCertRequest();
            inValue.Body = new TalleZo.MobileSignatureService.getSigningCertRequestBody();
            inValue.Body.gsmOperator = gsmOperator;
            TalleZo.MobileSignatureService.getSigningCertResponse retVal = ((TalleZo.MobileSignatureService.MobileSignatureServiceSoap)(this)).getSigningCert(inValue);
            return retVal.Body.getSigningCertResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        TalleZo.MobileSignatureService.getSigningCertAttrResponse TalleZo.MobileSignatureService.MobileSignatureServiceSoap.getSigningCertAttr(TalleZo.MobileSignatureService.getSigningCertAttrRequest request) {
            return base.Channel.getSigningCertAttr(request);
        }
        
        public string getSigningCertAttr(TalleZo.MobileSignatureService.Operator gsmOperator) {
            TalleZo.MobileSignatureService.getSigningCertAttrRequest inValue = new TalleZo.MobileSignatureService.getSigningCertAttrRequest();
            inValue.Body = new TalleZo.MobileSignatureService.getSigningCertAttrRequestBody();
            inValue.Body.gsmOperator = gsmOperator;
            TalleZo.MobileSignatureService.getSigningCertAttrResponse retVal = ((TalleZo.MobileSignatureService.MobileSignatureServiceSoap)(this)).getSigningCertAttr(inValue);
            return retVal.Body.getSigningCertAttrResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        TalleZo.MobileSignatureService.getSigningCertAttrv2Response TalleZo.MobileSignatureService.MobileSignatureServiceSoap.getSigningCertAttrv2(TalleZo.MobileSignatureService.getSigningCertAttrv2Request request) {
            return base.Channel.getSigningCertAttrv2(request);
        }
        
        public string getSigningCertAttrv2(TalleZo.MobileSignatureService.Operator gsmOperator) {
            TalleZo.MobileSignatureService.getSigningCertAttrv2Request inValue = new TalleZo.MobileSignatureService.getSigningCertAttrv2Request();
            inValue.Body = new TalleZo.MobileSignatureService.getSigningCertAttrv2RequestBody();
            inValue.Body.gsmOperator = gsmOperator;
            TalleZo.MobileSignatureService.getSigningCertAttrv2Response retVal = ((TalleZo.MobileSignatureService.MobileSignatureServiceSoap)(this)).getSigningCertAttrv2(inValue);
            return retVal.Body.getSigningCertAttrv2Result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        TalleZo.MobileSignatureService.getSignerIdentifierResponse TalleZo.MobileSignatureService.MobileSignatureServiceSoap.getSignerIdentifier(TalleZo.MobileSignatureService.getSignerIdentifierRequest request) {
            return base.Channel.getSignerIdentifier(request);
        }
        
        public string getSignerIdentifier(TalleZo.MobileSignatureService.Operator gsmOperator) {
            TalleZo.MobileSignatureService.getSignerIdentifierRequest inValue = new TalleZo.MobileSignatureService.getSignerIdentifierRequest();
            inValue.Body = new TalleZo.MobileSignatureService.getSignerIdentifierRequestBody();
            inValue.Body.gsmOperator = gsmOperator;
            TalleZo.MobileSignatureService.getSignerIdentifierResponse retVal = ((TalleZo.MobileSignatureService.MobileSignatureServiceSoap)(this)).getSignerIdentifier(inValue);
            return retVal.Body.getSignerIdentifierResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        TalleZo.MobileSignatureService.getDigestAlgResponse TalleZo.MobileSignatureService.MobileSignatureServiceSoap.getDigestAlg(TalleZo.MobileSignatureService.getDigestAlgRequest request) {
            return base.Channel.getDigestAlg(request);
        }
        
        public string getDigestAlg(TalleZo.MobileSignatureService.Operator gsmOperator) {
            TalleZo.MobileSignatureService.getDigestAlgRequest inValue = new TalleZo.MobileSignatureService.getDigestAlgRequest();
            inValue.Body = new TalleZo.MobileSignatureService.getDigestAlgRequestBody();
            inValue.Body.gsmOperator = gsmOperator;
            TalleZo.MobileSignatureService.getDigestAlgResponse retVal = ((TalleZo.MobileSignatureService.MobileSignatureServiceSoap)(this)).getDigestAlg(inValue);
            return retVal.Body.getDigestAlgResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        TalleZo.MobileSignatureService.GetVodafoneFingerPrintResponse TalleZo.MobileSignatureService.MobileSignatureServiceSoap.GetVodafoneFingerPrint(TalleZo.MobileSignatureService.GetVodafoneFingerPrintRequest request) {
            return base.Channel.GetVodafoneFingerPrint(request);
        }
        
        public TalleZo.MobileSignatureService.VodafoneFingerPrintResult GetVodafoneFingerPrint(string phoneNumber, string base64Hash) {
            TalleZo.MobileSignatureService.GetVodafoneFingerPrintRequest inValue = new TalleZo.MobileSignatureService.GetVodafoneFingerPrintRequest();
            inValue.Body = new TalleZo.MobileSignatureService.GetVodafoneFingerPrintRequestBody();
            inValue.Body.phoneNumber = phoneNumber;
            inValue.Body.base64Hash = base64Hash;
            TalleZo.MobileSignatureService.GetVodafoneFingerPrintResponse retVal = ((TalleZo.MobileSignatureService.MobileSignatureServiceSoap)(this)).GetVodafoneFingerPrint(inValue);
            return retVal.Body.GetVodafoneFingerPrintResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        TalleZo.MobileSignatureService.GetVodafoneSignatureResponse TalleZo.MobileSignatureService.MobileSignatureServiceSoap.GetVodafoneSignature(TalleZo.MobileSignatureService.GetVodafoneSignatureRequest request) {
            return base.Channel.GetVodafoneSignature(request);
        }
        
        public string GetVodafoneSignature(TalleZo.MobileSignatureService.VodafoneMobileSignReq signatureReq) {
            TalleZo.MobileSignatureService.GetVodafoneSignatureRequest inValue = new TalleZo.MobileSignatureService.GetVodafoneSignatureRequest();
            inValue.Body = new TalleZo.MobileSignatureService.GetVodafoneSignatureRequestBody();
            inValue.Body.signatureReq = signatureReq;
            TalleZo.MobileSignatureService.GetVodafoneSignatureResponse retVal = ((TalleZo.MobileSignatureService.MobileSignatureServiceSoap)(this)).GetVodafoneSignature(inValue);
            return retVal.Body.GetVodafoneSignatureResult;
        }
    }
}
