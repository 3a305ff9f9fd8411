/*
 * Adds the e-portal application fields to the base identity and serializes all of them as one flat
 * JSON object of strings.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace WebSocketSigner.Basvuru
{
    public class EAPortalBasvuru : BasvuruTemel
    {
        public String SicilNo
        {
            get; set;
        }
        public String Vd
        {
            get; set;
        }
        public String Telefon
        {
            get; set;
        }
        public String Eposta
        {
            get; set;
        }
        public String Kmerkez
        {
            get; set;
        }
        public String Ilce
        {
            get; set;
        }
        public String Il
        {
            get; set;
        }
        public String Ulke
        {
            get; set;
        }
        public String BelgeTip
        {
            get; set;
        }
        public String UygZaman
        {
            get; set;
        }

        /// <summary>
        /// Builds a dictionary keyed by fixed lowercase names in insertion order and hands it to
        /// Json.NET, so the output keys follow this order. Unset properties are null and are
        /// written as JSON null. Unvan, Ad and Soyad start as "" and appear as empty strings unless
        /// a caller assigned null. The keys are distinct literals, so Add never meets a duplicate.
        /// </summary>
        public override string toJSON()
        {
            Dictionary<string, string> Params = new Dictionary<string, string>();

            Params.Add("vkn", Vkn);
            Params.Add("unvan", Unvan);
            Params.Add("tckn", Tckn);
            Params.Add("ad", Ad);
            Params.Add("soyad", Soyad);
            
            Params.Add("sicilNo", SicilNo);
            Params.Add("vd", Vd);
            Params.Add("telefon", Telefon);
            Params.Add("eposta", Eposta);
            Params.Add("kmerkez", Kmerkez);
            Params.Add("ilce", Ilce);
            Params.Add("il", Il);
            Params.Add("ulke", Ulke);
            Params.Add("belgeTip", BelgeTip);
            Params.Add("uygZaman", UygZaman);
            Params.Add("system", System);
            
            return JsonConvert.SerializeObject(Params);
        }
    }
}
