// Stands in for the prescription service (recetem) that RenkliEncryption posts to: the body is JSON {"veri": ...}
// sealed with the shared key (RenkliEncryptor.Seal); the request (JSON) is opened, kept under a new request number,
// and answered, sealed the same way, with {sonucKodu "0", talepNo, the request's fields}.
using System;
using System.Collections.Generic;
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RenkliEncryption;

namespace HealthServices
{
    public sealed class RecetemServer : LoopbackServer
    {
        private readonly byte[] mKey;

        /// <summary>The requests received (opened), in order.</summary>
        public readonly List<JObject> Talepler = new List<JObject>();

        public RecetemServer(int aPort, byte[] aKey) : base(aPort)
        {
            mKey = aKey;
        }

        protected override string Answer(HttpListenerRequest aRequest, string aBody, HttpListenerResponse aResponse)
        {
            aResponse.ContentType = "application/json";
            JObject talep = JObject.Parse(RenkliEncryptor.Open(mKey, (string)JObject.Parse(aBody)["veri"]));
            JObject cevap = new JObject { ["sonucKodu"] = "0" };
            lock (Talepler)
            {
                Talepler.Add(talep);
                cevap["talepNo"] = "T-" + Talepler.Count;
            }
            cevap.Merge(talep);
            return JsonConvert.SerializeObject(new { veri = RenkliEncryptor.Seal(mKey, cevap.ToString(Formatting.None)) });
        }
    }
}
