/*
 * Holds one contact's name, surname, e-mail and phone as strings. EntegrasyonBasvuruTemel builds
 * these objects from the ad, soyad, eposta and telefon keys of its JSON input.
 */
namespace WebSocketSigner.Basvuru
{
    public class SorumluKisi
    {
        public string Ad { get; set; }
        public string Soyad { get; set; }
        public string Eposta { get; set; }
        public string Telefon { get; set; }
        public SorumluKisi(string ad, string soyad, string eposta, string telefon)
        {
            this.Ad = ad;
            this.Soyad = soyad;
            this.Eposta = eposta;
            this.Telefon = telefon;
        }
    }
}
