/*
 * Exposes document signing and signature checking to COM clients, and every entry point first
 * checks the caller's access code with modDrasaRex.KodDogrula, returning "Hata 9" when it does not
 * match. Signing is handed to a PIN form shown modally. The result is passed back through the
 * shared modDrasaRex.strSonuc, which Imzala clears before the form runs and reads after it closes.
 * Both checking methods read a signature file, validate it with modDrasaRex.validateSign and
 * return an empty string when everything is valid, otherwise the library's description. The detail
 * variant also reports the first signer's certificate fields through its ref parameters.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.VisualBasic.CompilerServices;
using tr.gov.galrebex.renvevik.esya.api.cmssignature.validation;
using tr.gov.galrebex.renvevik.esya.api.cmssignature.signature;
using tr.gov.galrebex.renvevik.esya.api.asn.cms;
using tr.gov.galrebex.renvevik.esya.api.cmssignature.attribute;
using tr.gov.galrebex.renvevik.esya.asn.util;
using DrasaRex.My;

namespace DrasaRex
{
    /// <summary>
    /// The three GUIDs here must match ClassId, InterfaceId and EventsId below, and the class Guid
    /// repeats ClassId; changing one copy alone gives COM clients identities that disagree.
    /// </summary>
    [Microsoft.VisualBasic.ComClass("ce37dbfb-4e85-45a5-97ca-68e79f8f0f7b", "5caca9e9-9d91-4d50-b5e4-8a123c978959", "6e0487dc-e60e-4ba3-ab18-ee4591b9c112")]
    [ClassInterface(ClassInterfaceType.None), Guid("ce37dbfb-4e85-45a5-97ca-68e79f8f0f7b")]
    public class Imza : Imza._Imza
    {
        public const string ClassId = "ce37dbfb-4e85-45a5-97ca-68e79f8f0f7b";
        public const string InterfaceId = "5caca9e9-9d91-4d50-b5e4-8a123c978959";
        public const string EventsId = "6e0487dc-e60e-4ba3-ab18-ee4591b9c112";

        /// <summary>
        /// Created on the first Imzala call and reused afterwards, so each call overwrites KartTuru
        /// and InputFiles before showing the same form again.
        /// </summary>
        private frmPin frmp;


        /// <summary>
        /// COM activation needs a public parameterless constructor.
        /// </summary>
        public Imza()
        {
        }

        /// <summary>
        /// Returns whatever strSonuc holds once the dialog closes, which is "" if the form set
        /// nothing.
        /// </summary>
        public string Imzala(string strKartTur, string[] strInputFiles, string strKod)
        {
            // Cleared first so a result left by an earlier call is not returned again.
            modDrasaRex.strSonuc = "";
            if (modDrasaRex.KodDogrula(strKod))
            {
                if (frmp == null)
                {
                    frmp = new frmPin();
                }
                frmp.KartTuru = strKartTur;
                frmp.InputFiles = strInputFiles;
                // ShowDialog blocks until the form closes, so strSonuc is read only after the form
                // had its chance to set it.
                frmp.ShowDialog();
                return modDrasaRex.strSonuc;
            }
            else
            {
                return "Hata 9";
            }
        }

        /// <summary>
        /// An empty return means the whole signed data validated; any other text is the validation
        /// result's description or "Hata 9".
        /// </summary>
        public string Dogrula(string strInputFile, string strKod)
        {
            if (modDrasaRex.KodDogrula(strKod))
            {
                var signature_bytes = AsnIO.dosyadanOKU(strInputFile);
                // Passing null adds no external content parameter, so only the content held inside
                // the file is checked.
                SignedDataValidationResult result = modDrasaRex.validateSign(signature_bytes, null);
                if (result.getSDStatus() == SignedData_Status.ALL_VALID)
                {
                    return "";
                }
                else
                {
                    return result.getDescription();
                }
            } else
            {
                return "Hata 9";
            }
        }
        /// <summary>
        /// The ref parameters are assigned only on full validity with a signer certificate; on
        /// every other path they keep the caller's values.
        /// </summary>
        public string DogrulaVeImzaDetay(string strInputFile, string strKod, ref string strSerino, ref string strSahibi, ref string strVeren, ref string strBasTar, ref string strBitTar)
        {
            if (modDrasaRex.KodDogrula(strKod))
            {
                var signature_bytes = AsnIO.dosyadanOKU(strInputFile);
                SignedDataValidationResult result = modDrasaRex.validateSign(signature_bytes, null);
                if (result.getSDStatus() == SignedData_Status.ALL_VALID)
                {
                    BaseSignedData bs = new BaseSignedData(signature_bytes);
                    // Only the first signer's certificate is read; further signers are ignored.
                    var cert = bs.getSignerList()[0].getSignerCertificate();
                    if ((object)cert == null)
                    {
                        return "Imzaci bilgisi yok";
                    }
                    strSahibi = cert.getSubject().getCommonNameAttribute();
                    strSerino = cert.getSerialNumber().ToString();
                    // Issuer organisation taken from the issuer string by ParseAndGet, or "" when
                    // it has no O part.
                    strVeren = modDrasaRex.ParseAndGet("O", cert.getIssuer().stringValue());
                    strBasTar = cert.getNotBefore().ToString();
                    strBitTar = cert.getNotAfter().ToString();
                    return "";
                }
                else
                {
                    return result.getDescription();
                }
            }
            else
            {
                return "Hata 9";
            }
        }

        /// <summary>
        /// DispIds 1 to 3 fix the member numbers that late-bound COM callers use, so they must stay
        /// stable.
        /// </summary>
        [ComVisible(true), Guid("5caca9e9-9d91-4d50-b5e4-8a123c978959")]
        public interface _Imza
        {
            [DispId(1)]
            string Imzala(string strKartTur, string[] strInputFiles, string strKod);
            [DispId(2)]
            string Dogrula(string strInputFile, string strKod);
            [DispId(3)]
            string DogrulaVeImzaDetay(string strInputFile, string strKod, ref string strSerino, ref string strSahibi, ref string strVeren, ref string strBasTar, ref string strBitTar);
        }
    }
}
