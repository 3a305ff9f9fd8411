/*
 * Serves POST requests on "/efaturapdf" by deserializing the JSON body into an
 * EFaturaBasvuruModel, building a PDF from it, signing it with the model's chosen smart-card
 * certificate, and returning the zipped result as base64 in JSON, with no status lookup
 * beforehand.
 */
using System;
using System.IO;
using System.Net;
using Newtonsoft.Json;

namespace SmartCardSignature.WindowsForm
{
    public class EFaturaPDFRequestHandler : IRequestHandler
    {
        public string Path => "/efaturapdf";

        public string HttpMethod => "POST";

        Func<HttpListenerContext, string> IRequestHandler.Invoke => (context) =>
        {
            var stream = context.Request.InputStream;
            var reader = new StreamReader(stream);
            var requestStr = reader.ReadToEnd();
            var eFaturaBasvuruModel = JsonConvert.DeserializeObject<EFaturaBasvuruModel>(requestStr);
            var pdfData = PdfBuilder.BuildPdf(eFaturaBasvuruModel);

            SmartCardManager.Instance.SelectCertificate(eFaturaBasvuruModel.SmartCardModel.CertificateId);
            PadesSigner padesSigner = new PadesSigner(pdfData);
            var signedData = SmartCardManager.Instance.SignFile(padesSigner);
            // The zip entry is the request's fileName plus ".pdf", so "fatura1" becomes
            // "fatura1.pdf".
            var zippedData = new ZipHelper().ZipFile(signedData, eFaturaBasvuruModel.PdfElements.fileName + ".pdf");

            // The file name is echoed back so the caller can pair the archive with its request.
            var responseModel = new
            {
                fileName = eFaturaBasvuruModel.PdfElements.fileName,
                zippedSignedPdfBase64 = Convert.ToBase64String(zippedData)
            };
            return JsonConvert.SerializeObject(responseModel, Formatting.Indented);
        };
    }
}
