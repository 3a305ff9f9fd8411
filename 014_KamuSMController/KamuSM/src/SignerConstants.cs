using System;
using tr.gov.galrebex.renvevik.esya.api.asn.x509;

namespace KamuSM
{
    /// <summary>
    /// What the signing pages show about the certificate of the card in the terminal: a short line
    /// (holder's name) and the full details. Read from the card at each call.
    /// </summary>
    public static class SignerConstants
    {
        public static string currentCertInfo
        {
            get
            {
                ECertificate cert = Card.certificate();
                return cert.getSubject().getCommonNameAttribute() + " (" + cert.getSerialNumberHex() + ")";
            }
        }

        public static string currentCertInfoFull
        {
            get
            {
                ECertificate cert = Card.certificate();
                return "Sahibi: " + cert.getSubject().stringValue() + "\n"
                    + "Yayıncı: " + cert.getIssuer().stringValue() + "\n"
                    + "Seri no: " + cert.getSerialNumberHex() + "\n"
                    + "Geçerlilik: " + cert.getNotBefore().Value.ToString("u") + " - " + cert.getNotAfter().Value.ToString("u") + "\n"
                    + "Nitelikli: " + (cert.isQualifiedCertificate() ? "evet" : "hayır");
            }
        }
    }
}
