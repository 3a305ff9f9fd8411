/*
 * Serves POST requests on "/edefterpdf" by reading a JSON body into an EDefterBasvuruModel and
 * first posting one identity field to a configured lookup address. When the reply is acceptable,
 * it builds a PDF from the model, selects the requested certificate on the shared
 * SmartCardManager, signs with a PadesSigner, zips the signed bytes, and returns them
 * base64-encoded inside indented JSON.
 */
using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json;

namespace SmartCardSignature.WindowsForm
{
    public class EDefterPDFRequestHandler : IRequestHandler
    {
        public string Path => "/edefterpdf";

        public string HttpMethod => "POST";

        Func<HttpListenerContext, string> IRequestHandler.Invoke => (context) =>
        {
            var stream = context.Request.InputStream;
            var reader = new StreamReader(stream);
            var requestStr = reader.ReadToEnd();
            var eDefterBasvuruModel = JsonConvert.DeserializeObject<EDefterBasvuruModel>(requestStr);

            // The lookup's reply body is parsed without a target type, so its success and status
            // members are read dynamically and the comparisons below are bound at runtime.
            var eDefterBasvuruStatusResult = JsonConvert.DeserializeObject(CheckEDefterBasvuruStatus(eDefterBasvuruModel));

            // Any one of these three conditions stops the request before a PDF is built or the
            // card is touched; the whole parsed reply, re-serialized, becomes the exception
            // message.
            if (eDefterBasvuruStatusResult.success == "false" || eDefterBasvuruStatusResult.status == 4 || eDefterBasvuruStatusResult.status == 3)
                throw new Exception(JsonConvert.SerializeObject(eDefterBasvuruStatusResult));

            var pdfData = PdfBuilder.BuildPdf(eDefterBasvuruModel);

            // The certificate is selected on the shared singleton before SignFile is called on
            // that same instance.
            SmartCardManager.Instance.SelectCertificate(eDefterBasvuruModel.SmartCardModel.CertificateId);
            PadesSigner padesSigner = new PadesSigner(pdfData);
            var signedData = SmartCardManager.Instance.SignFile(padesSigner);
            // The archive entry name is fixed here, whereas the e-Fatura handler names the entry
            // from the request's fileName.
            var zippedData = new ZipHelper().ZipFile(signedData, "testSigned.pdf");
            var responseModel = new
            {
                zippedSignedPdfBase64 = Convert.ToBase64String(zippedData)
            };
            return JsonConvert.SerializeObject(responseModel, Formatting.Indented);
        };

        /// <summary>
        /// Posts a single form-encoded field to the configured address and blocks on the send and
        /// the read; the value returned is the raw reply body string, typed as dynamic.
        /// </summary>
        private dynamic CheckEDefterBasvuruStatus(EDefterBasvuruModel eDefterBasvuruModel)
        {
            HttpClient client = new HttpClient();
            HttpRequestMessage request;
            var method = System.Net.Http.HttpMethod.Post;

            // Only the exact string "Tuzel" sends vkn; any other value, including a null
            // mukellefTipi, sends tckn instead.
            if (eDefterBasvuruModel.PdfElements.mukellefTipi == "Tuzel")
            {
                request = new HttpRequestMessage(method, ConfigurationManager.AppSettings["EDefterBasvuruSorguAddress"])
                {
                    Content = new StringContent("vkn=" + eDefterBasvuruModel.PdfElements.vkn, Encoding.UTF8, "application/x-www-form-urlencoded")
                };
            }
            else
            {
                request = new HttpRequestMessage(method, ConfigurationManager.AppSettings["EDefterBasvuruSorguAddress"])
                {
                    Content = new StringContent("tckn=" + eDefterBasvuruModel.PdfElements.tckn, Encoding.UTF8, "application/x-www-form-urlencoded")
                };
            }

            return client.SendAsync(request).Result.Content.ReadAsStringAsync().Result;
        }
    }
}
