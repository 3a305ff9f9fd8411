/*
 * Answers GET /hc with a fixed JSON message and touches no card or certificate, so it only shows
 * that the listener is serving requests.
 */
using Newtonsoft.Json;
using System;
using System.Net;


namespace SmartCardSignature
{
    public class HealthCheckRequestHandler : IRequestHandler
    {
        public string Path => "/hc";

        public string HttpMethod => "GET";

        Func<HttpListenerContext, string> IRequestHandler.Invoke
        {
            get
            {
                return context =>
                {
                    return JsonConvert.SerializeObject(new { Message = "SERVICE OK" }, Formatting.Indented);
                           
                };
            }
        }
    }
}
