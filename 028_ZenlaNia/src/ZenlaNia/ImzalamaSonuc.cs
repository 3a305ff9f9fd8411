/*
 * Is the result type returned by the IZenlaNia methods BeratGonder, OnayliBeratAl and
 * BeratDurumSorgula. IImzalamaSonuc is a COM-visible interface with its own GUID, and
 * ImzalamaSonuc implements it with plain auto-properties, so any member may be left unset as null
 * or 0.
 */
using System;

namespace ZenlaNia
{
    using System.Runtime.InteropServices;

    [Guid("9A41FA9C-A715-45BE-AC7F-D38DBF755878")]
    [ComVisible(true)]
   public interface IImzalamaSonuc
   {
      int Sonuc { get; set; }
      string Kod { get; set; }
      string Aciklama { get; set; }
      byte[] attachmentData { get; set; }
      string fileName { get; set; }
      string paketKimligi { get; set; }
}

    
    public class ImzalamaSonuc : IImzalamaSonuc
    {

        public int Sonuc { get; set; }
        public string Kod { get; set; }
        public string Aciklama { get; set; }
        public byte[] attachmentData { get; set; }
   
        public string fileName { get; set; }
      public string paketKimligi { get; set; }

    }
}
