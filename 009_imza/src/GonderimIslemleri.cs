/*
 * Maps an operation code to the matching prescription call or training and examination call and
 * returns its Log.Sonuc. ESigner.Gonder creates a new instance for each operation. Both methods
 * write into the single sonuc field, so on a reused instance the default branches would keep
 * fields from an earlier result.
 */
using System;
using System.Text;
using Org.BouncyCastle.Asn1.Pkcs;
using tr.gov.galrebex.renvevik.esya.api.cmssignature;
using tr.gov.galrebex.renvevik.esya.api.common.util;

namespace imza
{
    public class GonderimIslemleri
    {
        /// <summary>
        /// Returned by both methods; the default branches set only its code and message, leaving
        /// every other field as it was.
        /// </summary>
        Log.Sonuc sonuc = new Log.Sonuc();

        /// <summary>
        /// A 1xx code and the 2xx code with the same last two digits call the same ReceteIslemleri
        /// method, and only receteGonder receives the web flag. Any other code, 250 for example,
        /// comes back as -1 with the code in the message.
        /// </summary>
        public Log.Sonuc ReceteGonderimi(string islemkodu, string tckimlikno, string parola, string tesisKodu, byte[] imzaliDosya, bool web=false, string strparam = "")
        {
            ReceteIslemleri receteIslemleri = new ReceteIslemleri();

            switch (islemkodu) //reçete işlemleri
            {
                case "101":
                case "201":
                    sonuc = receteIslemleri.receteGonder(tckimlikno, parola, tesisKodu, imzaliDosya, web);
                    break;
                case "102":
                case "202":
                    sonuc = receteIslemleri.receteSil(tckimlikno, parola, tesisKodu, imzaliDosya);
                    break;
                case "103":
                case "203":
                    sonuc = receteIslemleri.receteSorgula(tckimlikno, parola, tesisKodu, imzaliDosya);
                    break;
                case "104":
                case "204":
                    sonuc = receteIslemleri.taniEkle(tckimlikno, parola, tesisKodu, imzaliDosya);
                    break;
                case "105":
                case "205":
                    sonuc = receteIslemleri.aciklamaEkle(tckimlikno, parola, tesisKodu, imzaliDosya);
                    break;
                case "106":
                case "206":
                    sonuc = receteIslemleri.ilacAciklamaEkle(tckimlikno, parola, tesisKodu, imzaliDosya);
                    break;
                case "111":
                case "211":
                    sonuc = receteIslemleri.imzaliEreceteListeSorgula(tckimlikno, parola, tesisKodu, imzaliDosya);
                    break;
                case "112":
                case "212":
                    sonuc = receteIslemleri.imzaliEreceteSorgula(tckimlikno, parola, tesisKodu, imzaliDosya);
                    break;
                default:
                    sonuc.sonucKodu = "-1";
                    sonuc.sonucMesaji = "işlem kodu parametresi değer aralıkları dışında:" + islemkodu;
                    break;
            }

            return sonuc;
        }

        public Log.Sonuc ibysGonderimi(string islemkodu, string tckimlikno, string apiUrl, byte[] imzasizdosya, byte[] imzaliDosya, string paramstr)
        {
            ibysIslemleri ibysIslemleri = new ibysIslemleri();

            // Training (3xx/4xx) and examination (5xx/6xx) reports: x01 sends the document with its
            // signature, x02 queries the number given in the document; other codes are out of range.
            switch (islemkodu)
            {
                case "301":
                case "401":
                    // The unsigned document goes as Base64 and the signed CAdES output as UTF-8
                    // text.
                    sonuc = ibysIslemleri.EgitimGonder(apiUrl, tckimlikno, Convert.ToBase64String(imzasizdosya), Encoding.UTF8.GetString(imzaliDosya));
                    break;

                case "302":
                case "402":
                    // For queries the unsigned bytes are the number to look up, read back as UTF-8
                    // text.
                    sonuc = ibysIslemleri.EgitimSorgula(apiUrl, tckimlikno, Encoding.UTF8.GetString(imzasizdosya));
                    break;

                case "501":
                case "601":
                    sonuc = ibysIslemleri.MuayeneGonder(apiUrl, tckimlikno, Convert.ToBase64String(imzasizdosya), Encoding.UTF8.GetString(imzaliDosya));
                    break;

                case "502":
                case "602":
                    sonuc = ibysIslemleri.MuayeneSorgula(apiUrl, tckimlikno, Encoding.UTF8.GetString(imzasizdosya));
                    break;

                // Codes 7xx and 8xx also land here and return -1.
                default:
                    sonuc.sonucKodu = "-1";
                    sonuc.sonucMesaji = "işlem kodu parametresi değer aralıkları dışında:" + islemkodu;
                    break;
            }

            return sonuc;
        }
    
    }
    
}
