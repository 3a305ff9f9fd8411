/*
 * Holds an applicant's identity fields (Vkn, Tckn, System, Unvan, Ad, Soyad) and leaves JSON
 * serialization to subclasses. IsTuzel classifies the applicant from the Vkn length alone.
 */
using System;

namespace WebSocketSigner.Basvuru
{
    public abstract class BasvuruTemel
    {
        public string Vkn
        {
            get; set;
        }

        public string Tckn
        {
            get; set;
        }

        public string System
        {
            get; set;
        }

        public String Unvan
        {
            get; set;
        } = "";

        public string Ad
        {
            get; set;
        } = "";

        public string Soyad
        {
            get; set;
        } = "";

        /// <summary>
        /// Returns false when Vkn is null, empty, or exactly 11 characters long; any other length
        /// counts as true, so a 10-character Vkn gives true.
        /// </summary>
        public bool IsTuzel()
        {
            if (Vkn == null || Vkn.Equals(""))
            {
                return false;
            }
            if (Vkn.Length == 11)
            {
                return false;
            }
            return true;
        }

        public abstract string toJSON();
    }
}
