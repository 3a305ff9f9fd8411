/*
 * Extends the integration application with two endpoint groups, Gb and Pk, each holding a web
 * service value plus a server IP and a client IP. toJSON serializes both groups with Unvan and Vkn
 * into one flat JSON object.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace WebSocketSigner.Basvuru
{
    public class EntegrasyonBasvuru : EntegrasyonBasvuruTemel
    {
        public string Gbws { get; set; }
        public string GbSunucuIp { get; set; }
        public string GbIstemciIp { get; set; }

        public string PkWs { get; set; }
        public string PkSunucuIp { get; set; }
        public string PkIstemciIp { get; set; }

        public override string toJSON()
        {
            // Builds a fresh dictionary instead of extending the base class's JSON, so the
            // responsible-person list is left out of this output.
            var jsonObject = new Dictionary<string, object>
            {
                {"unvan", Unvan},
                {"vkn", Vkn},
                {"gbws", Gbws},
                {"gbSunucuIp", GbSunucuIp},
                {"gbIstemciIp", GbIstemciIp},
                {"pkWs", PkWs},
                {"pkSunucuIp", PkSunucuIp},
                {"pkIstemciIp", PkIstemciIp}
            };

            var json = JsonConvert.SerializeObject(jsonObject);

            return json;
        }
    }
}
