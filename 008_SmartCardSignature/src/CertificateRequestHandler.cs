/*
 * Answers GET /getcertificates by setting a card type from the query string and listing the
 * manager's certificates as indented JSON, with display name, index, expiry text and availability.
 */
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Net;


namespace SmartCardSignature
{
    public class CertificateRequestHandler : IRequestHandler
    {
        public string Path => "/getcertificates";
        public string HttpMethod => "GET";
    
        Func<HttpListenerContext, string> IRequestHandler.Invoke
        {
            get
            {
                return context =>
                {
                    // When the cardtype parameter is missing, a fixed default name is used; a name
                    // that matches no card type ends up as CardType.UNKNOWN.
                    string cardType = context.Request.QueryString["cardtype"] ?? "DALRARA";

                    SmartCardManager.Instance.SetCardType(cardType);
                    // If Certificates is null, models is null and the response body is JSON null.
                    var models = SmartCardManager.Instance.Certificates?.Select(cert => new { cert.FriendlyName, cert.Index, cert.ExpireDateStr, cert.Available });
                    return JsonConvert.SerializeObject(models, Formatting.Indented);
                };
            }
        }
   
    }
}
