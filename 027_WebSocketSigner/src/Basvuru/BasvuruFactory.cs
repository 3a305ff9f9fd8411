/*
 * Builds one application-request object from a key/value map, choosing the concrete type by which
 * marker key the map contains: B_TIP, GB_WS, BIS_FILE, YAZILIM, OKC_FAALIYETTAR or BELGETIP,
 * tested in that order. Each branch copies its own keys with direct string casts, so a missing key
 * throws KeyNotFoundException and a non-string value throws InvalidCastException. After the
 * branch, the shared VKN, TCKN and PLATFORM fields are set on whichever object was built. If no
 * marker key is present, basvuruTemel stays null and the first shared assignment throws
 * NullReferenceException.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Runtime.Remoting;

namespace WebSocketSigner.Basvuru
{
    public class BasvuruFactory
    {
        /// <summary>
        /// The else-if order sets precedence: a map holding both B_TIP and YAZILIM yields the
        /// e-invoice type, and the e-ledger keys are never read.
        /// </summary>
        public BasvuruTemel getBasvuru(Dictionary<string, object> jo)
        {
            BasvuruTemel basvuruTemel = null;
            if (jo.ContainsKey("B_TIP"))
            {
                EFaturaBasvuruFormIstek eFaturaBasvuru = new EFaturaBasvuruFormIstek();
                // Tckn is set here and set again from the same key after the branch, so both
                // writes agree.
                eFaturaBasvuru.Tckn = (string)jo["TCKN"];
                eFaturaBasvuru.KanuniMerkezi = (string)jo["K_MERKEZ"];
                eFaturaBasvuru.WebSitesi = (string)jo["WEB"];
                eFaturaBasvuru.EPosta = (string)jo["EPOSTA"];
                eFaturaBasvuru.Fax = (string)jo["FAX"];
                eFaturaBasvuru.TelNo = (string)jo["TEL"];
                eFaturaBasvuru.Adres = (string)jo["ADRES"];
                eFaturaBasvuru.SorumluTckn = (string)jo["S_TCKN"];
                eFaturaBasvuru.SorumluAd = (string)jo["S_AD"];
                eFaturaBasvuru.SorumluSoyad = (string)jo["S_SOYAD"];
                eFaturaBasvuru.SorumluCepTel = (string)jo["S_TEL"];
                eFaturaBasvuru.SorumluEPosta = (string)jo["S_EPOSTA"];

                // B_TIP may arrive either as text or as a boxed number, and both forms pass
                // through Convert.ToInt32. For example, "2" and 2L both give 2, while a number
                // outside the int range throws OverflowException.
                if (jo["B_TIP"] is string)
                {
                    eFaturaBasvuru.BasvuruTipi = Convert.ToInt32((string) jo["B_TIP"]);
                }
                else
                {
                    eFaturaBasvuru.BasvuruTipi = Convert.ToInt32(jo["B_TIP"]);
                }
                
                // This flag is always 0, whatever the input map holds.
                eFaturaBasvuru.MaliMuhurIstedi = 0;

                basvuruTemel = eFaturaBasvuru;
            }
            else if (jo.ContainsKey("GB_WS"))
            {
                EntegrasyonBasvuru entBasvuru = new EntegrasyonBasvuru
                {
                    Unvan = (string)jo["UNVAN"],
                    Gbws = (string)jo["GB_WS"],
                    GbSunucuIp = (string)jo["GB_S_IP"],
                    GbIstemciIp = (string)jo["GB_I_IP"],
                    PkWs = (string)jo["PK_WS"],
                    PkSunucuIp = (string)jo["PK_S_IP"],
                    PkIstemciIp = (string)jo["PK_I_IP"],
                };
                // KISILER is handed over as its ToString() text. A null value under that key
                // throws here, before SetKisiList runs.
                entBasvuru.SetKisiList(jo["KISILER"].ToString());
                basvuruTemel = entBasvuru;
            }
            else if (jo.ContainsKey("BIS_FILE"))
            {
                // Only KISILER is read in this branch; the value stored under BIS_FILE serves
                // purely as the marker.
                EntegrasyonBasvuruBis entBasvuru = new EntegrasyonBasvuruBis();
                entBasvuru.SetKisiList(jo["KISILER"].ToString());
                basvuruTemel = entBasvuru;
            }
            else if (jo.ContainsKey("YAZILIM"))
            {
                EDefterBasvuru edBasvuru = new EDefterBasvuru();
                edBasvuru.Tckn = (string)jo["TCKN"];
                edBasvuru.UygulamaBaslangicTarih = (string)jo["UYG_BAS_TAR"];
                edBasvuru.TicaretSicilNo = (string)jo["TIC_SICILNO"];
                edBasvuru.TicaretSicilMemurlugu = (string)jo["TIC_SICIL_MEMUR"];
                edBasvuru.KanuniMerkez = (string)jo["K_MERKEZ"];
                edBasvuru.KurulusTarih = (string)jo["KURULUS_TARIH"];
                edBasvuru.Adresi = (string)jo["ADRES"];
                edBasvuru.BagliBulunduguOda = (string)jo["B_ODA"];
                edBasvuru.OdaSicilNo = (string)jo["ODA_SICILNO"];
                edBasvuru.MukellefTelNo = (string)jo["M_TEL"];
                edBasvuru.FaxNo = (string)jo["FAX"];
                edBasvuru.MukellefEPosta = (string)jo["M_EPOSTA"];
                edBasvuru.WebSite = (string)jo["M_WEB"];
                edBasvuru.IrtibatAdi = (string)jo["IRT_AD"];
                edBasvuru.IrtibatSoyadi = (string)jo["IRT_SOYAD"];
                edBasvuru.IrtibatTelNo = (string)jo["IRT_TEL"];
                edBasvuru.IrtibatCepNo = (string)jo["IRT_CEP"];
                edBasvuru.IrtibatEPosta = (string)jo["IRT_EPOSTA"];
                
                // YAZILIM packs three parts separated by "##". "Maker##App##1.0" gives maker
                // "Maker", name "App" and version "1.0". StringSplitOptions.None keeps empty
                // parts, so "A####1" gives "A", "" and "1". Fewer than three parts throws
                // IndexOutOfRangeException, and any parts beyond the third are ignored.
                string[] yazilimBilgi = ((string)jo["YAZILIM"]).Split(new string[] { "##" }, StringSplitOptions.None);
                edBasvuru.YazilimUreticiAd = yazilimBilgi[0];
                edBasvuru.YazilimAd = yazilimBilgi[1];
                edBasvuru.Versiyon_surum_no = yazilimBilgi[2];
                // The signature validity date always starts as an empty string here.
                edBasvuru.EImzaGecerlilikTarih = "";

                basvuruTemel = edBasvuru;
            }
            else if(jo.ContainsKey("OKC_FAALIYETTAR"))
            {
                OKCBasvuru okcBasvuru = new OKCBasvuru();
                okcBasvuru.FaaliyetBasTar = (string)jo["OKC_FAALIYETTAR"];
                okcBasvuru.Unvan = (string)jo["UNVAN"];
                okcBasvuru.IsTel = (string)jo["ISTEL"];
                okcBasvuru.Fax = (string)jo["FAX"];
                okcBasvuru.Adres = (string)jo["ADRES"];
                okcBasvuru.Eposta = (string)jo["EMAIL"];
                okcBasvuru.Webadres = (string)jo["WEBADRES"];
                okcBasvuru.KanuniMerkez = (string)jo["KMERKEZ"];
                okcBasvuru.Donem = (string)jo["DONEM"];
                okcBasvuru.SorumluTckn = (string)jo["STCKN"];
                okcBasvuru.SorumluAdSoyad = (string)jo["SADSOYAD"];
                okcBasvuru.SorumluCepTel = (string)jo["SCEPTEL"];
                okcBasvuru.SorumluEPosta = (string)jo["SEMAIL"];

                basvuruTemel = okcBasvuru;
            }
            else if(jo.ContainsKey("BELGETIP"))
            {
                EAPortalBasvuru eaBasvuru = new EAPortalBasvuru();
                eaBasvuru.SicilNo = (string)jo["SICILNO"];
                eaBasvuru.Vd = (string)jo["VD"];
                eaBasvuru.Telefon = (string)jo["ISTEL"];
                eaBasvuru.Eposta = (string)jo["EMAIL"];
                eaBasvuru.Kmerkez = (string)jo["KMERKEZ"];
                eaBasvuru.Ilce = (string)jo["ILCE"];
                eaBasvuru.Il = (string)jo["IL"];
                eaBasvuru.Ulke = (string)jo["ULKE"];
                eaBasvuru.BelgeTip = (string)jo["BELGETIP"];
                // For this type, Tckn is filled from the VKN key. The check after the branch skips
                // the TCKN overwrite, so this value is kept and a TCKN key is not required.
                eaBasvuru.Tckn = (string)jo["VKN"];
                eaBasvuru.UygZaman = (string)jo["UYGZAMAN"];
                basvuruTemel = eaBasvuru;
            }

            // These shared fields are written last, so they override any same-named values set
            // inside a branch.
            basvuruTemel.Vkn = (string)jo["VKN"];
            if (!(basvuruTemel is EAPortalBasvuru))
            {
                basvuruTemel.Tckn = (string)jo["TCKN"];
            }
            // PLATFORM is required for every type, so its absence throws even after a branch
            // succeeded.
            basvuruTemel.System = (string)jo["PLATFORM"];

            return basvuruTemel;
        }
    }
}
