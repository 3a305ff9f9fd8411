using System.Collections.Generic;

namespace Selvofen.Imzala.Models
{
    /// <summary>
    /// One İSG training notification for several employees (EgitimDVO/egitimBildirim).
    /// </summary>
    public class IsgCokluImzalaRequest
    {
        public int BelgeTipi { get; set; }
        public long IsgProfTCKimlikNo { get; set; }
        public List<long> CalisanTCKimlikNo { get; set; } = new List<long>();
        public List<IsgEgitim> Egitim { get; set; } = new List<IsgEgitim>();
        /// <summary>Written as given, in the form the service expects.</summary>
        public string EgitimTarihi { get; set; }
        public int EgitimYer { get; set; }
        public int EgitimTur { get; set; }
        public string SgkTescilNo { get; set; }
        public long EgiticiTcKimlikNo { get; set; }
    }

    /// <summary>
    /// One training of the notification: its code and its duration in hours.
    /// </summary>
    public class IsgEgitim
    {
        public int KoduId { get; set; }
        public double Suresi { get; set; }
    }
}
