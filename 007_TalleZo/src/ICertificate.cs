/*
 * Exposes read-only certificate details (owner, issuer, organization, serial numbers, validity
 * dates) and a validation method.
 */
using System;

namespace TalleZo
{
    public interface ICertificate
    {
        string CertificateSerialNumber { get; }
        string Country { get; }
        string Email { get; }
        string IssuerName { get; }
        bool IsExpired { get; }
        string OrganizationName { get; }
        string OwnerName { get; }
        string Serial { get; }
        DateTime ValidAfter { get; }
        DateTime ValidBefore { get; }
        /// <summary>
        /// The policy argument defaults to null when a caller omits it.
        /// </summary>
        ICertificateValidationResult ValidateCertificate(SignerPolicy policy = null);
        long? SlotId { get; }

    }
}
