/*
 * Holds what was found for one reader: its terminal name, its PKCS#11 slot, its card type and the
 * certificates kept from its card.
 */
using System;
using System.Collections.Generic;
using tr.gov.galrebex.renvevik.esya.api.asn.x509;
using cardType = tr.gov.galrebex.renvevik.esya.api.smartcard.pkcs11.CardType;

namespace ESigner
{
    public class SmartCardInfo
    {
        #region Variables
        public string TerminalName { get; set; }
        private List<ECertificate> CertificateList { get; set; }
        public long Slot { get; set; }
        public cardType Type { get; set; }

        public void AddCertificate(ECertificate cert)
        {
            if (CertificateList == null)
                CertificateList = new List<ECertificate>();
            CertificateList.Add(cert);
        }

        /// <summary>
        /// Returns null when no certificates were added; otherwise an index outside the list throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public ECertificate GetCertificate(int index)
        {
            if (CertificateList == null || CertificateList.Count == 0)
                return null;
            return CertificateList[index];
        }

        public ECertificate[] GetCertificates()
        {
            // The list is created on the first AddCertificate, so an empty array stands for none.
            if (CertificateList == null)
                return new ECertificate[0];
            return CertificateList.ToArray();
        }
        #endregion
    }
}
