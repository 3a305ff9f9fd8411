/*
 * Holds the form fields of an e-invoice application and turns them into a JSON request body.
 * toJSON copies members inherited from BasvuruTemel (Vkn, Unvan, Tckn, Ad, Soyad, System) and this
 * class's own fields into a string-keyed dictionary. Json.NET then writes that dictionary as one
 * flat object, using the lower-camel keys listed in toJSON.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace WebSocketSigner.Basvuru
{
    public class EFaturaBasvuruFormIstek : BasvuruTemel
    {
        public string TicaretSicilNo { get; set; }

        public string TicaretSicilMemurlugu { get; set; }

        public string KanuniMerkezi { get; set; }

        public string KurulusTarihi { get; set; }

        public string BagliBulunduguOda { get; set; }

        public string OdaSicilNo { get; set; }

        /// <summary>
        /// Sent under the key "wadres", not under a key derived from this property's name.
        /// </summary>
        public string WebSitesi { get; set; }

        public string EPosta { get; set; }

        public string Fax { get; set; }

        public string Adres { get; set; }

        public string TelNo { get; set; }

        public string SorumluTckn { get; set; }
        public string SorumluAd { get; set; }
        public string SorumluSoyad { get; set; }
        public string SorumluCepTel { get; set; }
        public string SorumluEPosta { get; set; }

        /// <summary>
        /// Serialized as a JSON number, so a value of 2 is written as "basvuruTipi":2, not as a
        /// quoted string.
        /// </summary>
        public int BasvuruTipi { get; set; }

        public string BasvuruBelgeNo { get; set; }

        public string DosyaIsmi { get; set; }

        public int MaliMuhurIstedi { get; set; }

        public override string toJSON()
        {
            // Keys must stay unique, because the collection initializer calls Add, which throws
            // ArgumentException on a repeated key. String properties that were never set are
            // written as JSON null, since Json.NET includes null values by default.
            var istek = new Dictionary<string, object>
            {
                { "vkn", Vkn },
                { "unvan", Unvan },
                { "tckn", Tckn },
                { "ad", Ad },
                { "soyad", Soyad },
                { "ticaretSicilNo", TicaretSicilNo },
                { "ticaretSicilMemurlugu", TicaretSicilMemurlugu },
                { "kanuniMerkezi", KanuniMerkezi },
                { "kurulusTarihi", KurulusTarihi },
                { "bagliBulunduguOda", BagliBulunduguOda },
                { "odaSicilNo", OdaSicilNo },
                { "wadres", WebSitesi },
                { "eposta", EPosta },
                { "fax", Fax },
                { "adres", Adres },
                { "telNo", TelNo },
                { "sorumluTckn", SorumluTckn },
                { "sorumluAd", SorumluAd },
                { "sorumluSoyad", SorumluSoyad },
                { "sorumluEPosta", SorumluEPosta },
                { "sorumluCepTel", SorumluCepTel },
                { "basvuruTipi", BasvuruTipi },
                { "system", System }
            };

            var jsonObject = JsonConvert.SerializeObject(istek);

            return jsonObject;
        }
    }
}
