/*
 * Wraps one HttpClient whose base address comes from configuration and posts JSON models to two
 * approval endpoints. Each call puts the model's CustomerId in the path, sends the caller's token
 * as a Bearer header, and blocks on .Result for the reply.
 */
using Newtonsoft.Json;
using System;
using System.Configuration;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;

namespace SmartCardSignature.WindowsForm
{
    public class ManagementService
    {
        /// <summary>
        /// Created once per service instance and shared by both calls; relative paths resolve by
        /// Uri rules, so a base address not ending in "/" loses its last segment.
        /// </summary>
        HttpClient client;

        public ManagementService()
        {
            client = new HttpClient();
            client.BaseAddress = new Uri(ConfigurationManager.AppSettings["ManagementServiceAddress"]);
        }

        /// <summary>
        /// A non-200 status throws with the reply body as the message; a 200 body is decoded from
        /// base64, so non-base64 text throws FormatException.
        /// </summary>
        public byte[] SignUserDocument(SignUserDocumentModel signUserDocumentModel, string token)
        {
            var request = new HttpRequestMessage(HttpMethod.Post, $"v2/approve/signuseraccount/{signUserDocumentModel.CustomerId}")
            {
                Content = new StringContent(JsonConvert.SerializeObject(signUserDocumentModel), Encoding.UTF8, "application/json")
            };
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);

            var response = client.SendAsync(request).Result;
            var content = response.Content.ReadAsStringAsync().Result;

            if (response.StatusCode != HttpStatusCode.OK)
                throw new Exception(content);

            return Convert.FromBase64String(content);
        }


        /// <summary>
        /// Unlike SignUserDocument, the status code is not checked here: the reply body is returned
        /// as a string for any status.
        /// </summary>
        public string SaveSignedAccountAppFile(SaveSignedAccountAppFileModel saveSignedAccountAppFileModel, string token)
        {
            var request = new HttpRequestMessage(HttpMethod.Post, $"v2/approve/savesignedaccountappfile/{saveSignedAccountAppFileModel.CustomerId}")
            {
                Content = new StringContent(JsonConvert.SerializeObject(saveSignedAccountAppFileModel), Encoding.UTF8, "application/json")
            };
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);

            return client.SendAsync(request).Result.Content.ReadAsStringAsync().Result;
        }
    }
}
