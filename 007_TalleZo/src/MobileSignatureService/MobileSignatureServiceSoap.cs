namespace TalleZo.MobileSignatureService {
    using System;

    using System.CodeDom.Compiler;
    using System.Xml.Serialization;
    using System.ServiceModel;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://Solrafen/MobileSigner", ConfigurationName="MobileSignatureService.MobileSignatureServiceSoap")]
    public interface MobileSignatureServiceSoap {
        
        // CODEGEN: Generating message contract since the wrapper name (setCertificateInitials) of message setCertificateInitialsRequest does not match the default value (setCertificateInitials)
        [System.ServiceModel.OperationContractAttribute(Action="http://Solrafen/MobileSigner/setCertificateInitials", ReplyAction="*")]
        setCertificateInitialsResponse setCertificateInitials(setCertificateInitialsRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (SignHash) of message SignHashRequest does not match the default value (SignHash)
        [System.ServiceModel.OperationContractAttribute(Action="http://Solrafen/MobileSigner/SignHash", ReplyAction="*")]
        SignHashResponse SignHash(SignHashRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (getSigningCert) of message getSigningCertRequest does not match the default value (getSigningCert)
        [System.ServiceModel.OperationContractAttribute(Action="http://Solrafen/MobileSigner/getSigningCert", ReplyAction="*")]
        getSigningCertResponse getSigningCert(getSigningCertRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (getSigningCertAttr) of message getSigningCertAttrRequest does not match the default value (getSigningCertAttr)
        [System.ServiceModel.OperationContractAttribute(Action="http://Solrafen/MobileSigner/getSigningCertAttr", ReplyAction="*")]
        getSigningCertAttrResponse getSigningCertAttr(getSigningCertAttrRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (getSigningCertAttrv2) of message getSigningCertAttrv2Request does not match the default value (getSigningCertAttrv2)
        [System.ServiceModel.OperationContractAttribute(Action="http://Solrafen/MobileSigner/getSigningCertAttrv2", ReplyAction="*")]
        getSigningCertAttrv2Response getSigningCertAttrv2(getSigningCertAttrv2Request request);
        
        // CODEGEN: Generating message contract since the wrapper name (getSignerIdentifier) of message getSignerIdentifierRequest does not match the default value (getSignerIdentifier)
        [System.ServiceModel.OperationContractAttribute(Action="http://Solrafen/MobileSigner/getSignerIdentifier", ReplyAction="*")]
        getSignerIdentifierResponse getSignerIdentifier(getSignerIdentifierRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (getDigestAlg) of message getDigestAlgRequest does not match the default value (getDigestAlg)
        [System.ServiceModel.OperationContractAttribute(Action="http://Solrafen/MobileSigner/getDigestAlg", ReplyAction="*")]
        getDigestAlgResponse getDigestAlg(getDigestAlgRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (GetVodafoneFingerPrint) of message GetVodafoneFingerPrintRequest does not match the default value (GetVodafoneFingerPrint)
        [System.ServiceModel.OperationContractAttribute(Action="http://Solrafen/MobileSigner/GetVodafoneFingerPrint", ReplyAction="*")]
        GetVodafoneFingerPrintResponse GetVodafoneFingerPrint(GetVodafoneFingerPrintRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (GetVodafoneSignature) of message GetVodafoneSignatureRequest does not match the default value (GetVodafoneSignature)
        [System.ServiceModel.OperationContractAttribute(Action="http://Solrafen/MobileSigner/GetVodafoneSignature", ReplyAction="*")]
        GetVodafoneSignatureResponse GetVodafoneSignature(GetVodafoneSignatureRequest request);
    }
}
