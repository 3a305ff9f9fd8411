/*
 * Types that map an XML document rooted at ereceteBilgisi onto objects for XmlSerializer, with
 * repeated child entries held as arrays of small structs. Each property's XmlElement attribute
 * fixes its element name, so C# names can change without changing the XML.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace EReceteDeneme.Model
{
	/// <summary>
	/// ereceteBilgisi için tipi tanımlayan class.
	/// </summary>
	[Serializable]
	[XmlRootAttribute("ereceteBilgisi")]
	public class EReceteBilgisi
	{
		/// <summary>
		/// Value-type properties such as this int are always written, as 0 when unset, while null
		/// strings and null arrays are left out of the output.
		/// </summary>
		[XmlElement("doktorBransKodu")] public int        DoktorBransKodu    { get; set;}
		[XmlElement("doktorTcKimlikNo")] public long      DoktorTcKimlikNo   { get; set;}
		[XmlElement("doktorSertifikaKodu")] public int    DoktorSertifikaKodu{ get; set;}
		[XmlElement("protokolNo")] public string          ProtokolNo         { get; set;}
		[XmlElement("provizyonTipi")] public int          ProvizyonTipi      { get; set;}
		[XmlElement("receteTuru")] public int             ReceteTuru         { get; set;}
		[XmlElement("receteAltTuru")] public int          ReceteAltTuru      { get; set;}
		/// <summary>
		/// Kept as a string, so the date text is written and read as given, with no format
		/// conversion.
		/// </summary>
		[XmlElement("receteTarihi")] public string        ReceteTarihi       { get; set;}
		[XmlElement("takipNo")] public string             TakipNo            { get; set;}
		[XmlElement("seriNo")] public string              SeriNo             { get; set;}
		[XmlElement("doktorSoyadi")] public string        DoktorSoyadi       { get; set;}
		[XmlElement("doktorAdi")] public string           DoktorAdi          { get; set;}
		[XmlElement("tcKimlikNo")] public long            TcKimlikNo         { get; set;}
		[XmlElement("tesisKodu")] public int              TesisKodu          { get; set;}
		[XmlElement("ereceteNo")] public string           EReceteNo          { get; set;}
		/// <summary>
		/// XmlElement on an array writes one element per item with no wrapping element, and reading
		/// gathers all such repeated elements into the array.
		/// </summary>
		[XmlElement("ereceteIlacBilgisi")] public EReceteIlacBilgisi[]      EReceteIlacBilgisi       { get; set;}
		[XmlElement("ereceteTaniBilgisi")] public EReceteTaniBilgisi[]      EReceteTaniBilgisi       { get; set;}
		[XmlElement("ereceteAciklamaBilgisi")] public EReceteAciklamaBilgisi[] EReceteAciklamaBilgisi { get; set;}
	}

    /// <summary>
    /// reçetenin hangi hastalıkla alakalı olduğunu belirtmek için kullanılır.
    /// </summary>
    [Serializable]
	public struct EReceteTaniBilgisi
	{
		[XmlElement("taniAdi")] public   string      Adi        {  get;set;}
		[XmlElement("taniKodu")] public   string     Kodu       { get; set;}
	}

    /// <summary>
    /// Pair of text and type code, used both at the top level and inside each ereceteIlacBilgisi
    /// entry under a different element name.
    /// </summary>
    [Serializable]
	public struct EReceteAciklamaBilgisi
	{
		[XmlElement("aciklama")] public   string      Aciklama  {  get;set;}
		[XmlElement("aciklamaTuru")] public   int     Turu      { get; set;}
	}

	/// <summary>
	/// As a struct, an entry copied out of the array and then changed leaves the array's own item
	/// unchanged.
	/// </summary>
	[Serializable]
	public struct EReceteIlacBilgisi
	{
		[XmlElement("ereceteIlacAciklamaBilgisi")] public EReceteAciklamaBilgisi[] Aciklama { get; set; }
		[XmlElement("adet")] public      int      Adet        {  get;set;}
		[XmlElement("barkod")] public      long     Barkod      { get; set;}
		[XmlElement("kullanimDoz1")] public        int      Doz1            { get; set;}
		[XmlElement("kullanimDoz2")] public        double   Doz2            {  get;set;}
		[XmlElement("kullanimPeriyot")] public        int      Periyodu        { get; set;}
		[XmlElement("kullanimPeriyotBirimi")] public        int      PeriyotBirimi   { get; set;}
		/// <summary>
		/// Nullable, so this element can be null, unlike the other integer fields here, which
		/// always carry a value.
		/// </summary>
		[XmlElement("kullanimSekli")] public Nullable<int>     KullanimSekli   { get; set;}
		[XmlElement("ilacAdi")] public    string   IlacAdi         { get; set;}
		[XmlElement("geriOdemeKapsaminda")] public    string   GeriOdemeKapsaminda { get; set;}
	}
}
