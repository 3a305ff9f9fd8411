/*
 * Handles POST /login by reading the request body as JSON, taking its PinCode and Index, and
 * asking the shared SmartCardManager instance to log in to the card at that index with that PIN.
 * On success it returns an indented JSON GenericEntity message. On any failure it sets an HTTP
 * status code on the response first and then throws an Exception whose message names the problem,
 * so the status is already in place when the exception leaves the delegate.
 */
using Newtonsoft.Json;
using System;
using System.Net;

namespace SmartCardSignature
{
    public class LoginRequestHandler : IRequestHandler
    {
        public string Path { get { return "/login"; } }

        public string HttpMethod { get { return "POST"; } }

        Func<HttpListenerContext, string> IRequestHandler.Invoke
        {
            get
            {
                return (context) =>
                {
                    using (var streamReader = new System.IO.StreamReader(context.Request.InputStream))
                    {
                        string data = streamReader.ReadToEnd();
                        // Deserializing without a target type gives a dynamic JSON object, so
                        // PinCode and Index are bound only at run time.
                        dynamic value = JsonConvert.DeserializeObject(data);
                        string pinCode = value.PinCode;
                        int index = value.Index;

                        // An empty or whitespace PIN gets 400 before the card is touched; this
                        // throw is outside the try, so none of the catches below rewrite it.
                        if (String.IsNullOrWhiteSpace(pinCode))
                        {
                            context.Response.StatusCode = 400;

                            throw new Exception("Hata: Pin kodu boş gönderilmiş.");
                        }

                        try
                        {
                            // Failures are mapped below, all to 422: an out-of-range index, a
                            // LoginException, an ArgumentNullException, and then any other
                            // exception, which keeps its own message after the prefix.
                            SmartCardManager.Instance.Login(index, pinCode);

                            var response = new GenericEntity<string>("Pin kodu doğru");

                            return JsonConvert.SerializeObject(response, Newtonsoft.Json.Formatting.Indented);
                        }
                        catch (ArgumentOutOfRangeException)
                        {
                            context.Response.StatusCode = 422;

                            throw new Exception("Hata: Usb portlarında herhangi bir smartkart bulunamadı.");
                        }
                        catch (tr.gov.galrebex.renvevik.esya.api.smartcard.pkcs11.LoginException)
                        {
                            context.Response.StatusCode = 422;

                            throw new Exception("Hata: Pin kodu hatalı.");
                        }
                        catch (ArgumentNullException)
                        {
                            context.Response.StatusCode = 422;

                            throw new Exception("Hata: Verilen slot numarasında herhangi bir smartkart takılı değil.");
                        }
                        catch (Exception e)
                        {
                            context.Response.StatusCode = 422;

                            throw new Exception("Hata: " + e.Message);
                        }
                    }
                };
            }
        }
    }
}
