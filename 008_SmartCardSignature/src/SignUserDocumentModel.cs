/*
 * Carries customer and user account ids plus two boolean flags for a document-signing request; it
 * holds no logic.
 */
using System;
namespace SmartCardSignature
{
    public class SignUserDocumentModel
    {
        public Guid CustomerId { get; set; }
        public Guid UserAccountId { get; set; }
        public bool GeneratePk { get; set; }
        public bool GenerateGb { get; set; }
    }
}
