/*
 * Carries an application record as settable string properties on top of BasvuruTemel. The
 * properties cover the software in use, trade registry and chamber details, taxpayer contact
 * channels, a contact person, and record fields such as Oid, IslemZaman, IslemDurum, KeysId and
 * KeysPath.
 */
using Newtonsoft.Json;
namespace WebSocketSigner.Basvuru
{
    public class EDefterBasvuru : BasvuruTemel
    {
        /// <summary>
        /// Dates such as this one, UygulamaBaslangicTarih and KurulusTarih are plain strings, so
        /// nothing here parses them or checks their format.
        /// </summary>
        public string EImzaGecerlilikTarih { get; set; }
        public string YazilimUreticiAd { get; set; }
        public string YazilimAd { get; set; }
        public string Versiyon_surum_no { get; set; }
        public string UygulamaBaslangicTarih { get; set; }
        public string TicaretSicilNo { get; set; }
        public string TicaretSicilMemurlugu { get; set; }
        public string KanuniMerkez { get; set; }
        public string KurulusTarih { get; set; }
        public string Adresi { get; set; }
        public string BagliBulunduguOda { get; set; }
        public string OdaSicilNo { get; set; }
        public string MukellefTelNo { get; set; }
        public string FaxNo { get; set; }
        public string MukellefEPosta { get; set; }
        public string WebSite { get; set; }
        public string IrtibatAdi { get; set; }
        public string IrtibatSoyadi { get; set; }
        public string IrtibatTelNo { get; set; }
        public string IrtibatCepNo { get; set; }
        public string IrtibatEPosta { get; set; }
        public string Oid { get; set; }
        public string IslemZaman { get; set; }
        public string IslemDurum { get; set; }
        public string KeysId { get; set; }
        public string KeysPath { get; set; }

        public override string toJSON()
        {
            return null;
        }
    }
}
