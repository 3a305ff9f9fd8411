/*
 * Shapes an EFatura request: a certificate choice with PIN, plus a flat bag of properties with no
 * logic or validation.
 */
namespace SmartCardSignature
{
    public class EFaturaBasvuruModel
    {
        public SmartCardModel SmartCardModel { get; set; }
        public EFaturaPdfElements PdfElements { get; set; }
    }

    public class EFaturaPdfElements
    {
        public string fileName { get; set; }
        public string mukellefTipi { get; set; }
        /// <summary>
        /// The only numeric property; all the others, including identity numbers and dates, are
        /// kept as text.
        /// </summary>
        public int basvuruTipi { get; set; }
        public string vkn { get; set; }
        public string tckn { get; set; }
        public string unvan { get; set; }
        public string ad { get; set; }
        public string soyad { get; set; }
        public string ticaretSicilNo { get; set; }
        public string ticaretSicilMemurlugu { get; set; }
        public string kanuniMerkezi { get; set; }
        public string kurulusTarihi { get; set; }
        public string adresi { get; set; }
        public string bagliBulunduguOda { get; set; }
        public string odaSicilNo { get; set; }
        public string mukellefTelNo { get; set; }
        public string faxNo { get; set; }
        public string mukellefEmail { get; set; }
        public string websitesi { get; set; }
        public string sorumluTckn { get; set; }
        public string sorumluAd { get; set; }
        public string sorumluSoyad { get; set; }
        public string sorumluCepNo { get; set; }
        public string sorumluEmail { get; set; }
    }
}
