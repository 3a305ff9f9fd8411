// The client side of the Medula e-prescription service contract (SaglikTesisiReceteIslemleri.cs): the client class
// with the calls ReceteIslemleri makes, the request/response message contracts of every operation of the contract,
// and the request/answer DVOs with only the fields the code uses (the others are left out; an answer's further
// elements, such as ereceteDVO, stay in the raw reply that ReceteIslemleri keeps).
using System;
using System.ServiceModel;
using System.Xml.Serialization;

namespace imza.ReceteWS
{
    public partial class SaglikTesisiReceteIslemleriClient : ClientBase<SaglikTesisiReceteIslemleri>
    {
        /// <summary>
        /// Uses ClientBase's parameterless constructor, which reads the endpoint address and
        /// binding for the SaglikTesisiReceteIslemleri contract from the application's
        /// configuration; if there is no such endpoint, or more than one, construction throws
        /// InvalidOperationException.
        /// </summary>
        public SaglikTesisiReceteIslemleriClient()
        {
        }

        /// <summary>
        /// Each call method follows one path: wrap the request DVO in its message contract, send it
        /// through the channel, and hand back the answer DVO taken from the reply wrapper.
        /// </summary>
        public imzaliEreceteGirisCevapDVO imzaliEreceteGiris(imzaliEreceteGirisIstekDVO istek)
        {
            // The first call through Channel opens the client; SOAP faults and transport errors
            // are not caught here and reach the caller as exceptions.
            return base.Channel.imzaliEreceteGiris(new imzaliEreceteGirisRequest(istek)).imzaliEreceteGirisReturn;
        }

        /// <summary>
        /// Same wrap, send and unwrap path; the DVO's document field is itself named
        /// imzaliEreceteSil, like this method and the request wrapper element.
        /// </summary>
        public imzaliEreceteSilCevapDVO imzaliEreceteSil(imzaliEreceteSilIstekDVO istek)
        {
            // The returned sonucKodu and sonucMesaji are not inspected here, so a request the
            // service refuses still returns normally; the caller has to read the code.
            return base.Channel.imzaliEreceteSil(new imzaliEreceteSilRequest(istek)).imzaliEreceteSilReturn;
        }

        /// <summary>
        /// Only the signed request bytes and the three identifying strings are sent, all four
        /// exactly as the caller set them.
        /// </summary>
        public imzaliEreceteSorguCevapDVO imzaliEreceteSorgu(imzaliEreceteSorguIstekDVO istek)
        {
            // Returns the reply's answer DVO as is, leaving its sonucKodu for the caller to check.
            return base.Channel.imzaliEreceteSorgu(new imzaliEreceteSorguRequest(istek)).imzaliEreceteSorguReturn;
        }

        /// <summary>
        /// The signed document for this call goes in imzaliEreceteTani; the request wrapper element
        /// is imzaliEreceteTaniEkle.
        /// </summary>
        public imzaliEreceteTaniEkleCevapDVO imzaliEreceteTaniEkle(imzaliEreceteTaniEkleIstekDVO istek)
        {
            return base.Channel.imzaliEreceteTaniEkle(new imzaliEreceteTaniEkleRequest(istek)).imzaliEreceteTaniEkleReturn;
        }

        /// <summary>
        /// Same path again; the signed bytes go in imzaliEreceteAciklama, and the answer's three
        /// strings come back unread.
        /// </summary>
        public imzaliEreceteAciklamaEkleCevapDVO imzaliEreceteAciklamaEkle(imzaliEreceteAciklamaEkleIstekDVO istek)
        {
            return base.Channel.imzaliEreceteAciklamaEkle(new imzaliEreceteAciklamaEkleRequest(istek)).imzaliEreceteAciklamaEkleReturn;
        }

        /// <summary>
        /// Differs from imzaliEreceteAciklamaEkle only in its message and DVO types, whose document
        /// field is imzaliEreceteIlacAciklama.
        /// </summary>
        public imzaliEreceteIlacAciklamaEkleCevapDVO imzaliEreceteIlacAciklamaEkle(imzaliEreceteIlacAciklamaEkleIstekDVO istek)
        {
            return base.Channel.imzaliEreceteIlacAciklamaEkle(new imzaliEreceteIlacAciklamaEkleRequest(istek)).imzaliEreceteIlacAciklamaEkleReturn;
        }

        /// <summary>
        /// The signed document goes in imzaliEreceteListeSorgula; the answer type maps only the
        /// three result strings, so any further reply content is not mapped to it.
        /// </summary>
        public imzaliEreceteListeSorguCevapDVO imzaliEreceteListeSorgu(imzaliEreceteListeSorguIstekDVO istek)
        {
            return base.Channel.imzaliEreceteListeSorgu(new imzaliEreceteListeSorguRequest(istek)).imzaliEreceteListeSorguReturn;
        }

        /// <summary>
        /// Unlike the other calls, this request carries no signed document: its DVO holds only
        /// numeric fields, so the values are written as numbers rather than as caller-formatted
        /// text.
        /// </summary>
        public ereceteListeSorguCevapDVO ereceteListeSorgu(ereceteListeSorguIstekDVO istek)
        {
            return base.Channel.ereceteListeSorgu(new ereceteListeSorguRequest(istek)).ereceteListeSorguReturn;
        }
    }

    [MessageContract(WrapperName = "ereceteSorgula", WrapperNamespace = "http://servisler.ws.eczane.gss.sgk.gov.tr", IsWrapped = true)]
    public partial class ereceteSorgulaRequest
    {
    }

    [MessageContract(WrapperName = "ereceteSorgulaResponse", WrapperNamespace = "http://servisler.ws.eczane.gss.sgk.gov.tr", IsWrapped = true)]
    public partial class ereceteSorgulaResponse
    {
    }

    [MessageContract(WrapperName = "imzaliEreceteSorgu", WrapperNamespace = "http://servisler.ws.eczane.gss.sgk.gov.tr", IsWrapped = true)]
    public partial class imzaliEreceteSorguRequest
    {
        /// <summary>
        /// The attribute sets no Name, so the child element is named after this field; renaming the
        /// field changes the XML the service receives. Order 0 puts it first in the wrapper, and it
        /// is the only body member.
        /// </summary>
        [MessageBodyMember(Namespace = "http://servisler.ws.eczane.gss.sgk.gov.tr", Order = 0)]
        public imzaliEreceteSorguIstekDVO imzaliEreceteSorguIstek;

        /// <summary>
        /// Leaves imzaliEreceteSorguIstek null until it is assigned; the client itself builds its
        /// requests only through the constructor below.
        /// </summary>
        public imzaliEreceteSorguRequest()
        {
        }

        /// <summary>
        /// Stores the caller's DVO by reference, not as a copy, so changes made to it before the
        /// call is sent appear in the message.
        /// </summary>
        public imzaliEreceteSorguRequest(imzaliEreceteSorguIstekDVO istek)
        {
            this.imzaliEreceteSorguIstek = istek;
        }
    }

    [MessageContract(WrapperName = "imzaliEreceteSorguResponse", WrapperNamespace = "http://servisler.ws.eczane.gss.sgk.gov.tr", IsWrapped = true)]
    public partial class imzaliEreceteSorguResponse
    {
        /// <summary>
        /// Filled from the imzaliEreceteSorguResponse wrapper of the reply; no constructor is
        /// written, so C# supplies a public parameterless one.
        /// </summary>
        [MessageBodyMember(Namespace = "http://servisler.ws.eczane.gss.sgk.gov.tr", Order = 0)]
        public imzaliEreceteSorguCevapDVO imzaliEreceteSorguReturn;
    }

    [MessageContract(WrapperName = "ereceteListeSorgu", WrapperNamespace = "http://servisler.ws.eczane.gss.sgk.gov.tr", IsWrapped = true)]
    public partial class ereceteListeSorguRequest
    {
        /// <summary>
        /// As in the other requests, the element name follows the field name; here it is
        /// ereceteListeSorguIstek, inside the ereceteListeSorgu wrapper.
        /// </summary>
        [MessageBodyMember(Namespace = "http://servisler.ws.eczane.gss.sgk.gov.tr", Order = 0)]
        public ereceteListeSorguIstekDVO ereceteListeSorguIstek;

        public ereceteListeSorguRequest()
        {
        }

        /// <summary>
        /// The client's ereceteListeSorgu passes its DVO here unchanged.
        /// </summary>
        public ereceteListeSorguRequest(ereceteListeSorguIstekDVO istek)
        {
            this.ereceteListeSorguIstek = istek;
        }
    }

    [MessageContract(WrapperName = "ereceteListeSorguResponse", WrapperNamespace = "http://servisler.ws.eczane.gss.sgk.gov.tr", IsWrapped = true)]
    public partial class ereceteListeSorguResponse
    {
        /// <summary>
        /// The client returns this field as received, without inspecting it.
        /// </summary>
        [MessageBodyMember(Namespace = "http://servisler.ws.eczane.gss.sgk.gov.tr", Order = 0)]
        public ereceteListeSorguCevapDVO ereceteListeSorguReturn;
    }

    [MessageContract(WrapperName = "imzaliEreceteListeSorgu", WrapperNamespace = "http://servisler.ws.eczane.gss.sgk.gov.tr", IsWrapped = true)]
    public partial class imzaliEreceteListeSorguRequest
    {
        /// <summary>
        /// The wrapper element imzaliEreceteListeSorgu and this field's name together shape the
        /// body the service reads; both are part of the wire contract.
        /// </summary>
        [MessageBodyMember(Namespace = "http://servisler.ws.eczane.gss.sgk.gov.tr", Order = 0)]
        public imzaliEreceteListeSorguIstekDVO imzaliEreceteListeSorguIstek;

        public imzaliEreceteListeSorguRequest()
        {
        }

        public imzaliEreceteListeSorguRequest(imzaliEreceteListeSorguIstekDVO istek)
        {
            this.imzaliEreceteListeSorguIstek = istek;
        }
    }

    [MessageContract(WrapperName = "imzaliEreceteListeSorguResponse", WrapperNamespace = "http://servisler.ws.eczane.gss.sgk.gov.tr", IsWrapped = true)]
    public partial class imzaliEreceteListeSorguResponse
    {
        /// <summary>
        /// Read from the imzaliEreceteListeSorguResponse wrapper; only the three result strings of
        /// its DVO are mapped.
        /// </summary>
        [MessageBodyMember(Namespace = "http://servisler.ws.eczane.gss.sgk.gov.tr", Order = 0)]
        public imzaliEreceteListeSorguCevapDVO imzaliEreceteListeSorguReturn;
    }

    [MessageContract(WrapperName = "ereceteGiris", WrapperNamespace = "http://servisler.ws.eczane.gss.sgk.gov.tr", IsWrapped = true)]
    public partial class ereceteGirisRequest
    {
    }

    [MessageContract(WrapperName = "ereceteGirisResponse", WrapperNamespace = "http://servisler.ws.eczane.gss.sgk.gov.tr", IsWrapped = true)]
    public partial class ereceteGirisResponse
    {
    }

    [MessageContract(WrapperName = "imzaliEreceteGiris", WrapperNamespace = "http://servisler.ws.eczane.gss.sgk.gov.tr", IsWrapped = true)]
    public partial class imzaliEreceteGirisRequest
    {
        /// <summary>
        /// Body member of the entry call; every body member, wrapper and DVO type here uses this
        /// same namespace.
        /// </summary>
        [MessageBodyMember(Namespace = "http://servisler.ws.eczane.gss.sgk.gov.tr", Order = 0)]
        public imzaliEreceteGirisIstekDVO imzaliEreceteGirisIstek;

        public imzaliEreceteGirisRequest()
        {
        }

        public imzaliEreceteGirisRequest(imzaliEreceteGirisIstekDVO istek)
        {
            this.imzaliEreceteGirisIstek = istek;
        }
    }

    [MessageContract(WrapperName = "imzaliEreceteGirisResponse", WrapperNamespace = "http://servisler.ws.eczane.gss.sgk.gov.tr", IsWrapped = true)]
    public partial class imzaliEreceteGirisResponse
    {
        /// <summary>
        /// Carries the answer to the entry call; the client's imzaliEreceteGiris returns it
        /// directly.
        /// </summary>
        [MessageBodyMember(Namespace = "http://servisler.ws.eczane.gss.sgk.gov.tr", Order = 0)]
        public imzaliEreceteGirisCevapDVO imzaliEreceteGirisReturn;
    }

    [MessageContract(WrapperName = "ereceteSil", WrapperNamespace = "http://servisler.ws.eczane.gss.sgk.gov.tr", IsWrapped = true)]
    public partial class ereceteSilRequest
    {
    }

    [MessageContract(WrapperName = "ereceteSilResponse", WrapperNamespace = "http://servisler.ws.eczane.gss.sgk.gov.tr", IsWrapped = true)]
    public partial class ereceteSilResponse
    {
    }

    [MessageContract(WrapperName = "imzaliEreceteSil", WrapperNamespace = "http://servisler.ws.eczane.gss.sgk.gov.tr", IsWrapped = true)]
    public partial class imzaliEreceteSilRequest
    {
        /// <summary>
        /// The nesting on the wire is wrapper imzaliEreceteSil, then this field's element
        /// imzaliEreceteSilIstek, then the DVO's own field imzaliEreceteSil again; renaming either
        /// field changes that shape.
        /// </summary>
        [MessageBodyMember(Namespace = "http://servisler.ws.eczane.gss.sgk.gov.tr", Order = 0)]
        public imzaliEreceteSilIstekDVO imzaliEreceteSilIstek;

        public imzaliEreceteSilRequest()
        {
        }

        public imzaliEreceteSilRequest(imzaliEreceteSilIstekDVO istek)
        {
            this.imzaliEreceteSilIstek = istek;
        }
    }

    [MessageContract(WrapperName = "imzaliEreceteSilResponse", WrapperNamespace = "http://servisler.ws.eczane.gss.sgk.gov.tr", IsWrapped = true)]
    public partial class imzaliEreceteSilResponse
    {
        /// <summary>
        /// Answer for imzaliEreceteSil; the client method returns it without looking at sonucKodu.
        /// </summary>
        [MessageBodyMember(Namespace = "http://servisler.ws.eczane.gss.sgk.gov.tr", Order = 0)]
        public imzaliEreceteSilCevapDVO imzaliEreceteSilReturn;
    }

    [MessageContract(WrapperName = "ereceteEhuOnayi", WrapperNamespace = "http://servisler.ws.eczane.gss.sgk.gov.tr", IsWrapped = true)]
    public partial class ereceteEhuOnayiRequest
    {
    }

    [MessageContract(WrapperName = "ereceteEhuOnayiResponse", WrapperNamespace = "http://servisler.ws.eczane.gss.sgk.gov.tr", IsWrapped = true)]
    public partial class ereceteEhuOnayiResponse
    {
    }

    [MessageContract(WrapperName = "ereceteEhuOnayiIptal", WrapperNamespace = "http://servisler.ws.eczane.gss.sgk.gov.tr", IsWrapped = true)]
    public partial class ereceteEhuOnayiIptalRequest
    {
    }

    [MessageContract(WrapperName = "ereceteEhuOnayiIptalResponse", WrapperNamespace = "http://servisler.ws.eczane.gss.sgk.gov.tr", IsWrapped = true)]
    public partial class ereceteEhuOnayiIptalResponse
    {
    }

    [MessageContract(WrapperName = "ereceteYatanHastaOnayi", WrapperNamespace = "http://servisler.ws.eczane.gss.sgk.gov.tr", IsWrapped = true)]
    public partial class ereceteYatanHastaOnayiRequest
    {
    }

    [MessageContract(WrapperName = "ereceteYatanHastaOnayiResponse", WrapperNamespace = "http://servisler.ws.eczane.gss.sgk.gov.tr", IsWrapped = true)]
    public partial class ereceteYatanHastaOnayiResponse
    {
    }

    [MessageContract(WrapperName = "ereceteYatanHastaOnayiIptal", WrapperNamespace = "http://servisler.ws.eczane.gss.sgk.gov.tr", IsWrapped = true)]
    public partial class ereceteYatanHastaOnayiIptalRequest
    {
    }

    [MessageContract(WrapperName = "ereceteYatanHastaOnayiIptalResponse", WrapperNamespace = "http://servisler.ws.eczane.gss.sgk.gov.tr", IsWrapped = true)]
    public partial class ereceteYatanHastaOnayiIptalResponse
    {
    }

    [MessageContract(WrapperName = "ereceteOnay", WrapperNamespace = "http://servisler.ws.eczane.gss.sgk.gov.tr", IsWrapped = true)]
    public partial class ereceteOnayRequest
    {
    }

    [MessageContract(WrapperName = "ereceteOnayResponse", WrapperNamespace = "http://servisler.ws.eczane.gss.sgk.gov.tr", IsWrapped = true)]
    public partial class ereceteOnayResponse
    {
    }

    [MessageContract(WrapperName = "imzaliEreceteOnay", WrapperNamespace = "http://servisler.ws.eczane.gss.sgk.gov.tr", IsWrapped = true)]
    public partial class imzaliEreceteOnayRequest
    {
    }

    [MessageContract(WrapperName = "imzaliEreceteOnayResponse", WrapperNamespace = "http://servisler.ws.eczane.gss.sgk.gov.tr", IsWrapped = true)]
    public partial class imzaliEreceteOnayResponse
    {
    }

    [MessageContract(WrapperName = "ereceteOnayIptal", WrapperNamespace = "http://servisler.ws.eczane.gss.sgk.gov.tr", IsWrapped = true)]
    public partial class ereceteOnayIptalRequest
    {
    }

    [MessageContract(WrapperName = "ereceteOnayIptalResponse", WrapperNamespace = "http://servisler.ws.eczane.gss.sgk.gov.tr", IsWrapped = true)]
    public partial class ereceteOnayIptalResponse
    {
    }

    [MessageContract(WrapperName = "imzaliEreceteOnayIptal", WrapperNamespace = "http://servisler.ws.eczane.gss.sgk.gov.tr", IsWrapped = true)]
    public partial class imzaliEreceteOnayIptalRequest
    {
    }

    [MessageContract(WrapperName = "imzaliEreceteOnayIptalResponse", WrapperNamespace = "http://servisler.ws.eczane.gss.sgk.gov.tr", IsWrapped = true)]
    public partial class imzaliEreceteOnayIptalResponse
    {
    }

    [MessageContract(WrapperName = "ereceteTaniEkle", WrapperNamespace = "http://servisler.ws.eczane.gss.sgk.gov.tr", IsWrapped = true)]
    public partial class ereceteTaniEkleRequest
    {
    }

    [MessageContract(WrapperName = "ereceteTaniEkleResponse", WrapperNamespace = "http://servisler.ws.eczane.gss.sgk.gov.tr", IsWrapped = true)]
    public partial class ereceteTaniEkleResponse
    {
    }

    [MessageContract(WrapperName = "imzaliEreceteTaniEkle", WrapperNamespace = "http://servisler.ws.eczane.gss.sgk.gov.tr", IsWrapped = true)]
    public partial class imzaliEreceteTaniEkleRequest
    {
        /// <summary>
        /// Wire nesting for this call: wrapper imzaliEreceteTaniEkle, then
        /// imzaliEreceteTaniEkleIstek, then DVO fields such as imzaliEreceteTani.
        /// </summary>
        [MessageBodyMember(Namespace = "http://servisler.ws.eczane.gss.sgk.gov.tr", Order = 0)]
        public imzaliEreceteTaniEkleIstekDVO imzaliEreceteTaniEkleIstek;

        public imzaliEreceteTaniEkleRequest()
        {
        }

        public imzaliEreceteTaniEkleRequest(imzaliEreceteTaniEkleIstekDVO istek)
        {
            this.imzaliEreceteTaniEkleIstek = istek;
        }
    }

    [MessageContract(WrapperName = "imzaliEreceteTaniEkleResponse", WrapperNamespace = "http://servisler.ws.eczane.gss.sgk.gov.tr", IsWrapped = true)]
    public partial class imzaliEreceteTaniEkleResponse
    {
        /// <summary>
        /// The client's imzaliEreceteTaniEkle returns this field straight to its caller.
        /// </summary>
        [MessageBodyMember(Namespace = "http://servisler.ws.eczane.gss.sgk.gov.tr", Order = 0)]
        public imzaliEreceteTaniEkleCevapDVO imzaliEreceteTaniEkleReturn;
    }

    [MessageContract(WrapperName = "ereceteAciklamaEkle", WrapperNamespace = "http://servisler.ws.eczane.gss.sgk.gov.tr", IsWrapped = true)]
    public partial class ereceteAciklamaEkleRequest
    {
    }

    [MessageContract(WrapperName = "ereceteAciklamaEkleResponse", WrapperNamespace = "http://servisler.ws.eczane.gss.sgk.gov.tr", IsWrapped = true)]
    public partial class ereceteAciklamaEkleResponse
    {
    }

    [MessageContract(WrapperName = "imzaliEreceteAciklamaEkle", WrapperNamespace = "http://servisler.ws.eczane.gss.sgk.gov.tr", IsWrapped = true)]
    public partial class imzaliEreceteAciklamaEkleRequest
    {
        /// <summary>
        /// Wire nesting: wrapper imzaliEreceteAciklamaEkle, then imzaliEreceteAciklamaEkleIstek,
        /// then DVO fields such as imzaliEreceteAciklama.
        /// </summary>
        [MessageBodyMember(Namespace = "http://servisler.ws.eczane.gss.sgk.gov.tr", Order = 0)]
        public imzaliEreceteAciklamaEkleIstekDVO imzaliEreceteAciklamaEkleIstek;

        public imzaliEreceteAciklamaEkleRequest()
        {
        }

        public imzaliEreceteAciklamaEkleRequest(imzaliEreceteAciklamaEkleIstekDVO istek)
        {
            this.imzaliEreceteAciklamaEkleIstek = istek;
        }
    }

    [MessageContract(WrapperName = "imzaliEreceteAciklamaEkleResponse", WrapperNamespace = "http://servisler.ws.eczane.gss.sgk.gov.tr", IsWrapped = true)]
    public partial class imzaliEreceteAciklamaEkleResponse
    {
        /// <summary>
        /// Holds the answer; like the other non-empty response types, it has one body member and no
        /// written constructor.
        /// </summary>
        [MessageBodyMember(Namespace = "http://servisler.ws.eczane.gss.sgk.gov.tr", Order = 0)]
        public imzaliEreceteAciklamaEkleCevapDVO imzaliEreceteAciklamaEkleReturn;
    }

    [MessageContract(WrapperName = "ereceteIlacAciklamaEkle", WrapperNamespace = "http://servisler.ws.eczane.gss.sgk.gov.tr", IsWrapped = true)]
    public partial class ereceteIlacAciklamaEkleRequest
    {
    }

    [MessageContract(WrapperName = "ereceteIlacAciklamaEkleResponse", WrapperNamespace = "http://servisler.ws.eczane.gss.sgk.gov.tr", IsWrapped = true)]
    public partial class ereceteIlacAciklamaEkleResponse
    {
    }

    [MessageContract(WrapperName = "imzaliEreceteIlacAciklamaEkle", WrapperNamespace = "http://servisler.ws.eczane.gss.sgk.gov.tr", IsWrapped = true)]
    public partial class imzaliEreceteIlacAciklamaEkleRequest
    {
        /// <summary>
        /// Both the field name and the wrapper name carry IlacAciklama, which keeps this message
        /// apart from imzaliEreceteAciklamaEkle on the wire.
        /// </summary>
        [MessageBodyMember(Namespace = "http://servisler.ws.eczane.gss.sgk.gov.tr", Order = 0)]
        public imzaliEreceteIlacAciklamaEkleIstekDVO imzaliEreceteIlacAciklamaEkleIstek;

        public imzaliEreceteIlacAciklamaEkleRequest()
        {
        }

        public imzaliEreceteIlacAciklamaEkleRequest(imzaliEreceteIlacAciklamaEkleIstekDVO istek)
        {
            this.imzaliEreceteIlacAciklamaEkleIstek = istek;
        }
    }

    [MessageContract(WrapperName = "imzaliEreceteIlacAciklamaEkleResponse", WrapperNamespace = "http://servisler.ws.eczane.gss.sgk.gov.tr", IsWrapped = true)]
    public partial class imzaliEreceteIlacAciklamaEkleResponse
    {
        [MessageBodyMember(Namespace = "http://servisler.ws.eczane.gss.sgk.gov.tr", Order = 0)]
        public imzaliEreceteIlacAciklamaEkleCevapDVO imzaliEreceteIlacAciklamaEkleReturn;
    }

    [XmlType(Namespace = "http://servisler.ws.eczane.gss.sgk.gov.tr")]
    public partial class imzaliEreceteGirisIstekDVO
    {
        /// <summary>
        /// A long, unlike the string every other signed request uses here; it holds values beyond
        /// int's maximum of 2,147,483,647, such as any 11-digit number, and as a value type it is
        /// written even when unset, as 0.
        /// </summary>
        public long doktorTcKimlikNo;
        /// <summary>
        /// As XML a byte[] is written as base64, so a 300-byte signed document takes 400
        /// characters; the array is sent as given, with no check here.
        /// </summary>
        public byte[] imzaliErecete;
        /// <summary>
        /// An int, so an unset code goes out as 0; the other requests carry tesisKodu as a string,
        /// which can be null instead.
        /// </summary>
        public int tesisKodu;
        /// <summary>
        /// Also an int here, while other requests carry surumNumarasi as text: a value written as
        /// "02" keeps its leading zero only in the string form, since int 2 goes out as 2.
        /// </summary>
        public int surumNumarasi;
    }

    [XmlType(Namespace = "http://servisler.ws.eczane.gss.sgk.gov.tr")]
    public partial class imzaliEreceteGirisCevapDVO
    {
        /// <summary>
        /// Kept as text, so a code with leading zeros keeps them; the client does not compare it
        /// against anything.
        /// </summary>
        public string sonucKodu;
        /// <summary>
        /// The service's message, null when the reply leaves it out.
        /// </summary>
        public string sonucMesaji;
        /// <summary>
        /// A separate warning text, so one reply can carry a result and a warning together.
        /// </summary>
        public string uyariMesaji;
    }

    [XmlType(Namespace = "http://servisler.ws.eczane.gss.sgk.gov.tr")]
    public partial class imzaliEreceteSilIstekDVO
    {
        /// <summary>
        /// A string here, unlike the long of imzaliEreceteGirisIstekDVO, so the value is sent
        /// exactly as the caller formats it, with no digit or length check.
        /// </summary>
        public string doktorTcKimlikNo;
        /// <summary>
        /// The signed document, base64 in the XML; its element is named after this field, not after
        /// the message.
        /// </summary>
        public byte[] imzaliEreceteSil;
        /// <summary>
        /// Text, so "0123" and "123" would be sent as different values.
        /// </summary>
        public string tesisKodu;
        public string surumNumarasi;
    }

    [XmlType(Namespace = "http://servisler.ws.eczane.gss.sgk.gov.tr")]
    public partial class imzaliEreceteSilCevapDVO
    {
        /// <summary>
        /// The same three result strings as every answer type in this client.
        /// </summary>
        public string sonucKodu;
        public string sonucMesaji;
        public string uyariMesaji;
    }

    [XmlType(Namespace = "http://servisler.ws.eczane.gss.sgk.gov.tr")]
    public partial class imzaliEreceteSorguIstekDVO
    {
        /// <summary>
        /// Text, as in all signed requests except the entry one.
        /// </summary>
        public string doktorTcKimlikNo;
        /// <summary>
        /// The field and element name imzaliEreceteSorgula differs from the wrapper's
        /// imzaliEreceteSorgu; both spellings are part of the contract.
        /// </summary>
        public byte[] imzaliEreceteSorgula;
        public string tesisKodu;
        public string surumNumarasi;
    }

    [XmlType(Namespace = "http://servisler.ws.eczane.gss.sgk.gov.tr")]
    public partial class imzaliEreceteSorguCevapDVO
    {
        /// <summary>
        /// Not read by the client, which returns the whole DVO to its caller.
        /// </summary>
        public string sonucKodu;
        public string sonucMesaji;
        public string uyariMesaji;
    }

    [XmlType(Namespace = "http://servisler.ws.eczane.gss.sgk.gov.tr")]
    public partial class imzaliEreceteTaniEkleIstekDVO
    {
        /// <summary>
        /// The same four-field shape as the other string-typed signed requests; only the document
        /// field's name changes.
        /// </summary>
        public string doktorTcKimlikNo;
        /// <summary>
        /// Named imzaliEreceteTani, not after the wrapper imzaliEreceteTaniEkle; renaming it
        /// renames the XML element.
        /// </summary>
        public byte[] imzaliEreceteTani;
        public string tesisKodu;
        public string surumNumarasi;
    }

    [XmlType(Namespace = "http://servisler.ws.eczane.gss.sgk.gov.tr")]
    public partial class imzaliEreceteTaniEkleCevapDVO
    {
        public string sonucKodu;
        public string sonucMesaji;
        public string uyariMesaji;
    }

    [XmlType(Namespace = "http://servisler.ws.eczane.gss.sgk.gov.tr")]
    public partial class imzaliEreceteAciklamaEkleIstekDVO
    {
        public string doktorTcKimlikNo;
        /// <summary>
        /// Carries the signed document for imzaliEreceteAciklamaEkle, as base64 in the XML.
        /// </summary>
        public byte[] imzaliEreceteAciklama;
        public string tesisKodu;
        public string surumNumarasi;
    }

    [XmlType(Namespace = "http://servisler.ws.eczane.gss.sgk.gov.tr")]
    public partial class imzaliEreceteAciklamaEkleCevapDVO
    {
        public string sonucKodu;
        public string sonucMesaji;
        public string uyariMesaji;
    }

    [XmlType(Namespace = "http://servisler.ws.eczane.gss.sgk.gov.tr")]
    public partial class imzaliEreceteIlacAciklamaEkleIstekDVO
    {
        public string doktorTcKimlikNo;
        /// <summary>
        /// The only field whose name separates this request from imzaliEreceteAciklamaEkleIstekDVO;
        /// the element name follows it.
        /// </summary>
        public byte[] imzaliEreceteIlacAciklama;
        public string tesisKodu;
        public string surumNumarasi;
    }

    [XmlType(Namespace = "http://servisler.ws.eczane.gss.sgk.gov.tr")]
    public partial class imzaliEreceteIlacAciklamaEkleCevapDVO
    {
        /// <summary>
        /// The same shape as the other answer types, so code reading sonucKodu can treat every
        /// answer alike.
        /// </summary>
        public string sonucKodu;
        public string sonucMesaji;
        public string uyariMesaji;
    }

    [XmlType(Namespace = "http://servisler.ws.eczane.gss.sgk.gov.tr")]
    public partial class imzaliEreceteListeSorguIstekDVO
    {
        public string doktorTcKimlikNo;
        /// <summary>
        /// Holds the signed list-query document; there is no length or null check on it here.
        /// </summary>
        public byte[] imzaliEreceteListeSorgula;
        public string tesisKodu;
        public string surumNumarasi;
    }

    [XmlType(Namespace = "http://servisler.ws.eczane.gss.sgk.gov.tr")]
    public partial class imzaliEreceteListeSorguCevapDVO
    {
        public string sonucKodu;
        public string sonucMesaji;
        public string uyariMesaji;
    }

    [XmlType(Namespace = "http://servisler.ws.eczane.gss.sgk.gov.tr")]
    public partial class ereceteListeSorguIstekDVO
    {
        /// <summary>
        /// A long, so it holds values above int's maximum of 2,147,483,647; as a value type it is
        /// sent as 0 when unset.
        /// </summary>
        public long doktorTcKimlikNo;
        /// <summary>
        /// An int, so leading zeros cannot be kept, and an unset value is sent as 0.
        /// </summary>
        public int tesisKodu;
        /// <summary>
        /// Also a long; this is the only request DVO here with a hastaTcKimlikNo field.
        /// </summary>
        public long hastaTcKimlikNo;
    }

    [XmlType(Namespace = "http://servisler.ws.eczane.gss.sgk.gov.tr")]
    public partial class ereceteListeSorguCevapDVO
    {
        /// <summary>
        /// Read by nothing in this client; ereceteListeSorgu returns the DVO whole.
        /// </summary>
        public string sonucKodu;
        public string sonucMesaji;
        public string uyariMesaji;
    }
}
