using System;

namespace imza.ReceteWS
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace = "http://servisler.ws.eczane.gss.sgk.gov.tr", ConfigurationName = "ReceteWS.SaglikTesisiReceteIslemleri")]
    public interface SaglikTesisiReceteIslemleri
    {
        [System.ServiceModel.OperationContractAttribute(Action = "ereceteSorgula", ReplyAction = "http://servisler.ws.eczane.gss.sgk.gov.tr/SaglikTesisiReceteIslemleri/ereceteSorgulaRes" +
            "ponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name = "ereceteSorgulaReturn")]
        ereceteSorgulaResponse ereceteSorgula(ereceteSorgulaRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "ereceteSorgula", ReplyAction = "http://servisler.ws.eczane.gss.sgk.gov.tr/SaglikTesisiReceteIslemleri/ereceteSorgulaRes" +
            "ponse")]
        System.Threading.Tasks.Task<ereceteSorgulaResponse> ereceteSorgulaAsync(ereceteSorgulaRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "imzaliEreceteSorgu", ReplyAction = "http://servisler.ws.eczane.gss.sgk.gov.tr/SaglikTesisiReceteIslemleri/imzaliEreceteSor" +
            "guResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name = "imzaliEreceteSorguReturn")]
        imzaliEreceteSorguResponse imzaliEreceteSorgu(imzaliEreceteSorguRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "imzaliEreceteSorgu", ReplyAction = "http://servisler.ws.eczane.gss.sgk.gov.tr/SaglikTesisiReceteIslemleri/imzaliEreceteSor" +
            "guResponse")]
        System.Threading.Tasks.Task<imzaliEreceteSorguResponse> imzaliEreceteSorguAsync(imzaliEreceteSorguRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "ereceteListeSorgu", ReplyAction = "http://servisler.ws.eczane.gss.sgk.gov.tr/SaglikTesisiReceteIslemleri/ereceteListeSorgu" +
            "Response")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name = "ereceteListeSorguReturn")]
        ereceteListeSorguResponse ereceteListeSorgu(ereceteListeSorguRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "ereceteListeSorgu", ReplyAction = "http://servisler.ws.eczane.gss.sgk.gov.tr/SaglikTesisiReceteIslemleri/ereceteListeSorgu" +
            "Response")]
        System.Threading.Tasks.Task<ereceteListeSorguResponse> ereceteListeSorguAsync(ereceteListeSorguRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "imzaliEreceteListeSorgu", ReplyAction = "http://servisler.ws.eczane.gss.sgk.gov.tr/SaglikTesisiReceteIslemleri/imzaliEreceteLis" +
            "teSorguResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name = "imzaliEreceteListeSorguReturn")]
        imzaliEreceteListeSorguResponse imzaliEreceteListeSorgu(imzaliEreceteListeSorguRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "imzaliEreceteListeSorgu", ReplyAction = "http://servisler.ws.eczane.gss.sgk.gov.tr/SaglikTesisiReceteIslemleri/imzaliEreceteLis" +
            "teSorguResponse")]
        System.Threading.Tasks.Task<imzaliEreceteListeSorguResponse> imzaliEreceteListeSorguAsync(imzaliEreceteListeSorguRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "ereceteGiris", ReplyAction = "http://servisler.ws.eczane.gss.sgk.gov.tr/SaglikTesisiReceteIslemleri/ereceteGirisResp" +
            "onse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name = "ereceteGirisReturn")]
        ereceteGirisResponse ereceteGiris(ereceteGirisRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "ereceteGiris", ReplyAction = "http://servisler.ws.eczane.gss.sgk.gov.tr/SaglikTesisiReceteIslemleri/ereceteGirisResp" +
            "onse")]
        System.Threading.Tasks.Task<ereceteGirisResponse> ereceteGirisAsync(ereceteGirisRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "imzaliEreceteGiris", ReplyAction = "http://servisler.ws.eczane.gss.sgk.gov.tr/SaglikTesisiReceteIslemleri/imzaliEreceteGiri" +
            "sResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name = "imzaliEreceteGirisReturn")]
        imzaliEreceteGirisResponse imzaliEreceteGiris(imzaliEreceteGirisRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "imzaliEreceteGiris", ReplyAction = "http://servisler.ws.eczane.gss.sgk.gov.tr/SaglikTesisiReceteIslemleri/imzaliEreceteGiri" +
            "sResponse")]
        System.Threading.Tasks.Task<imzaliEreceteGirisResponse> imzaliEreceteGirisAsync(imzaliEreceteGirisRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "ereceteSil", ReplyAction = "http://servisler.ws.eczane.gss.sgk.gov.tr/SaglikTesisiReceteIslemleri/ereceteSilResponse" +
            "")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name = "ereceteSilReturn")]
        ereceteSilResponse ereceteSil(ereceteSilRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "ereceteSil", ReplyAction = "http://servisler.ws.eczane.gss.sgk.gov.tr/SaglikTesisiReceteIslemleri/ereceteSilResponse" +
            "")]
        System.Threading.Tasks.Task<ereceteSilResponse> ereceteSilAsync(ereceteSilRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "imzaliEreceteSil", ReplyAction = "http://servisler.ws.eczane.gss.sgk.gov.tr/SaglikTesisiReceteIslemleri/imzaliEreceteSilRe" +
            "sponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name = "imzaliEreceteSilReturn")]
        imzaliEreceteSilResponse imzaliEreceteSil(imzaliEreceteSilRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "imzaliEreceteSil", ReplyAction = "http://servisler.ws.eczane.gss.sgk.gov.tr/SaglikTesisiReceteIslemleri/imzaliEreceteSilRe" +
            "sponse")]
        System.Threading.Tasks.Task<imzaliEreceteSilResponse> imzaliEreceteSilAsync(imzaliEreceteSilRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "ereceteEhuOnayi", ReplyAction = "http://servisler.ws.eczane.gss.sgk.gov.tr/SaglikTesisiReceteIslemleri/ereceteEhuOnayiRe" +
            "sponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name = "ereceteEhuOnayiReturn")]
        ereceteEhuOnayiResponse ereceteEhuOnayi(ereceteEhuOnayiRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "ereceteEhuOnayi", ReplyAction = "http://servisler.ws.eczane.gss.sgk.gov.tr/SaglikTesisiReceteIslemleri/ereceteEhuOnayiRe" +
            "sponse")]
        System.Threading.Tasks.Task<ereceteEhuOnayiResponse> ereceteEhuOnayiAsync(ereceteEhuOnayiRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "ereceteEhuOnayiIptal", ReplyAction = "http://servisler.ws.eczane.gss.sgk.gov.tr/SaglikTesisiReceteIslemleri/ereceteEhuOnayiIp" +
            "talResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name = "ereceteEhuOnayiIptalReturn")]
        ereceteEhuOnayiIptalResponse ereceteEhuOnayiIptal(ereceteEhuOnayiIptalRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "ereceteEhuOnayiIptal", ReplyAction = "http://servisler.ws.eczane.gss.sgk.gov.tr/SaglikTesisiReceteIslemleri/ereceteEhuOnayiIp" +
            "talResponse")]
        System.Threading.Tasks.Task<ereceteEhuOnayiIptalResponse> ereceteEhuOnayiIptalAsync(ereceteEhuOnayiIptalRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "ereceteYatanHastaOnayi", ReplyAction = "http://servisler.ws.eczane.gss.sgk.gov.tr/SaglikTesisiReceteIslemleri/ereceteYatanHast" +
            "aOnayiResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name = "ereceteYatanHastaOnayiReturn")]
        ereceteYatanHastaOnayiResponse ereceteYatanHastaOnayi(ereceteYatanHastaOnayiRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "ereceteYatanHastaOnayi", ReplyAction = "http://servisler.ws.eczane.gss.sgk.gov.tr/SaglikTesisiReceteIslemleri/ereceteYatanHast" +
            "aOnayiResponse")]
        System.Threading.Tasks.Task<ereceteYatanHastaOnayiResponse> ereceteYatanHastaOnayiAsync(ereceteYatanHastaOnayiRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "ereceteYatanHastaOnayiIptal", ReplyAction = "http://servisler.ws.eczane.gss.sgk.gov.tr/SaglikTesisiReceteIslemleri/ereceteYatanHast" +
            "aOnayiIptalResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name = "ereceteYatanHastaOnayiIptalReturn")]
        ereceteYatanHastaOnayiIptalResponse ereceteYatanHastaOnayiIptal(ereceteYatanHastaOnayiIptalRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "ereceteYatanHastaOnayiIptal", ReplyAction = "http://servisler.ws.eczane.gss.sgk.gov.tr/SaglikTesisiReceteIslemleri/ereceteYatanHast" +
            "aOnayiIptalResponse")]
        System.Threading.Tasks.Task<ereceteYatanHastaOnayiIptalResponse> ereceteYatanHastaOnayiIptalAsync(ereceteYatanHastaOnayiIptalRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "ereceteOnay", ReplyAction = "http://servisler.ws.eczane.gss.sgk.gov.tr/SaglikTesisiReceteIslemleri/ereceteOnayResponse" +
            "")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name = "ereceteOnayReturn")]
        ereceteOnayResponse ereceteOnay(ereceteOnayRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "ereceteOnay", ReplyAction = "http://servisler.ws.eczane.gss.sgk.gov.tr/SaglikTesisiReceteIslemleri/ereceteOnayResponse" +
            "")]
        System.Threading.Tasks.Task<ereceteOnayResponse> ereceteOnayAsync(ereceteOnayRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "imzaliEreceteOnay", ReplyAction = "http://servisler.ws.eczane.gss.sgk.gov.tr/SaglikTesisiReceteIslemleri/imzaliEreceteOna" +
            "yResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name = "imzaliEreceteOnayReturn")]
        imzaliEreceteOnayResponse imzaliEreceteOnay(imzaliEreceteOnayRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "imzaliEreceteOnay", ReplyAction = "http://servisler.ws.eczane.gss.sgk.gov.tr/SaglikTesisiReceteIslemleri/imzaliEreceteOna" +
            "yResponse")]
        System.Threading.Tasks.Task<imzaliEreceteOnayResponse> imzaliEreceteOnayAsync(imzaliEreceteOnayRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "ereceteOnayIptal", ReplyAction = "http://servisler.ws.eczane.gss.sgk.gov.tr/SaglikTesisiReceteIslemleri/ereceteOnayIptal" +
            "Response")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name = "ereceteOnayIptalReturn")]
        ereceteOnayIptalResponse ereceteOnayIptal(ereceteOnayIptalRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "ereceteOnayIptal", ReplyAction = "http://servisler.ws.eczane.gss.sgk.gov.tr/SaglikTesisiReceteIslemleri/ereceteOnayIptal" +
            "Response")]
        System.Threading.Tasks.Task<ereceteOnayIptalResponse> ereceteOnayIptalAsync(ereceteOnayIptalRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "imzaliEreceteOnayIptal", ReplyAction = "http://servisler.ws.eczane.gss.sgk.gov.tr/SaglikTesisiReceteIslemleri/imzaliEreceteOna" +
            "yIptalResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name = "imzaliEreceteOnayIptalReturn")]
        imzaliEreceteOnayIptalResponse imzaliEreceteOnayIptal(imzaliEreceteOnayIptalRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "imzaliEreceteOnayIptal", ReplyAction = "http://servisler.ws.eczane.gss.sgk.gov.tr/SaglikTesisiReceteIslemleri/imzaliEreceteOna" +
            "yIptalResponse")]
        System.Threading.Tasks.Task<imzaliEreceteOnayIptalResponse> imzaliEreceteOnayIptalAsync(imzaliEreceteOnayIptalRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "ereceteTaniEkle", ReplyAction = "http://servisler.ws.eczane.gss.sgk.gov.tr/SaglikTesisiReceteIslemleri/ereceteTaniEkleR" +
            "esponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name = "ereceteTaniEkleReturn")]
        ereceteTaniEkleResponse ereceteTaniEkle(ereceteTaniEkleRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "ereceteTaniEkle", ReplyAction = "http://servisler.ws.eczane.gss.sgk.gov.tr/SaglikTesisiReceteIslemleri/ereceteTaniEkleR" +
            "esponse")]
        System.Threading.Tasks.Task<ereceteTaniEkleResponse> ereceteTaniEkleAsync(ereceteTaniEkleRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "imzaliEreceteTaniEkle", ReplyAction = "http://servisler.ws.eczane.gss.sgk.gov.tr/SaglikTesisiReceteIslemleri/imzaliEreceteTa" +
            "niEkleResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name = "imzaliEreceteTaniEkleReturn")]
        imzaliEreceteTaniEkleResponse imzaliEreceteTaniEkle(imzaliEreceteTaniEkleRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "imzaliEreceteTaniEkle", ReplyAction = "http://servisler.ws.eczane.gss.sgk.gov.tr/SaglikTesisiReceteIslemleri/imzaliEreceteTa" +
            "niEkleResponse")]
        System.Threading.Tasks.Task<imzaliEreceteTaniEkleResponse> imzaliEreceteTaniEkleAsync(imzaliEreceteTaniEkleRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "ereceteAciklamaEkle", ReplyAction = "http://servisler.ws.eczane.gss.sgk.gov.tr/SaglikTesisiReceteIslemleri/ereceteAciklamaE" +
            "kleResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name = "ereceteAciklamaEkleReturn")]
        ereceteAciklamaEkleResponse ereceteAciklamaEkle(ereceteAciklamaEkleRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "ereceteAciklamaEkle", ReplyAction = "http://servisler.ws.eczane.gss.sgk.gov.tr/SaglikTesisiReceteIslemleri/ereceteAciklamaE" +
            "kleResponse")]
        System.Threading.Tasks.Task<ereceteAciklamaEkleResponse> ereceteAciklamaEkleAsync(ereceteAciklamaEkleRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "imzaliEreceteAciklamaEkle", ReplyAction = "http://servisler.ws.eczane.gss.sgk.gov.tr/SaglikTesisiReceteIslemleri/imzaliEreceteAc" +
            "iklamaEkleResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name = "imzaliEreceteAciklamaEkleReturn")]
        imzaliEreceteAciklamaEkleResponse imzaliEreceteAciklamaEkle(imzaliEreceteAciklamaEkleRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "imzaliEreceteAciklamaEkle", ReplyAction = "http://servisler.ws.eczane.gss.sgk.gov.tr/SaglikTesisiReceteIslemleri/imzaliEreceteAc" +
            "iklamaEkleResponse")]
        System.Threading.Tasks.Task<imzaliEreceteAciklamaEkleResponse> imzaliEreceteAciklamaEkleAsync(imzaliEreceteAciklamaEkleRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "ereceteIlacAciklamaEkle", ReplyAction = "http://servisler.ws.eczane.gss.sgk.gov.tr/SaglikTesisiReceteIslemleri/ereceteIlacA" +
            "ciklamaEkleResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name = "ereceteIlacAciklamaEkleReturn")]
        ereceteIlacAciklamaEkleResponse ereceteIlacAciklamaEkle(ereceteIlacAciklamaEkleRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "ereceteIlacAciklamaEkle", ReplyAction = "http://servisler.ws.eczane.gss.sgk.gov.tr/SaglikTesisiReceteIslemleri/ereceteIlacA" +
            "ciklamaEkleResponse")]
        System.Threading.Tasks.Task<ereceteIlacAciklamaEkleResponse> ereceteIlacAciklamaEkleAsync(ereceteIlacAciklamaEkleRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "imzaliEreceteIlacAciklamaEkle", ReplyAction = "http://servisler.ws.eczane.gss.sgk.gov.tr/SaglikTesisiReceteIslemleri/imzaliEreceteIl" +
            "acAciklamaEkleResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name = "imzaliEreceteIlacAciklamaEkleReturn")]
        imzaliEreceteIlacAciklamaEkleResponse imzaliEreceteIlacAciklamaEkle(imzaliEreceteIlacAciklamaEkleRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "imzaliEreceteIlacAciklamaEkle", ReplyAction = "http://servisler.ws.eczane.gss.sgk.gov.tr/SaglikTesisiReceteIslemleri/imzaliEreceteIl" +
            "acAciklamaEkleResponse")]
        System.Threading.Tasks.Task<imzaliEreceteIlacAciklamaEkleResponse> imzaliEreceteIlacAciklamaEkleAsync(imzaliEreceteIlacAciklamaEkleRequest request);
    }
}
