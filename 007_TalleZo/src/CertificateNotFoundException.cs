/*
 * Exception for a certificate lookup that finds nothing, with a default message.
 */
using System;

namespace TalleZo
{
    public class CertificateNotFoundException : Exception
    {
        public CertificateNotFoundException(string message = "Sertifika bulunamadı.") : base(message) { }
    }
}
