// The message contracts and the Operator enum of the mobile-signature service proxy
// (MobileSignatureServiceSoap); the other half of the generated proxy is in the files next to this one.
namespace TalleZo.MobileSignatureService {
    using System.Runtime.Serialization;
    using System.ServiceModel;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="Operator", Namespace="http://Solrafen/MobileSigner")]
    public enum Operator : int {

        [EnumMemberAttribute()]
        RALROVAN = 0,

        [EnumMemberAttribute()]
        AVEA = 1,

        [EnumMemberAttribute()]
        VODAFONE = 2,

        [EnumMemberAttribute()]
        RENVEZO = 3,
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(IsWrapped=false)]
    public class setCertificateInitialsRequest {

        [MessageBodyMemberAttribute(Name="setCertificateInitials", Namespace="http://Solrafen/MobileSigner", Order=0)]
        public setCertificateInitialsRequestBody Body;

        public setCertificateInitialsRequest() {
        }

        public setCertificateInitialsRequest(setCertificateInitialsRequestBody Body) {
            this.Body = Body;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [DataContractAttribute(Namespace="http://Solrafen/MobileSigner")]
    public class setCertificateInitialsRequestBody {

        [DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string phoneNumber;

        [DataMemberAttribute(Order=1)]
        public int iOperator;

        public setCertificateInitialsRequestBody() {
        }

        public setCertificateInitialsRequestBody(string phoneNumber, int iOperator) {
            this.phoneNumber = phoneNumber;
            this.iOperator = iOperator;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(IsWrapped=false)]
    public class setCertificateInitialsResponse {

        [MessageBodyMemberAttribute(Name="setCertificateInitialsResponse", Namespace="http://Solrafen/MobileSigner", Order=0)]
        public setCertificateInitialsResponseBody Body;

        public setCertificateInitialsResponse() {
        }

        public setCertificateInitialsResponse(setCertificateInitialsResponseBody Body) {
            this.Body = Body;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [DataContractAttribute(Namespace="http://Solrafen/MobileSigner")]
    public class setCertificateInitialsResponseBody {

        public setCertificateInitialsResponseBody() {
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(IsWrapped=false)]
    public class SignHashRequest {

        [MessageBodyMemberAttribute(Name="SignHash", Namespace="http://Solrafen/MobileSigner", Order=0)]
        public SignHashRequestBody Body;

        public SignHashRequest() {
        }

        public SignHashRequest(SignHashRequestBody Body) {
            this.Body = Body;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(IsWrapped=false)]
    public class SignHashResponse {

        [MessageBodyMemberAttribute(Name="SignHashResponse", Namespace="http://Solrafen/MobileSigner", Order=0)]
        public SignHashResponseBody Body;

        public SignHashResponse() {
        }

        public SignHashResponse(SignHashResponseBody Body) {
            this.Body = Body;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [DataContractAttribute(Namespace="http://Solrafen/MobileSigner")]
    public class SignHashResponseBody {

        [DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string SignHashResult;

        public SignHashResponseBody() {
        }

        public SignHashResponseBody(string SignHashResult) {
            this.SignHashResult = SignHashResult;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(IsWrapped=false)]
    public class getSigningCertRequest {

        [MessageBodyMemberAttribute(Name="getSigningCert", Namespace="http://Solrafen/MobileSigner", Order=0)]
        public getSigningCertRequestBody Body;

        public getSigningCertRequest() {
        }

        public getSigningCertRequest(getSigningCertRequestBody Body) {
            this.Body = Body;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [DataContractAttribute(Namespace="http://Solrafen/MobileSigner")]
    public class getSigningCertRequestBody {

        [DataMemberAttribute(Order=0)]
        public TalleZo.MobileSignatureService.Operator gsmOperator;

        public getSigningCertRequestBody() {
        }

        public getSigningCertRequestBody(TalleZo.MobileSignatureService.Operator gsmOperator) {
            this.gsmOperator = gsmOperator;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(IsWrapped=false)]
    public class getSigningCertResponse {

        [MessageBodyMemberAttribute(Name="getSigningCertResponse", Namespace="http://Solrafen/MobileSigner", Order=0)]
        public getSigningCertResponseBody Body;

        public getSigningCertResponse() {
        }

        public getSigningCertResponse(getSigningCertResponseBody Body) {
            this.Body = Body;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [DataContractAttribute(Namespace="http://Solrafen/MobileSigner")]
    public class getSigningCertResponseBody {

        [DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string getSigningCertResult;

        public getSigningCertResponseBody() {
        }

        public getSigningCertResponseBody(string getSigningCertResult) {
            this.getSigningCertResult = getSigningCertResult;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(IsWrapped=false)]
    public class getSigningCertAttrRequest {

        [MessageBodyMemberAttribute(Name="getSigningCertAttr", Namespace="http://Solrafen/MobileSigner", Order=0)]
        public getSigningCertAttrRequestBody Body;

        public getSigningCertAttrRequest() {
        }

        public getSigningCertAttrRequest(getSigningCertAttrRequestBody Body) {
            this.Body = Body;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [DataContractAttribute(Namespace="http://Solrafen/MobileSigner")]
    public class getSigningCertAttrRequestBody {

        [DataMemberAttribute(Order=0)]
        public TalleZo.MobileSignatureService.Operator gsmOperator;

        public getSigningCertAttrRequestBody() {
        }

        public getSigningCertAttrRequestBody(TalleZo.MobileSignatureService.Operator gsmOperator) {
            this.gsmOperator = gsmOperator;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(IsWrapped=false)]
    public class getSigningCertAttrResponse {

        [MessageBodyMemberAttribute(Name="getSigningCertAttrResponse", Namespace="http://Solrafen/MobileSigner", Order=0)]
        public getSigningCertAttrResponseBody Body;

        public getSigningCertAttrResponse() {
        }

        public getSigningCertAttrResponse(getSigningCertAttrResponseBody Body) {
            this.Body = Body;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [DataContractAttribute(Namespace="http://Solrafen/MobileSigner")]
    public class getSigningCertAttrResponseBody {

        [DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string getSigningCertAttrResult;

        public getSigningCertAttrResponseBody() {
        }

        public getSigningCertAttrResponseBody(string getSigningCertAttrResult) {
            this.getSigningCertAttrResult = getSigningCertAttrResult;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(IsWrapped=false)]
    public class getSigningCertAttrv2Request {

        [MessageBodyMemberAttribute(Name="getSigningCertAttrv2", Namespace="http://Solrafen/MobileSigner", Order=0)]
        public getSigningCertAttrv2RequestBody Body;

        public getSigningCertAttrv2Request() {
        }

        public getSigningCertAttrv2Request(getSigningCertAttrv2RequestBody Body) {
            this.Body = Body;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [DataContractAttribute(Namespace="http://Solrafen/MobileSigner")]
    public class getSigningCertAttrv2RequestBody {

        [DataMemberAttribute(Order=0)]
        public TalleZo.MobileSignatureService.Operator gsmOperator;

        public getSigningCertAttrv2RequestBody() {
        }

        public getSigningCertAttrv2RequestBody(TalleZo.MobileSignatureService.Operator gsmOperator) {
            this.gsmOperator = gsmOperator;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(IsWrapped=false)]
    public class getSigningCertAttrv2Response {

        [MessageBodyMemberAttribute(Name="getSigningCertAttrv2Response", Namespace="http://Solrafen/MobileSigner", Order=0)]
        public getSigningCertAttrv2ResponseBody Body;

        public getSigningCertAttrv2Response() {
        }

        public getSigningCertAttrv2Response(getSigningCertAttrv2ResponseBody Body) {
            this.Body = Body;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [DataContractAttribute(Namespace="http://Solrafen/MobileSigner")]
    public class getSigningCertAttrv2ResponseBody {

        [DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string getSigningCertAttrv2Result;

        public getSigningCertAttrv2ResponseBody() {
        }

        public getSigningCertAttrv2ResponseBody(string getSigningCertAttrv2Result) {
            this.getSigningCertAttrv2Result = getSigningCertAttrv2Result;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(IsWrapped=false)]
    public class getSignerIdentifierRequest {

        [MessageBodyMemberAttribute(Name="getSignerIdentifier", Namespace="http://Solrafen/MobileSigner", Order=0)]
        public getSignerIdentifierRequestBody Body;

        public getSignerIdentifierRequest() {
        }

        public getSignerIdentifierRequest(getSignerIdentifierRequestBody Body) {
            this.Body = Body;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [DataContractAttribute(Namespace="http://Solrafen/MobileSigner")]
    public class getSignerIdentifierRequestBody {

        [DataMemberAttribute(Order=0)]
        public TalleZo.MobileSignatureService.Operator gsmOperator;

        public getSignerIdentifierRequestBody() {
        }

        public getSignerIdentifierRequestBody(TalleZo.MobileSignatureService.Operator gsmOperator) {
            this.gsmOperator = gsmOperator;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(IsWrapped=false)]
    public class getSignerIdentifierResponse {

        [MessageBodyMemberAttribute(Name="getSignerIdentifierResponse", Namespace="http://Solrafen/MobileSigner", Order=0)]
        public getSignerIdentifierResponseBody Body;

        public getSignerIdentifierResponse() {
        }

        public getSignerIdentifierResponse(getSignerIdentifierResponseBody Body) {
            this.Body = Body;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [DataContractAttribute(Namespace="http://Solrafen/MobileSigner")]
    public class getSignerIdentifierResponseBody {

        [DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string getSignerIdentifierResult;

        public getSignerIdentifierResponseBody() {
        }

        public getSignerIdentifierResponseBody(string getSignerIdentifierResult) {
            this.getSignerIdentifierResult = getSignerIdentifierResult;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(IsWrapped=false)]
    public class getDigestAlgRequest {

        [MessageBodyMemberAttribute(Name="getDigestAlg", Namespace="http://Solrafen/MobileSigner", Order=0)]
        public getDigestAlgRequestBody Body;

        public getDigestAlgRequest() {
        }

        public getDigestAlgRequest(getDigestAlgRequestBody Body) {
            this.Body = Body;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [DataContractAttribute(Namespace="http://Solrafen/MobileSigner")]
    public class getDigestAlgRequestBody {

        [DataMemberAttribute(Order=0)]
        public TalleZo.MobileSignatureService.Operator gsmOperator;

        public getDigestAlgRequestBody() {
        }

        public getDigestAlgRequestBody(TalleZo.MobileSignatureService.Operator gsmOperator) {
            this.gsmOperator = gsmOperator;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(IsWrapped=false)]
    public class getDigestAlgResponse {

        [MessageBodyMemberAttribute(Name="getDigestAlgResponse", Namespace="http://Solrafen/MobileSigner", Order=0)]
        public getDigestAlgResponseBody Body;

        public getDigestAlgResponse() {
        }

        public getDigestAlgResponse(getDigestAlgResponseBody Body) {
            this.Body = Body;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [DataContractAttribute(Namespace="http://Solrafen/MobileSigner")]
    public class getDigestAlgResponseBody {

        [DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string getDigestAlgResult;

        public getDigestAlgResponseBody() {
        }

        public getDigestAlgResponseBody(string getDigestAlgResult) {
            this.getDigestAlgResult = getDigestAlgResult;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(IsWrapped=false)]
    public class GetVodafoneFingerPrintRequest {

        [MessageBodyMemberAttribute(Name="GetVodafoneFingerPrint", Namespace="http://Solrafen/MobileSigner", Order=0)]
        public GetVodafoneFingerPrintRequestBody Body;

        public GetVodafoneFingerPrintRequest() {
        }

        public GetVodafoneFingerPrintRequest(GetVodafoneFingerPrintRequestBody Body) {
            this.Body = Body;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [DataContractAttribute(Namespace="http://Solrafen/MobileSigner")]
    public class GetVodafoneFingerPrintRequestBody {

        [DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string phoneNumber;

        [DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string base64Hash;

        public GetVodafoneFingerPrintRequestBody() {
        }

        public GetVodafoneFingerPrintRequestBody(string phoneNumber, string base64Hash) {
            this.phoneNumber = phoneNumber;
            this.base64Hash = base64Hash;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(IsWrapped=false)]
    public class GetVodafoneFingerPrintResponse {

        [MessageBodyMemberAttribute(Name="GetVodafoneFingerPrintResponse", Namespace="http://Solrafen/MobileSigner", Order=0)]
        public GetVodafoneFingerPrintResponseBody Body;

        public GetVodafoneFingerPrintResponse() {
        }

        public GetVodafoneFingerPrintResponse(GetVodafoneFingerPrintResponseBody Body) {
            this.Body = Body;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [DataContractAttribute(Namespace="http://Solrafen/MobileSigner")]
    public class GetVodafoneFingerPrintResponseBody {

        [DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public TalleZo.MobileSignatureService.VodafoneFingerPrintResult GetVodafoneFingerPrintResult;

        public GetVodafoneFingerPrintResponseBody() {
        }

        public GetVodafoneFingerPrintResponseBody(TalleZo.MobileSignatureService.VodafoneFingerPrintResult GetVodafoneFingerPrintResult) {
            this.GetVodafoneFingerPrintResult = GetVodafoneFingerPrintResult;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(IsWrapped=false)]
    public class GetVodafoneSignatureRequest {

        [MessageBodyMemberAttribute(Name="GetVodafoneSignature", Namespace="http://Solrafen/MobileSigner", Order=0)]
        public GetVodafoneSignatureRequestBody Body;

        public GetVodafoneSignatureRequest() {
        }

        public GetVodafoneSignatureRequest(GetVodafoneSignatureRequestBody Body) {
            this.Body = Body;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [DataContractAttribute(Namespace="http://Solrafen/MobileSigner")]
    public class GetVodafoneSignatureRequestBody {

        [DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public TalleZo.MobileSignatureService.VodafoneMobileSignReq signatureReq;

        public GetVodafoneSignatureRequestBody() {
        }

        public GetVodafoneSignatureRequestBody(TalleZo.MobileSignatureService.VodafoneMobileSignReq signatureReq) {
            this.signatureReq = signatureReq;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(IsWrapped=false)]
    public class GetVodafoneSignatureResponse {

        [MessageBodyMemberAttribute(Name="GetVodafoneSignatureResponse", Namespace="http://Solrafen/MobileSigner", Order=0)]
        public GetVodafoneSignatureResponseBody Body;

        public GetVodafoneSignatureResponse() {
        }

        public GetVodafoneSignatureResponse(GetVodafoneSignatureResponseBody Body) {
            this.Body = Body;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [DataContractAttribute(Namespace="http://Solrafen/MobileSigner")]
    public class GetVodafoneSignatureResponseBody {

        [DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string GetVodafoneSignatureResult;

        public GetVodafoneSignatureResponseBody() {
        }

        public GetVodafoneSignatureResponseBody(string GetVodafoneSignatureResult) {
            this.GetVodafoneSignatureResult = GetVodafoneSignatureResult;
        }
    }

}
