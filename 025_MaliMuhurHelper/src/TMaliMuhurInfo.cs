/*
 * Holds one record of name, slot, seal type, PIN, a flag, a date and two strings, each behind a
 * plain get/set property with no validation. The constructor calls Clear, so a new object starts
 * with the same defaults Clear restores, and Clear can reset an instance for reuse.
 */
using System;

namespace MaliMuhurHelper
{
    public class TMaliMuhurInfo
    {

        private string FName;
        /// <summary>
        /// Clear sets this to -1, and the setter accepts any long, negatives included.
        /// </summary>
        private long FSlot;
        private TMaliMuhurTipi FMaliMuhurTipi;
        private string FPinNo;
        private bool FNiteliklimi;
        private DateTime FMuhurGecerlilikTarihi;
        private string FVergiNo;
        private string FFirmaAdi;

        public string Name
        {
            get { return FName; }
            set { FName = value; }
        }

        public long Slot
        {
            get { return FSlot; }
            set { FSlot = value; }
        }

        public TMaliMuhurTipi MaliMuhurTipi
        {
            get { return FMaliMuhurTipi; }
            set { FMaliMuhurTipi = value; }
        }

        public string PinNo
        {
            get { return FPinNo; }
            set { FPinNo = value; }
        }

        public bool Niteliklimi
        {
            get { return FNiteliklimi; }
            set { FNiteliklimi = value; }
        }

        public DateTime MuhurGecerlilikTarihi
        {
            get { return FMuhurGecerlilikTarihi; }
            set { FMuhurGecerlilikTarihi = value; }
        }

        public string VergiNo
        {
            get { return FVergiNo; }
            set { FVergiNo = value; }
        }

        public string FirmaAdi
        {
            get { return FFirmaAdi; }
            set { FFirmaAdi = value; }
        }

        public TMaliMuhurInfo()
        {
            Clear();
        }

        /// <summary>
        /// Resets every field. Strings become empty rather than null, so the string getters return
        /// non-null until a caller assigns null.
        /// </summary>
        public void Clear()
        {
            FName = "";
            FSlot = -1;
            // A cleared seal type is mmtDalrara, so this field alone cannot tell a cleared object
            // from one set to mmtDalrara.
            FMaliMuhurTipi = TMaliMuhurTipi.mmtDalrara;
            FPinNo = "";
            FNiteliklimi = false;
            // A cleared date is DateTime.MinValue, which compares earlier than any other DateTime.
            FMuhurGecerlilikTarihi = DateTime.MinValue;
            FVergiNo = "";
            FFirmaAdi = "";
        }

    }
}
