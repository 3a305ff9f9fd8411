/*
 * Turns a numeric status or error code into a Turkish message string by searching a static table
 * of code and message pairs. GetDalraraErrorMessage handles 0x9000 by itself, then scans
 * errorTable from the start and returns the message of the first entry with a matching code, or
 * "UNKNOWN_ERROR" when none matches. The table mixes codes in the 0x6xxx range with small codes
 * from 0x0001 to 0x0014 and 0x2000 to 0x2004. Crypto raises DalraraException with 0x2000 and
 * 0x6A81, both of which are listed here.
 */
using System;

namespace WelroRix
{
    public class CardErrorMessages
    {
        /// <summary>
        /// Lookup is linear in table order, so for a code listed twice the earlier entry wins:
        /// 0x641F appears first as "NMI HATASI" and later as "YETERLI_BELLEK_YOK  HATASI", and this
        /// method returns "NMI HATASI". Codes absent from the table, negative ones included, fall
        /// through to "UNKNOWN_ERROR".
        /// </summary>
        public static string GetDalraraErrorMessage(int code)
        {
            // 0x9000 has no entry in errorTable, so without this early return it would come back
            // as "UNKNOWN_ERROR".
            if (code == 0x9000)
            {
                return "BASARILI";
            }
            for (int i = 0; i < errorTable.Length; i++)
            {
                if (errorTable[i].GetErrCode() == code)
                {
                    return errorTable[i].GetErrMsg();
                }
            }
            return "UNKNOWN_ERROR";
        }
        /// <summary>
        /// Pair of a code and its message. Both fields are set only by the constructor and are read
        /// only through the two getters.
        /// </summary>
        public class ErrorCode
        {
            private int errCode;
            private string errMsg; public ErrorCode(int code, String msg)
            {
                errCode = code;
                errMsg = msg;
            }
            public int GetErrCode()
            {
                return errCode;
            }
            public String GetErrMsg()
            {
                return errMsg;
            }
        }
        /// <summary>
        /// Static array built once, when the class is first used. Entries are not sorted by value,
        /// and the lookup relies only on their order. Adding a pair here makes the code resolvable
        /// for every caller, but a new entry placed after an existing one with the same code is
        /// never returned.
        /// </summary>
        public static ErrorCode[] errorTable = new ErrorCode[]
        {
            new ErrorCode(0x61C0, "OKUNACAK_DAHA_VERI_VAR HATASI"), new ErrorCode(0x6281, "EDC HATASI"), new ErrorCode(0x6282, "LE_DOSYA_SONUNU_GECIYOR  HATASI"), new ErrorCode(0x6287, "BELLEK_TEMIZLENDI  HATASI"), new ErrorCode(0x641F, "NMI HATASI"), new ErrorCode(0x63C0, "PIN/PUK HATALI"), new ErrorCode(0x6401, "SIT_TABLOSU HATALI"), new ErrorCode(0x6402, "DOSYA_BOYU HATALI"), new ErrorCode(0x6403, "BELLEK_DOLU HATASI"), new ErrorCode(0x6404, "DIZIN_YOK HATASI"), new ErrorCode(0x6405, "DIZIN_DOLU HATASI"), new ErrorCode(0x6406, "PIN_GIRILMEDI  HATASI"), new ErrorCode(0x6410, "ANAHTAR_HATALI"), new ErrorCode(0x6411, "DOSYA_ACIK  HATASI"), new ErrorCode(0x6412, "HATALI_FID_TIPI  HATASI"), new ErrorCode(0x6413, "HATALI_FID_NO"), new ErrorCode(0x6414, "ANAHTAR_ZATEN_VAR  HATASI"), new ErrorCode(0x6415, "ANAHTAR_DOSYASI HATALI"), new ErrorCode(0x6416, "ANAHTAR_OKUNAMAZ  HATASI"), new ErrorCode(0x6417, "ANAHTAR_DOLDU  HATASI"), new ErrorCode(0x6418, "MF_SECILMEDI  HATASI"), new ErrorCode(0x6419, "ANAHTAR_YOK  HATASI"), new ErrorCode(0x641A, "PIN_YOK  HATASI"), new ErrorCode(0x641B, "YASAM_EVRESI HATALI"), new ErrorCode(0x641C, "BELLEK_HATASI"), new ErrorCode(0x641D, "YANLIS_ALANA_YAZILDI  HATASI"), new ErrorCode(0x641E, "BASLANGICTA_BELLEK_HATASI"), new ErrorCode(0x641F, "YETERLI_BELLEK_YOK  HATASI"), new ErrorCode(0x6420, "KART HATALI"), new ErrorCode(0x6421, "ISIM HATASI"), new ErrorCode(0x6422, "ZINCIR_BOYU HATALI"), new ErrorCode(0x6423, "ZINCIR_MESAJ_DESTEKLENMIYOR HATASI"), new ErrorCode(0x6425, "UYUMSUZ_VERI  HATASI"), new ErrorCode(0x6581, "EEPROM_YAZMA HATASI"), new ErrorCode(0x6582, "EEPROM_ARDES HATASI"), new ErrorCode(0x6600, "CANLANDIRMA_EVRESI HATASI"), new ErrorCode(0x6700, "LC_HATASI_LE HATASI"), new ErrorCode(0x6981, "ERISIM_HATASI_LC_KAYIT_UYUMSUZLUGU_DOSYA_TIPI_UYUMSUZLUGU"), new ErrorCode(0x6982, "GUVENLIK_KOSULU_SAGLANAMADI  HATASI"), new ErrorCode(0x6984, "ALGORITMA_HATASI/ISTENILEN_VERI_GECERSIZ"), new ErrorCode(0x6985, "KULLANIM_KOSULLARI_SAGLANMIYOR  HATASI"), new ErrorCode(0x6986, "DOSYA_YUVASI_BOS  HATASI"), new ErrorCode(0x6987, "ISTENILEN_ANAHTAR_YUKLU_DEGIL HATASI"), new ErrorCode(0x6A00, "BILGI_VERILMIYOR HATASI"), new ErrorCode(0x6A81, "FONKSIYON_DESTEKLENMIYOR HATASI"), new ErrorCode(0x6A82, "DOSYA_YOK_HATASI"), new ErrorCode(0x6A83, "KAYIT_BULUNAMADI HATASI"), new ErrorCode(0x6A84, "DOSYADA_YER_YOK HATASI"), new ErrorCode(0x6A85, "TLV_LC_UYUSMAZLIGI HATASI"), new ErrorCode(0x6A86, "DESTEKLENMEYEN_PARAMETRE_HATALI_PARAMETRE"), new ErrorCode(0x6A87, "PARAMETRELERLE_UYUSMAYAN_NC HATASI"), new ErrorCode(0x6A88, "BASVURULAN_VERI_YOK HATASI"), new ErrorCode(0x6A89, "DOSYA_ZATEN_VAR HATASI"), new ErrorCode(0x6A8A, "DIZIN_ZATEN_VAR HATASI"), new ErrorCode(0x6B00, "KAYIT_YOK HATASI"), new ErrorCode(0x6CC0, "LE_DAHA_UZUN HATASI"), new ErrorCode(0x6D00, "INS_HATASI"), new ErrorCode(0x6E00, "CLA_HATASI"), new ErrorCode(0x2000, "DLL_NULL_POINTER HATASI"), new ErrorCode(0x2001, "DLL_FUNC_PARAM HATASI"), new ErrorCode(0x2002, "DLL_MORE_DATA HATASI"), new ErrorCode(0x2003, "DLL_FUNC_NOT_SUPPORTED HATASI"), new ErrorCode(0x2004, "DLL_BUFFER_SMALL HATASI"), new ErrorCode(0x0001, "ESTABLISH_CONTEXT HATASI"), new ErrorCode(0x0002, "RELEASE_CONTEXT HATASI"), new ErrorCode(0x0003, "CONNECT HATASI"), new ErrorCode(0x0004, "DISCONNECT HATASI"), new ErrorCode(0x0005, "BEGIN_TRANSACTION HATASI"), new ErrorCode(0x0006, "END_TRANSACTION HATASI"), new ErrorCode(0x0007, "LIST_READERS HATASI"), new ErrorCode(0x0008, "GET_ATTRIBUTE HATASI"), new ErrorCode(0x0009, "GET_STATUS_CHANGE HATASI"), new ErrorCode(0x000A, "CARD_TRANSMIT HATASI"), new ErrorCode(0x000B, "NO_READERS HATASI"), new ErrorCode(0x000C, "SHARE_VIOLATION HATASI"), new ErrorCode(0x000D, "NOT_DALRARA HATASI"), new ErrorCode(0x000E, "CARD_DISABLED HATASI"), new ErrorCode(0x000F, "VERSIYON HATASI"), new ErrorCode(0x0010, "ATR HATASI"), new ErrorCode(0x0011, "STATUS WORD NOT FOUND HATASI"), new ErrorCode(0x0012, "CHECKSUM DATA BLOCK NOT FOUND HATASI"), new ErrorCode(0x0013, "CHECKSUM IS INVALID HATASI"), new ErrorCode(0x0014, "UNSUPPORTED ALGORITHM HATASI")
        };
    }

}
