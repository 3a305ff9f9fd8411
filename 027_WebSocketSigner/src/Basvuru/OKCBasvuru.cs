/*
 * Holds the fields of an OKC application and serializes them into one flat JSON object. toJSON
 * places members inherited from BasvuruTemel, such as Vkn, Tckn and System, in the same dictionary
 * as this class's own fields, and Json.NET writes that dictionary out.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace WebSocketSigner.Basvuru
{
    public class OKCBasvuru : BasvuruTemel
    {
        public string FaaliyetBasTar { get; set; }

        public string IsTel { get; set; }

        public string Fax { get; set; }

        public string Adres { get; set; }

        public string Eposta { get; set; }

        public string Webadres { get; set; }

        /// <summary>
        /// Written under the key "kanuniMerkezi", which differs from this property's name.
        /// </summary>
        public string KanuniMerkez { get; set; }

        public string Donem { get; set; }

        public string SorumluTckn { get; set; }

        /// <summary>
        /// Name and surname travel together in this single string, unlike the applicant's separate
        /// Ad and Soyad.
        /// </summary>
        public string SorumluAdSoyad { get; set; }

        public string SorumluCepTel { get; set; }
        public string SorumluEPosta { get; set; }

        public override string toJSON()
        {
            // Keys must stay unique, because the initializer's Add throws ArgumentException on a
            // repeated key. Properties left null appear as JSON null.
            Dictionary<string, object> istek = new Dictionary<string, object>
            {
                {"vkn",Vkn},
                {"unvan",Unvan},
                {"tckn",Tckn},
                {"ad",Ad},
                {"soyad",Soyad},
                {"faaliyetBasTar",FaaliyetBasTar},
                {"isTel",IsTel},
                {"fax",Fax},
                {"adres",Adres},
                {"eposta",Eposta},
                {"webadres",Webadres},
                {"kanuniMerkezi",KanuniMerkez},
                {"donem",Donem},
                {"sorumluTckn",SorumluTckn},
                {"sorumluAdSoyad",SorumluAdSoyad},
                {"sorumluEPosta",SorumluEPosta},
                {"sorumluCepTel",SorumluCepTel},
                {"system",System}
            };

            var json = JsonConvert.SerializeObject(istek);

            return json;
        }
    }
}
