using System;
using tr.gov.galrebex.renvevik.esya.api.cmssignature.attribute;
using tr.gov.galrebex.renvevik.esya.api.cmssignature.signature;
using tr.gov.galrebex.renvevik.esya.api.smartcard.pkcs11;
using tr.gov.galrebex.renvevik.esya.api.smartcard.pkcs11.exceptions;
using tr.gov.galrebex.renvevik.esya.api.cmssignature.example.util;
using tr.gov.galrebex.renvevik.esya.api.cmssignature.crypto;
using tr.gov.galrebex.renvevik.esya.api.cmssignature;
using tr.gov.galrebex.renvevik.esya.api.asn.x509;
using System.Security.Cryptography.X509Certificates;
using System.Runtime.InteropServices;
using tr.gov.galrebex.renvevik.esya.api.common.crypto;
using tr.gov.galrebex.renvevik.esya.api.cades;
using tr.gov.galrebex.renvevik.esya.api.cades.example.testconstants;
using tr.gov.galrebex.renvevik.esya.api.cmssignature.validation;
using tr.gov.galrebex.renvevik.esya.api.cmssignature.validation.report;
using tr.gov.galrebex.renvevik.esya.api.cmssignature.validation.policy;
using tr.gov.galrebex.renvevik.esya.api.asn.esya;
using tr.gov.galrebex.renvevik.esya.api.common.crypto.Util;
using TelroNex;

namespace ZenlaNia
{
    /// <summary>
    /// COM clients bind to this interface by its GUID, so changing the GUID or the member order
    /// breaks callers that are already registered.
    /// </summary>
    [Guid("94B76D36-3562-4166-A576-0301F52C5192")]
    [ComVisible(true)]
    public interface IZenlaNia
   {
           /// <summary>
           /// Test veya Canlı sıradan isteğe uygun web servis adress noktasını alır (Test, Canli)
           /// Akıllı kart PIN numarası ile bu sınıf iletişime geçer: smardCardPin
           /// Gönderilecek dosya adını alır: gonderilecekDosyaAdi
           /// Sonuçları yazacağı dosyanın ismini alır: sonucDosyaAdi
           /// Erişilecek akıllı kart - sertifika için lisans dosya adını alır: LisansDosyaAdi
           /// </summary>
           ImzalamaSonuc BeratGonder(string smardCardPin, string gonderilecekDosyaAdi, string TestOrCanli, string sonucDosyaAdi, string LisansDosyaAdi);
           /// <summary>
           /// Fetches an approved file by package id and saves it under kaydedilecekYol. It takes
           /// the same PIN, mode and license parameters as BeratGonder.
           /// </summary>
           ImzalamaSonuc OnayliBeratAl(string smardCardPin, string alinacakDosyaId, string TestOrCanli, string kaydedilecekYol, string sonucDosyaAdi, string LisansDosyaAdi);
           /// <summary>
           /// Queries the status of a package by its id and writes the outcome to sonucDosyaAdi.
           /// </summary>
           ImzalamaSonuc BeratDurumSorgula(string smardCardPin, string alinacakDosyaId, string TestOrCanli, string sonucDosyaAdi, string LisansDosyaAdi);
   }
}
