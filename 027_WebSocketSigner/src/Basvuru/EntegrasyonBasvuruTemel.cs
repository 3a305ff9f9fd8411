/*
 * Base class for integration applications: it adds a list of SorumluKisi contacts to the
 * BasvuruTemel data. The list can be assigned directly, or parsed from a JSON array whose raw text
 * is kept for getKisiListJSon. toJSON emits only unvan and vkn.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace WebSocketSigner.Basvuru
{
    public class EntegrasyonBasvuruTemel : BasvuruTemel
    {
        private string kisiListJSon;

        private List<SorumluKisi> kisiList { get; set; } = new List<SorumluKisi>();

        /// <summary>
        /// Stores the caller's list reference itself, so later changes made through either
        /// reference are seen by both.
        /// </summary>
        public void setKisiList(List<SorumluKisi> kisiList)
        {
            this.kisiList = kisiList;
        }

        public List<SorumluKisi> getKisiList()
        {
            return kisiList;
        }

        /// <summary>
        /// Appends to the current list rather than replacing it. Each array element must carry the
        /// keys ad, soyad, eposta and telefon, or the indexer throws KeyNotFoundException. For
        /// example, a two-element array adds two SorumluKisi to an empty list, and calling the
        /// method again with the same text leaves four.
        /// </summary>
        public void SetKisiList(string input)
        {
            kisiListJSon = input;
            var kisiMapList = JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(input);
            Dictionary<string, string> dicKisi = null;

            for (int i = 0; i < kisiMapList.Count; i++)
            {
                dicKisi = kisiMapList[i];
                SorumluKisi kisi = new SorumluKisi(dicKisi["ad"], dicKisi["soyad"], dicKisi["eposta"], dicKisi["telefon"]);
                kisiList.Add(kisi);
            }
        }

        public string getKisiListJSon()
        {
            return kisiListJSon;
        }

        public override string toJSON()
        {
            var json = new Dictionary<string, object>
            {
                {"unvan", Unvan},
                {"vkn", Vkn}
            };

            return JsonConvert.SerializeObject(json);
        }
    }
}
