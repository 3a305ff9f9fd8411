/*
 * Wraps one signing certificate read from a smart card together with the card object it came from,
 * its position in the manager's list and its expiry time. Availability is decided once in the
 * constructor by comparing the expiry with the local clock. Signer stays null until
 * SmartCardManager.Login fills it in.
 */
using System;
using System.Text;
using tr.gov.galrebex.renvevik.esya.api.asn.x509;
using tr.gov.galrebex.renvevik.esya.api.common.crypto;
using tr.gov.galrebex.renvevik.esya.api.smartcard.pkcs11;

namespace SmartCardSignature
{
    public class Certificate
    {
        public readonly ECertificate ECertificate;
        /// <summary>
        /// Certificates read from the same card share this object, so a login or logout through one
        /// of them reaches the others too.
        /// </summary>
        public readonly IBaseSmartCard BaseSmartCard;
        public BaseSigner Signer { get; internal set; }
        private readonly DateTime ExpireDate;

        public Certificate(ECertificate eCertificate, IBaseSmartCard baseSmartCard, int index, DateTime expireDate)
        {
            this.ECertificate = eCertificate;
            this.BaseSmartCard = baseSmartCard;            
            this.ExpireDate = expireDate;
            this.Index = index;
            // Must run after ExpireDate is assigned. Available is not recomputed later, so a
            // certificate that expires while the process runs still reports true unless something
            // sets it.
            this.SetAvailability();
        }

        private void SetAvailability()
        {
            this.Available = DateTime.Compare(ExpireDate, DateTime.Now) > 0 ? true : false;
        }


        public string SerialNumber
        {
            get
            {
                return ECertificate.getSubject().getSerialNumberAttribute();
            }
        }

        public string FriendlyName {
            get
            {
                StringBuilder builder = new StringBuilder();
                // A qualified certificate gets the first prefix and any other certificate gets the
                // second. The subject's common name and serial number attribute follow, each part
                // separated by " - ".
                builder.Append(ECertificate.isQualifiedCertificate() ? "Nitelikli Elektronik Sertifika - " : "Mali Mühür Sertifika - ");
                builder.Append(ECertificate.getSubject().getCommonNameAttribute() + " - ");
                builder.Append($"{this.SerialNumber}");
                return builder.ToString();
            }
        }

        public long Index { get; set; }
        public string ExpireDateStr
        {
            get
            {
               return this.ExpireDate.ToString();
            }
        }
        public bool Available { get; set; }
    }
}
