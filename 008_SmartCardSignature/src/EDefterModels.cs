/*
 * Shapes an EDefter request: SmartCardModel names the certificate and PIN to use, and
 * EDefterPdfElements is a flat bag of properties with no validation or logic.
 */
namespace SmartCardSignature
{
    public class EDefterBasvuruModel
    {
        public SmartCardModel SmartCardModel { get; set; }
        public EDefterPdfElements PdfElements { get; set; }
    }
    /// <summary>
    /// Every property is a string, including date-like ones such as eImzaGecerlilikTarih and
    /// kurulusTarihi, so no format is enforced here; any parsing happens where the values are
    /// consumed.
    /// </summary>
    public class EDefterPdfElements
    {
        public string mukellefTipi { get; set; }
        public string vkn { get; set; }
        public string tckn { get; set; }
        public string unvan { get; set; }
        public string ad { get; set; }
        public string soyad { get; set; }
        public string eImzaGecerlilikTarih { get; set; }
        public string uygulamayaBaslamaTarihi { get; set; }
        public string yazilim { get; set; }
        public string yazilimUreticiAdi { get; set; }
        public string versiyon { get; set; }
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
        public string irtibatAdi { get; set; }
        public string irtibatSoyadi { get; set; }
        public string irtibatTelNo { get; set; }
        public string irtibatCepNo { get; set; }
        public string irtibatEmail { get; set; }
    }
}
