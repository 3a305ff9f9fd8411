/*
 * Handles POST /reset by calling Reset on the shared SmartCardManager instance and returning an
 * indented JSON MessageEntity whose text says a new login is needed before signing again.
 */
using Newtonsoft.Json;
using System;
using System.Net;

namespace SmartCardSignature
{
    public class ResetSmartCardRequestHandler : IRequestHandler
    {
        public string Path { get { return "/reset"; } }

        public string HttpMethod { get { return "POST"; } }

        Func<HttpListenerContext, string> IRequestHandler.Invoke
        {
            get
            {
                return (context) =>
                {
                    // No request body is read and nothing is caught here, so a failing Reset
                    // leaves the delegate unchanged.
                    SmartCardManager.Instance.Reset();

                    var response = new MessageEntity<string>("Smartcard resetlendi, yeni imzalama işlemi için tekrar login olmanız gerekir.");

                    return JsonConvert.SerializeObject(response, Newtonsoft.Json.Formatting.Indented);
                };
            }
        }
    }
}
