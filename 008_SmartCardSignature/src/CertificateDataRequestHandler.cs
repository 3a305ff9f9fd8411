/*
 * Answers GET /getcertificatedata with the currently selected certificate as base64 of its raw DER
 * bytes, plus the manager's CertificateId, serialized as indented JSON.
 */
using Newtonsoft.Json;
using System;
using System.Net;
using tr.gov.galrebex.renvevik.esya.api.asn.x509;
using tr.gov.galrebex.renvevik.esya.api.xmlsignature;

namespace SmartCardSignature
{
    public class CertificateDataRequestHandler : IRequestHandler
    {
        public string Path => "/getcertificatedata";

        public string HttpMethod => "GET";

        Func<HttpListenerContext, string> IRequestHandler.Invoke
        {
            get
            {

                return context =>
                {
                    SmartCardManager manager = SmartCardManager.Instance;
                    // selectedCertificate is set only by SmartCardManager.Login or
                    // SelectCertificate, so a request before either of them fails here with a null
                    // reference.
                    string base64CertStr = Convert.ToBase64String(manager.selectedCertificate.ECertificate.asX509Certificate2().RawData);
                    var data = new
                    {
                        CertificateStr = base64CertStr,
                        CertId = manager.CertificateId
                    };

                    return JsonConvert.SerializeObject(data, Formatting.Indented);
                };
            }
        }
    }
}
